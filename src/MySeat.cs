/*
 * Hides textmesh once the player, inside the trigger, enters the "Base Layer.sit" animator state.
 * Leaving the trigger shows it again.
 */
using UnityEngine;

public class MySeat : MonoBehaviour 
{
	public MeshRenderer textmesh;
	bool flag = false;
	
	void OnTriggerEnter( Collider other )
	{
		if (other.gameObject.CompareTag("Player"))
		{
			flag = true;
		}
	}

	void OnTriggerExit( Collider other )
	{
		if (other.gameObject.CompareTag("Player"))
		{
			textmesh.enabled = true;
			flag = false;
		}
	}

	void Update()
	{
		if( flag == true )
		{
			if( VariableMgr.PlayerScript.GetAnimState().IsName("Base Layer.sit") )
			{
				textmesh.enabled = false;
				// Clearing flag ends the per-frame check until the next time the player enters.
				flag = false;
			}
		}
	}
}
