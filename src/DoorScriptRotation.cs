/*
 * Trigger for a DoorRot that swings away from whoever enters. The entrant's side along z, or along
 * x when bZ is off and bX is on, picks the open direction, and bHigh flips that choice. The exit
 * closes the door the same way it opened.
 */
using UnityEngine;

/// <summary>
/// 扉の開閉
/// </summary>
public class DoorScriptRotation : MonoBehaviour 
{
	[SerializeField]
	private bool bX = false;
	[SerializeField]
	private bool bZ = true;
	[SerializeField]
	private bool bHigh = true;

	public DoorRot doorrot;

	private bool breverse = false;

	void OnTriggerEnter(Collider other)
	{
		// Entries are ignored while the door counts as open, so another character cannot change
		// the stored direction until it shuts.
		if(doorrot.IsOpen())
		{
			//開いている
			return;
		}

		if(other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Neko") || other.gameObject.CompareTag("Sensei"))
		{
			if(bHigh)
			{
				if(bZ)
				{
					// With bHigh, a door at z 0 and an entrant at z 2 give 0 < 2, which sets
					// breverse, so OpenDoor turns toward EndRotObj.
					if(transform.position.z < other.gameObject.transform.position.z)
					{
						breverse = true;
					}
					else
					{
						breverse = false;
					}
				}
				else if(bX)
				{
					if(transform.position.x < other.gameObject.transform.position.x)
					{
						breverse = true;
					}
					else
					{
						breverse = false;
					}
				}
			}
			else
			{
				if(bZ)
				{
					if(transform.position.z > other.gameObject.transform.position.z)
					{
						breverse = true;
					}
					else
					{
						breverse = false;
					}
				}
				else if(bX)
				{
					if(transform.position.x > other.gameObject.transform.position.x)
					{
						breverse = true;
					}
					else
					{
						breverse = false;
					}
				}
			}
			// When neither axis flag is set, breverse keeps its previous value.
			if(breverse)
			{
				doorrot.OpenDoor();
			}
			else
			{
				doorrot.OpenDoorReverse();
			}
			//音専用
			if(other.gameObject.CompareTag("Player"))
			{
				VariableMgr.soundMgr.door(transform.position);
			}
		}
	}

	void OnTriggerExit(Collider other) 
	{
		
		if(other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Neko") || other.gameObject.CompareTag("Sensei"))
		{
			//音専用
			if(other.gameObject.CompareTag("Player"))
			{
				VariableMgr.soundMgr.doorclose(transform.position);
			}

			if(breverse)
			{
				doorrot.CloseDoor();
			}
			else
			{
				doorrot.CloseDoorReverse();
			}
		}
	}
	
}
