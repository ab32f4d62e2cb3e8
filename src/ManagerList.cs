using UnityEngine;

public class ManagerList : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
	{
		// Keeps this GameObject alive across scene loads. It must be a root object for this to
		// work.
		DontDestroyOnLoad(this);
	}
	
	void Clear()
	{
	}
}
