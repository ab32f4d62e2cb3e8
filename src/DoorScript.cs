/*
 * Trigger that opens its DoorMove when a Player, Enemy, Neko or Sensei tagged object enters and
 * closes it when one leaves. The open sound plays only for the Player, and only when OpenDoor
 * accepted the request.
 */
using UnityEngine;

/// <summary>
/// 扉の開閉
/// </summary>
public class DoorScript : MonoBehaviour 
{
	public DoorMove doormove;

	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Neko") || other.gameObject.CompareTag("Sensei"))
		{
			bool flag = doormove.OpenDoor();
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
			doormove.CloseDoor();
		}
    }
	
}
