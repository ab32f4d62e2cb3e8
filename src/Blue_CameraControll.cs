using UnityEngine;

// 回転とかは考えていない

public class Blue_CameraControll : MonoBehaviour 
{
	public GameObject new_Position;
	Transform to_iniPos;
	Transform from_iniPos;

	public Vector3 offset_Vector;
	public float smooth_speed;

	// Use this for initialization
	void Start () 
	{
		to_iniPos = new_Position.transform;
		from_iniPos = this.transform;
	}

	// Update is called once per frame
	void Update()
	{
		// Lerps from the current position each frame, so smooth_speed is a per-frame fraction,
		// clamped to 0–1.
		transform.position = Vector3.Lerp(from_iniPos.position, to_iniPos.position + offset_Vector, smooth_speed);
	}
}
