/*
 * Builds the partner model with the gender opposite the saved one: a saved gender of 0 creates
 * model 1 with the male costume, any other value model 0 with the female costume.
 */
using UnityEngine;

public class Partner : MonoBehaviour
{
    public  PlayerModel     m_PlayerModel;

    // Use this for initialization
    void Start () {

        int no = SaveData.GenderNo;

        if ( no == 0 )
        {
            no = 1;
        }
        else
        {
            no = 0;
        }




        if (no == 0)
        {
            m_PlayerModel.Create(this.gameObject, 0, SaveData.CostumeNo_Female);
        }
        else if (no == 1)
        {
            m_PlayerModel.Create(this.gameObject, 1, SaveData.CostumeNo_Male);
        }
    }
	
}
