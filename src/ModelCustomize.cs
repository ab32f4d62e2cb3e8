/*
 * Builds the female model (kind 0) on this object at start, using the saved costume. Each setter
 * saves its choice to SaveData and then changes the model.
 */
using UnityEngine;

public class ModelCustomize : MonoBehaviour 
{
	public PlayerModel m_PlayerModel;

	void Start () 
	{
		m_PlayerModel.Create(this.gameObject, 0, SaveData.CostumeNo_Female);
	}

	public void SetHair( int no )
	{
		// The head is looked up again on every call because ChangeDress rebuilds the model through
		// Create.
		PlayerBoneHead head = this.GetComponentInChildren<PlayerBoneHead>();
		SaveData.HairNo_Female = no;
		head.SetHair( no, true );
		head.SetMaterial(SaveData.HairColorNo_Female);
	}

	public void SetHairColor( int no )
	{
		PlayerBoneHead head = this.GetComponentInChildren<PlayerBoneHead>();
		SaveData.HairColorNo_Female = no;
		head.SetMaterial(no);
	}

	public void ChangeMegane( int no)
	{
		PlayerBoneHead head = this.GetComponentInChildren<PlayerBoneHead>();
		SaveData.MeganeNo_Female = no;
		head.SetMegane(no);
	}

	public void ChangeDress( int no)
	{
		SaveData.CostumeNo_Female = no;
		// A costume change recreates the whole model with the new number instead of swapping a
		// single part.
		m_PlayerModel.Create(this.gameObject, 0, no);
	}
}
