/*
 * When an object enters the trigger, anything tagged LookShitai is killed through its Shitai
 * component, and anything tagged PickUp is deleted through its ItemWepon component.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirePlace : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag ("LookShitai")) {

			Shitai wk = other.gameObject.GetComponent<Shitai> ();
			if (wk) {
				wk.OnKillObj();
			}
		}

		if (other.gameObject.CompareTag ("PickUp")) {
			ItemWepon wk = other.gameObject.GetComponent<ItemWepon> ();
			if (wk) {
				wk.Delete ();
			}
		}

	}
}
