/*
 * On Start, shows gift model No through the first GiftModel on this object or its children.
 */
using UnityEngine;

public class CreateGift : MonoBehaviour 
{
	public int No;

	void Start () 
	{
		Create();
	}
	
	public void Create()
	{
		GiftModel gifts = GetComponentInChildren<GiftModel>();
		if(gifts)
		{
			gifts.Create(No);
		}
	}
}
