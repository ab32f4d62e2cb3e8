/*
 * Builds the male model (kind 1) on this object at start, using the saved costume. Each setter
 * writes the choice to SaveData and then updates the head or rebuilds the model.
 */
using UnityEngine;

public class MaleModelCustomize : MonoBehaviour 
{
	public PlayerModel m_PlayerModel;

	void Start () 
	{
	
		m_PlayerModel.Create(this.gameObject, 1, SaveData.CostumeNo_Male);
	}

	public void SetHair( int no )
	{
		PlayerBoneHead head = this.GetComponentInChildren<PlayerBoneHead>();
		SaveData.HairNo_Male = no;
		// SetMaterial runs after SetHair with the stored color, so the chosen hair color carries
		// over to the new hair.
		head.SetHair( no, true );
		head.SetMaterial(SaveData.HairColorNo_Male);
	}

	public void SetHairColor( int no )
	{
		PlayerBoneHead head = this.GetComponentInChildren<PlayerBoneHead>();
		SaveData.HairColorNo_Male = no;
		head.SetMaterial(no);
	}

	public void ChangeMegane( int no)
	{
		PlayerBoneHead head = this.GetComponentInChildren<PlayerBoneHead>();
		SaveData.MeganeNo_Male = no;
		head.SetMegane(no);
	}

	public void ChangeDress( int no)
	{
		SaveData.CostumeNo_Male = no;
		m_PlayerModel.Create(this.gameObject, 1, no);
	}	
}
