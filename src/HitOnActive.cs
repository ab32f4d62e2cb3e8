/*
 * Shows ObjList while a Player-tagged collider is inside the trigger, and hides it at start and
 * when that collider leaves.
 */
using UnityEngine;

public class HitOnActive : MonoBehaviour {

	// 非ｱｸﾃｨﾌﾞされるｵﾌﾞｼﾞｪｸﾄ
	public GameObject ObjList;

	// Use this for initialization
	void Start () {

		ObjList.SetActive(false);

	}
	
	void OnTriggerExit(Collider other) {

        if(other.gameObject.CompareTag("Player"))
        {
		    ObjList.SetActive(false);
        }

	}
	void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag("Player"))
        {
		    ObjList.SetActive(true);
        }
	}
}
