/*
 * When a PickUp-tagged object enters the trigger, plays a hit sound at the goal and stops its
 * Rigidbody, if it has one.
 */
using UnityEngine;

public class BasketGoal : MonoBehaviour {

	void OnTriggerEnter( Collider other ){
		if( other.gameObject.CompareTag("PickUp") ){
			VariableMgr.soundMgr.hit( transform.position );
			Rigidbody rig = other.gameObject.GetComponent<Rigidbody>();
			if(rig){
				rig.velocity = Vector3.zero;
			}
		}
	}
}
