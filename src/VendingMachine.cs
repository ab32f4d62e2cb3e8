using UnityEngine;

/// <summary>
/// On the object tagged "VendingMachine". Buying (Y) or hitting it puts out a drink.
/// </summary>
public class VendingMachine : MonoBehaviour
{
	public GameObject JuiceObj;							// drink pick-up: "PickUp" tag, ItemWepon No 16, CreateDrink, DrinkModel
	public Vector3 OutPos = new Vector3( 0f, 0.5f, 1f );	// in front of the machine, in its own axes

	/// <summary>
	/// The kind is random among the DrinkModel's models; CreateDrink builds it on its Start.
	/// </summary>
	public void AddJuice()
	{
		GameObject obj = Instantiate( JuiceObj, transform.position + transform.rotation * OutPos, transform.rotation );
		CreateDrink drink = obj.GetComponent<CreateDrink>();
		drink.No = Random.Range( 0, obj.GetComponentInChildren<DrinkModel>().ModelList.Length );
	}
}
