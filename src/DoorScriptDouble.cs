/*
 * Same trigger logic for a pair of sliding doors: both open on entry and both close on exit. The
 * Player's open sound depends only on whether the right door accepted the open.
 */
using UnityEngine;

/// <summary>
/// 扉の開閉
/// </summary>
public class DoorScriptDouble : MonoBehaviour 
{
	public DoorMove doormoveR;
	public DoorMove doormoveL;

	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Neko") || other.gameObject.CompareTag("Sensei"))
		{
			bool flag = doormoveR.OpenDoor();
			// The left door's result is not used.
			doormoveL.OpenDoor();
			//音専用
			if(other.gameObject.CompareTag("Player") && flag)
			{
				VariableMgr.soundMgr.akeru(transform.position);
			}
		}
    }
	
	void OnTriggerExit(Collider other) 
	{
		if(other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Neko") || other.gameObject.CompareTag("Sensei"))
		{
			doormoveR.CloseDoor();
			doormoveL.CloseDoor();
		}
    }
	
}
