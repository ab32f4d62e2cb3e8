/*
 * Keeps at most one item in the right hand and forwards animation events to the SenseiAI given to
 * Create. Create with 0 only removes the held item; other numbers instantiate that WeponList entry
 * under RightHandTrans. The forwarders do nothing until Create has stored the owner.
 */
using UnityEngine;

public class SenseiWeapon : MonoBehaviour {
	public Animator anim;
	public GameObject[] WeponList;
	public GameObject WeaponObj;
	public Transform EyeTrans;
	public Transform RightHandTrans;

	SenseiAI ai;

	public void Delete() {
		if(WeaponObj) {
			Object.Destroy(WeaponObj);
		}
	}

	public void Create(SenseiAI test,int WeaponNo) {
		ai = test;
		if(WeaponNo == 0) {
			if(WeaponObj) {
				Object.Destroy(WeaponObj);
			}
			return;
		}
		Transform trans = RightHandTrans;
		if(WeaponObj) {
			Object.Destroy(WeaponObj);
		}
		// Index 0 is never instantiated, and WeaponNo must be below WeponList.Length.
		WeaponObj = Instantiate(WeponList[WeaponNo],trans.position,trans.rotation);
		WeaponObj.transform.parent = trans;
		// After parenting, the prefab's local pose is copied, so the item's offset from the hand
		// matches the prefab.
		WeaponObj.transform.localPosition = WeponList[WeaponNo].transform.localPosition;
		WeaponObj.transform.localRotation = WeponList[WeaponNo].transform.localRotation;
		WeaponObj.transform.localScale = WeponList[WeaponNo].transform.localScale;
	}

	public void PhoneAppearAnimation() {
		if(ai) {
			ai.PhoneAppearAnimation();
		}
	}
	public void AnimationPhone() {
		if(ai) {
			ai.AnimationPhone();
		}
	}
	public void AttackAnimation(string str) {
		if(ai) {
			ai.AttackAnimation(str);
		}
	}
	public void ByeByeAnimation() {
		if(ai) {
			ai.ByeByeAnimation();
		}
	}
	public void OhayouAnimation() {
		if(ai) {
			ai.OhayouAnimation();
		}
	}

	public void AnimAttackStart() {
		if(ai) {
			ai.AnimAttackStart();
		}
	}
}
