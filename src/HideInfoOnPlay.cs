/*
 * Deactivates its GameObject as soon as the scene starts, so it shows only while editing.
 */
using UnityEngine;

public class HideInfoOnPlay : MonoBehaviour {

	void Start () {
		this.gameObject.SetActive (false);
	}
	
	void Update () {
	
	}
}
