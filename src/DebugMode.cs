/*
 * Removes its own object at Awake unless the static debug flag is set.
 */
using UnityEngine;

public class DebugMode : MonoBehaviour 
{
	public static bool bDebugMode = true;

	void Awake () 
	{
		if(!bDebugMode)
		{
			Destroy(gameObject);
			Destroy(this);
		}
	}
}
