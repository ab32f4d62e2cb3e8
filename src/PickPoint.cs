/*
 * Trigger volume on the player that tracks overlaps by tag. For a Pushable, OnPush arms a grab,
 * the next OnTriggerStay fixes the object to grabBox with a breakable FixedJoint, and OnRelease
 * drops it. For a PickUp carrying ItemWepon, it records the item's number and object. Other tags
 * set flags and references on VariableMgr.PlayerScript while overlapping, but only when the player
 * is not talking. OnTriggerExit clears them.
 */
using UnityEngine;

public class PickPoint : MonoBehaviour {

	private GameObject heldObj;
	private FixedJoint joint;
	private RigidbodyInterpolation objectDefInterpolation;

	public GameObject grabBox;
	private	bool PushFlag;	//押すか
	private bool HitFlag;		//Pushable判定

	public	GameObject	ItemObj;	//取れる武器オブジェクト
	/// <summary>
	/// True while overlapping a PickUp that has an ItemWepon. SetPickUpNo, DeleteItem and leaving
	/// the trigger clear it.
	/// </summary>
	private bool PickUpFlag;
	private int PickUpNo;			//管理No

	public	float holdingBreakForce = 45.0f;
	public	float holdingBreakTorque = 45.0f;

	// Use this for initialization
	void Start () {
		PushFlag=false;
	}

	/// <summary>
	/// Only arms the grab, and only while a Pushable overlaps. The joint is made on a later
	/// OnTriggerStay.
	/// </summary>
	public bool	OnPush()
	{
		if(HitFlag)
		{
			PushFlag=true;
		}
		return HitFlag;
	}

	/// <summary>
	/// Clears both flags, so another grab needs a fresh overlap to set HitFlag again.
	/// </summary>
	public void	OnRelease()
	{
		if (heldObj) {
			DropPushable ();
		}
		joint = null;
		heldObj = null;
		PushFlag=false;
		HitFlag = false;
	}

	public GameObject	GetPushObject()
	{
		return heldObj;
	}

	/// <summary>
	/// Both are checked because the joint can break past holdingBreakForce or holdingBreakTorque
	/// while heldObj is still set.
	/// </summary>
	public bool	IsPush()
	{
		bool ret=true;
		if(!heldObj) ret=false;
		if(!joint) ret=false;
		return ret;
	}

	public bool IsHit()
	{
		return HitFlag;
	}

	public bool IsItemHit()
	{
		return PickUpFlag;
	}

	public int	GetPickUpNo()
	{
		return PickUpNo;
	}

	public void	SetPickUpNo(int n)
	{
		PickUpNo=n;
		PickUpFlag=false;
	}

	public void		DeleteItem()
	{
		if (ItemObj) 
		{
			PickUpFlag = false;
			Destroy(ItemObj);
			Destroy(ItemObj.gameObject);
		}
	}

	void	OnTriggerStay(Collider other)
	{
		if (other.gameObject.CompareTag("LookShitai")) 
		{
			VariableMgr.PlayerScript.ShitaiTrans=other.transform;
			VariableMgr.PlayerScript.ShitaiLookF = true;
			Shitai script = other.gameObject.GetComponent<Shitai>();
			if (script) 
			{
				script.OnDollCollsion ();
			}
		}
		// Because of the else chain, while a push is armed a Pushable no longer sets HitFlag and a
		// PickUp is not recorded.
		if (PushFlag) {
			if (other.tag == "Pushable" && heldObj == null) 
			{
				GrabPushable (other);
			}
		}else
		if (other.tag == "Pushable") {
			HitFlag=true;
		}else
		if(other.tag == "PickUp") 
		{
			ItemWepon script=other.gameObject.GetComponent<ItemWepon>();
			if(script)
			{
				PickUpNo=script.GetNo();
				ItemObj=other.gameObject;
				PickUpFlag=true;
			}
		}
		// While talking, no new interaction flags are set, but OnTriggerExit still clears them.
		if(VariableMgr.PlayerScript.playerTalk.IsTalk()==false)
		{
			if(other.gameObject.CompareTag("Pool"))
			{
				VariableMgr.PlayerScript.anim.SetBool("bPool",true);
				VariableMgr.PlayerScript.bPoolF=true;
			}else
			if (other.gameObject.CompareTag("Location")) {
				Location script=other.gameObject.GetComponent<Location>();
				VariableMgr.PlayerScript.LocationNo=script.GetNo();
			}else
			if(other.gameObject.CompareTag("Vehicle"))
			{
				VariableMgr.PlayerScript.VehicleObj=other.gameObject;
				VariableMgr.PlayerScript.bVehicleF=true;
			}else
			if(other.gameObject.CompareTag("Chair"))
			{
				VariableMgr.PlayerScript.PositionSit=other.gameObject.transform;
				VariableMgr.PlayerScript.bSitF=true;
			}else
			if(other.gameObject.CompareTag("Bed"))
			{
				VariableMgr.PlayerScript.PositionBed=other.gameObject.transform;
				VariableMgr.PlayerScript.bBedF=true;
			}else
			if(other.gameObject.CompareTag("DressChange"))
			{
				VariableMgr.PlayerScript.DressChangeF=true;
			}else
			if(other.gameObject.CompareTag("HairChange"))
			{
				VariableMgr.PlayerScript.HairChangeF=true;
			}else
			if(other.gameObject.CompareTag("Incinerator"))
			{
				VariableMgr.PlayerScript.IncineratorF=true;
			}else
			if(other.gameObject.CompareTag("VendingMachine"))
			{
				VariableMgr.PlayerScript.VendingMachineF=true;
				VariableMgr.PlayerScript.VendingMachineObj=other.gameObject;
			}else
			if(other.gameObject.CompareTag("CashRegister"))
			{
				VariableMgr.PlayerScript.CashRegisterF=true;
				VariableMgr.PlayerScript.CashRegisterObj=other.gameObject;
			}
		}
	}

