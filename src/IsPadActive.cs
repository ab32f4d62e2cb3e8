using UnityEngine;

public class IsPadActive : MonoBehaviour
{
	string[] mPadName;

	// Use this for initialization
	void Start()
	{
		mPadName = Input.GetJoystickNames();

		int NumPad = mPadName.Length;
		// With no joystick connected, this whole object is removed at startup.
		if (NumPad == 0)
		{
			Destroy(this.gameObject);
		}
	}

	// Update is called once per frame
	void Update()
	{

	}
}
