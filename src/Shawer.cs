/*
 * While the player stays in the trigger, the effect is shown; after more than one second, if
 * EditCanvas.Blood is set, the player's blood flag is cleared and the paint restored. Leaving
 * resets the timer and hides the effect.
 */
using UnityEngine;

public class Shawer : MonoBehaviour {
	public GameObject EffectObj;
	bool bEnter = false;
	float count = 0.0f;

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.CompareTag("Player"))
		{
			bEnter = true;
		}
	}
	void OnTriggerExit(Collider other) {
		if (other.gameObject.CompareTag("Player"))
		{
			count = 0.0f;
			EffectObj.SetActive(false);
			bEnter = false;
		}
	}

	void Update () {
		if(bEnter == true) {
			count += Time.deltaTime;
			if(count > 1.0f) {
				if(EditCanvas.Blood == true) {
					VariableMgr.PlayerScript.bBloodF = false;
					iRobi.UVPaint.FullRestore(VariableMgr.PlayerObj);

				}
				// Cleared so the restore runs once per entry; the player must leave and re-enter
				// to repeat it.
				bEnter = false;
				EffectObj.SetActive(true);
			}
			else {
				EffectObj.SetActive(true);
			}
		}
	}
}
