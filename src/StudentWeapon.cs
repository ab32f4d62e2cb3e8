/*
 * Attaches a held item to a character's bone, relays animation calls to the owning GirlAI, and
 * steers the character's head look each frame. CreateItem stores the GirlAI, and until it has been
 * called the relays and Update do nothing. Update picks a look target from the AI state, or
 * returns the focus to just ahead of the head.
 */
using UnityEngine;

public class StudentWeapon : MonoBehaviour
{
	public Animator anim;

	public GameObject[] WeponList;

	public GameObject WeaponObj;

	public Transform HeadTrans;

	public Transform LeftShoulderTrans;

	public Transform RightHandTrans;

	public Transform RightFootTrans;

	private int m_WeaponNo;

	private GirlAI ai;

	private SmoothLookAnim smoothLook;

	private bool bLookF;

	private void Start()
	{
		bLookF = false;
		smoothLook = GetComponent<SmoothLookAnim>();
		smoothLook.SetFocusPosition(HeadTrans.position + HeadTrans.forward);
	}

	public void Delete()
	{
		if (WeaponObj)
		{
			Object.Destroy(WeaponObj);
		}
	}

	public int GetNo()
	{
		return m_WeaponNo;
	}

	public void DeleteItem()
	{
		if (WeaponObj)
		{
			Object.Destroy(WeaponObj);
		}
		// Unlike Delete, this also resets the stored number to 0, so GetNo then reports no item.
		m_WeaponNo = 0;
	}

	public void CreateItem(GirlAI test, int WeaponNo)
	{
		ai = test;
		// WeaponNo 0 only removes the current item.
		if (WeaponNo == 0)
		{
			if (WeaponObj)
			{
				Object.Destroy(WeaponObj);
			}
			return;
		}
		// Item 1 is mounted on the left shoulder. Every other number goes in the right hand.
		Transform trans = ((WeaponNo != 1) ? RightHandTrans : LeftShoulderTrans);
		if (WeaponObj)
		{
			Object.Destroy(WeaponObj);
		}
		WeaponObj = Object.Instantiate(WeponList[WeaponNo], trans.position, trans.rotation);
		WeaponObj.transform.parent = trans;
		// The prefab's local offsets are copied after parenting, so each item sits relative to its
		// bone the same way it sits in its prefab.
		WeaponObj.transform.localPosition = WeponList[WeaponNo].transform.localPosition;
		WeaponObj.transform.localRotation = WeponList[WeaponNo].transform.localRotation;
		WeaponObj.transform.localScale = WeponList[WeaponNo].transform.localScale;
		m_WeaponNo = WeaponNo;
	}

	public Transform GetTransformObj()
	{
		// Throws if no item is currently held.
		return WeaponObj.transform;
	}

	public void GotGiftAnimation()
	{
		if (ai)
		{
			ai.GotGiftAnimation();
		}
	}

	public void PhoneAppearAnimation()
	{
		if (ai)
		{
			ai.PhoneAppearAnimation();
		}
	}

	public void AnimationPhone()
	{
		if (ai)
		{
			ai.AnimationPhone();
		}
	}

	public void TackleAnimation()
	{
		if (ai)
		{
			ai.TackleAnimation();
		}
	}

	public void AttackAnimation(string str)
	{
		// Only the "start" event is passed on. Other strings are dropped.
		if (str == "start" && ai)
		{
			ai.AttackAnimation(str);
		}
	}

	public void AnimKiss(string str)
	{
		if (ai)
		{
			ai.AnimKiss(str);
		}
	}

	public void TalkAnim()
	{
		if (ai)
		{
			ai.TalkAnim();
		}
	}

	public void FollowMeAnimation()
	{
		if (ai)
		{
			ai.FollowMeAnimation();
		}
	}

	public void OhayouAnimation()
	{
		if (ai)
		{
			ai.OhayouAnimation();
		}
	}

	public void ByeByeAnimation()
	{
		if (ai)
		{
			ai.ByeByeAnimation();
		}
	}

	private void Update()
	{
		if (!ai)
		{
			return;
		}
		GirlAI.StateType state = ai.GetState();
		// When the character is locked on the player, the head turns to the player's head.
		if (state == GirlAI.StateType.LockPlayer)
		{
			Transform headTransform = VariableMgr.PlayerScript.GetHeadTransform();
			smoothLook.Look(headTransform, 0.5f);
			bLookF = true;
		}
		else if (state == GirlAI.StateType.Shock)
		{
			HumanAI humanAI = ai.GetAI();
			if (humanAI.ShitaiObj)
			{
				smoothLook.Look(humanAI.ShitaiObj.transform, 0.5f);
				bLookF = true;
			}
			else if (bLookF)
			{
				bLookF = false;
				smoothLook.EndLook(0.5f);
			}
		}
		else if (state == GirlAI.StateType.GoHome && ai.IsShock())
		{
			HumanAI humanAI = ai.GetAI();
			if (humanAI.PlayerDistance < 6f)
			{
				smoothLook.Look(VariableMgr.PlayerScript.GetHeadTransform(), 0.5f);
				bLookF = true;
			}
			else if (bLookF)
			{
				bLookF = false;
				smoothLook.EndLook(0.5f);
			}
		}
		else if (bLookF)
		{
			bLookF = false;
			smoothLook.EndLook(0.5f);
		}
		// With no target, the focus is reset to a point one unit in front of the head, so the next
		// Look starts from a neutral direction.
		if (!bLookF)
		{
			smoothLook.SetFocusPosition(HeadTrans.position + HeadTrans.forward);
		}
	}
}
