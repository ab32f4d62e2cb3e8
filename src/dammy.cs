/*
 * Component that only logs a message when it starts.
 */
using UnityEngine;

public class dammy : MonoBehaviour 
{
	public dammy()
	{
		
	}
	
	void Start()
	{
		Debug.Log("dammy object");
	}
}