	void	OnTriggerExit(Collider other)
	{
		if (other.tag == "Pushable") {
			HitFlag = false;
		}else
		if(other.tag == "PickUp") 
		{
			PickUpFlag = false;
		}else
		if (other.gameObject.CompareTag ("LookShitai")) 
		{
			VariableMgr.PlayerScript.ShitaiLookF=false;
		}else
		if(other.gameObject.CompareTag("Pool"))
		{
			VariableMgr.PlayerScript.anim.SetBool("bPool",false);
			VariableMgr.PlayerScript.bPoolF=false;
		}else
		if(other.gameObject.CompareTag("Chair"))
		{
			VariableMgr.PlayerScript.bSitF=false;
		}else
		if(other.gameObject.CompareTag("Vehicle"))
		{
			VariableMgr.PlayerScript.VehicleObj=null;
			VariableMgr.PlayerScript.bVehicleF=false;
		}else
		if(other.gameObject.CompareTag("Bed"))
		{
			// Leaving a bed also sets the day and night lengths on the weather script.
			VariableMgr.uniStormScript.dayLength=45;
			VariableMgr.uniStormScript.nightLength=1;
			VariableMgr.PlayerScript.bBedF=false;
		}else
		if(other.gameObject.CompareTag("DressChange"))
		{
			VariableMgr.PlayerScript.DressChangeF=false;
		}else
		if(other.gameObject.CompareTag("HairChange"))
		{
			VariableMgr.PlayerScript.HairChangeF=false;
		}else
		if(other.gameObject.CompareTag("Incinerator"))
		{
			VariableMgr.PlayerScript.IncineratorF=false;
		}else
		if(other.gameObject.CompareTag("VendingMachine"))
		{
			VariableMgr.PlayerScript.VendingMachineF=false;
			VariableMgr.PlayerScript.VendingMachineObj=null;
		}else
		if(other.gameObject.CompareTag("CashRegister"))
		{
			VariableMgr.PlayerScript.CashRegisterF=false;
			VariableMgr.PlayerScript.CashRegisterObj=null;
		}else
		if (other.gameObject.CompareTag("Location")) 
		{
			// 0 means the player is in no location.
			VariableMgr.PlayerScript.LocationNo=0;
		}
	}

	void	GrabPushable(Collider other)
	{
		heldObj = other.gameObject;
		// Saved so DropPushable can restore the object's own interpolation.
		objectDefInterpolation = other.gameObject.GetComponent<Rigidbody>().interpolation;
		other.gameObject.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
		joint = other.gameObject.AddComponent<FixedJoint>();
		Vector3 temp=grabBox.transform.position;
		grabBox.transform.position=heldObj.transform.position;
		joint.connectedBody = grabBox.GetComponent<Rigidbody>();
		joint.breakForce = holdingBreakForce;
		joint.breakTorque = holdingBreakTorque;
		grabBox.transform.position=temp;
		// Cleared so the object in hand does not count as a new Pushable to press on.
		HitFlag=false;
	}

	void	DropPushable()
	{
		heldObj.GetComponent<Rigidbody>().interpolation = objectDefInterpolation;
		Destroy(joint);
		heldObj = null;
	}

}
