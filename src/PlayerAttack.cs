/*
 * Attack hit box: OnCollider and OffCollider switch its BoxCollider, and triggers from Enemy,
 * Sensei or VendingMachine objects are passed to the player's AttackHit.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour {
		
	/// <summary>
	/// Starts off on each enable, so hits register only after OnCollider.
	/// </summary>
	void OnEnable()
	{
		OffCollider();
	}	

	public void OnCollider()
	{
		BoxCollider col = transform.GetComponent<BoxCollider>();
		col.enabled = true;		
	}

	public void OffCollider()
	{
		BoxCollider col = transform.GetComponent<BoxCollider>();
		col.enabled = false;		
	}
		
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject==null){ return; }
		if(VariableMgr.PlayerScript==null){ return; }
		if(other.gameObject.CompareTag("Enemy")||other.gameObject.CompareTag("Sensei"))
		{
			VariableMgr.PlayerScript.AttackHit(other.gameObject,transform.position,false);
		}else
		if(other.gameObject.CompareTag("VendingMachine"))
		{
			VariableMgr.PlayerScript.AttackHit(other.gameObject,transform.position,false);
		}
	}	
}
