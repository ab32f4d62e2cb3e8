/*
 * Keeps mesh and textmesh visible until the player, while inside the trigger, enters the "Base
 * Layer.bed" animator state. Leaving the trigger shows them again.
 */
using UnityEngine;

public class MyBed : MonoBehaviour 
{
	public MeshRenderer mesh;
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
			mesh.enabled = true;
			textmesh.enabled = true;
			flag = false;
		}
	}

	void Update()
	{
		if( flag == true )
		{
			if( VariableMgr.PlayerScript.GetAnimState().IsName("Base Layer.bed") )
			{
				mesh.enabled = false;
				textmesh.enabled = false;
				// Clearing flag stops the animator check until the player enters the trigger
				// again.
				flag = false;
			}
		}
	}
}
