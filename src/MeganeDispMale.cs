/*
 * Deactivates this object at start if SaveData marks the male Megane item MeganeNo as unlocked.
 */
using UnityEngine;

public class MeganeDispMale : MonoBehaviour 
{
	public int MeganeNo;
	void Start () 
	{
		if( SaveData.bUnlockMaleMegane[MeganeNo] )
		{
			this.gameObject.SetActive(false);
		}
	}
}
