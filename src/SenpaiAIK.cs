using UnityEngine;

/// <summary>
/// Has no state or behaviour beyond an empty Start.
/// </summary>
public class SenpaiAIK : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
}
