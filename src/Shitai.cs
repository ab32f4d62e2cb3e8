/*
 * Turns off the doll's collision once it has been left alone for more than 6 seconds while the
 * player is over 2 units away; OnDollCollsion turns it back on and restarts the timer.
 */
using UnityEngine;

public class Shitai : MonoBehaviour {
	public DollObj dollobj;
	float count = 0.0f;
	bool bCollision = true;

	public int GetNo() {
		return dollobj.GetNo();
	}

	public void OnDollCollsion() {
		count = 0.0f;
		if(bCollision == false) {
			dollobj.OnCollision();
			bCollision = true;
		}
	}

	public void OnKillObj() {
		dollobj.KillObj();
	}

	void Update () {
		if(bCollision == true) {
			if(dollobj.IsDrag() == true) {
				// Dragging resets the timer each frame, so collision stays on while the doll is
				// held.
				count = 0.0f;
			}
			count += Time.deltaTime;
			if(count > 6.0f) {

				float dist = Vector3.Distance(VariableMgr.PlayerObj.transform.position,this.transform.position);
				if(dist > 2.0f) {
					dollobj.OffCollision();
					bCollision = false;
					count = 0.0f;
				}
			}
		}
	}
}
