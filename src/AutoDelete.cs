/*
 * Destroys its GameObject once deltime seconds (3 by default) pass; OnSpawn restarts the count.
 */
using UnityEngine;

public class AutoDelete : MonoBehaviour {
	private float nowtime = 0;
	public float deltime = 3.0f;

	void OnSpawn()
	{
		nowtime = 0;
	}

	void Update () {
		nowtime += Time.deltaTime;
		if (nowtime > deltime) {
			Destroy (this.gameObject);
			Destroy (this);
		}
	}
}
