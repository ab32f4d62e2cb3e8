/*
 * Deactivates this object at start if SaveData marks the female Megane item MeganeNo as unlocked.
 */
using UnityEngine;

public class MeganeDisp : MonoBehaviour 
{
	public int MeganeNo;
	void Start () 
	{
		if( SaveData.bUnlockFemaleMegane[MeganeNo] )
		{
			this.gameObject.SetActive(false);
		}
	}
}
