/*
 * Hands its object back to PoolManager after deltime seconds; OnSpawn restarts the count for
 * reuse.
 */
using UnityEngine;

public class AutoDespawn : MonoBehaviour {
	private float nowtime = 0;
	public float deltime = 3.0f;
	
	void OnSpawn()
	{
		nowtime = 0;
	}
	void Update () {
		nowtime+=Time.deltaTime;
		if(nowtime > deltime){
			PoolManager.Despawn(this.gameObject);
		}
	}
}
