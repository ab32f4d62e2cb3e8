/*
 * Enemy version of the player's pick point, keeping only the Pushable grab. OnPush arms,
 * OnTriggerStay makes the FixedJoint to grabBox and OnRelease drops it, with no items or player
 * flags.
 */
using UnityEngine;

public class PickPointEnemy : MonoBehaviour {

	private GameObject	heldObj;
	private FixedJoint	joint;
	private RigidbodyInterpolation objectDefInterpolation;

	public GameObject grabBox;
	private	bool PushFlag;	//押すか
	private bool HitFlag;		//Pushable判定
	public	float holdingBreakForce = 45.0f;
	public	float holdingBreakTorque = 45.0f;

	// Use this for initialization
	void Start () {
		PushFlag=false;
	}

	/// <summary>
	/// Only arms the grab. The joint is made on the next OnTriggerStay with a Pushable.
	/// </summary>
	public bool	OnPush()
	{
		if(HitFlag)
		{
			PushFlag=true;
		}
		return HitFlag;
	}

	public void	OnRelease()
	{
		if (heldObj) {
			DropPushable ();
		}
		joint = null;
		heldObj = null;
		// HitFlag is left alone here. The next OnTriggerStay over a Pushable sets it again once
		// PushFlag is false.
		PushFlag=false;
	}

	public GameObject	GetPushObject()
	{
		return heldObj;
	}

	public bool	IsPush()
	{
		bool ret=true;
		if(!heldObj) ret=false;
		// The joint may have broken under holdingBreakForce or holdingBreakTorque while heldObj is
		// still set.
		if(!joint) ret=false;
		return ret;
	}

	public bool IsHit()
	{
		return HitFlag;
	}

	void OnTriggerStay(Collider other)
	{
		// Grabbing runs before the HitFlag check and clears HitFlag. While PushFlag stays set, the
		// second check cannot set it again.
		if (PushFlag && other.tag == "Pushable" && heldObj == null) {
			print (other.name + "Pushable");

			GrabPushable (other);
		}
		if (!PushFlag && other.tag == "Pushable") {
			HitFlag = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Pushable") {
			HitFlag = false;
		}
	}

	void	GrabPushable(Collider other)
	{
		heldObj = other.gameObject;
		objectDefInterpolation = other.gameObject.GetComponent<Rigidbody>().interpolation;
		other.gameObject.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
		joint = other.gameObject.AddComponent<FixedJoint>();
		Vector3 temp=grabBox.transform.position;
		grabBox.transform.position=heldObj.transform.position;
		joint.connectedBody = grabBox.GetComponent<Rigidbody>();
		joint.breakForce = holdingBreakForce;
		joint.breakTorque = holdingBreakTorque;
		grabBox.transform.position=temp;
		HitFlag=false;
	}

	void	DropPushable()
	{
		heldObj.GetComponent<Rigidbody>().interpolation = objectDefInterpolation;
		Destroy(joint);
		heldObj = null;
	}
}
