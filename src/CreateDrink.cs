/*
 * On Start, shows drink model No through the first DrinkModel on this object or its children.
 */
using UnityEngine;

public class CreateDrink : MonoBehaviour 
{
	public int No;

	void Start () 
	{
		Create();
	}
	
	public void Create()
	{
		DrinkModel drinks = GetComponentInChildren<DrinkModel>();
		if(drinks)
		{
			drinks.Create(No);
		}
	}
}
