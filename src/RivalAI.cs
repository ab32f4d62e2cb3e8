using UnityEngine;

/// <summary>
/// Has no behaviour yet.
/// </summary>
public class RivalAI : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
}
