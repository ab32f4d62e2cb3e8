/*
 * Club leader NPC set up by ClubNo and appearance numbers. Start builds the model through
 * NpcModel, then applies style and face when those components exist. Start_Club signs the player
 * up: it sets club time, leaves shooting mode, and applies a club-specific costume, hat or face
 * item with matching SaveData fields. It then saves ClubNo. OnDead replaces the leader with a
 * ragdoll copy that has the same appearance.
 */
using UnityEngine;
public class ClubLeaderAI : MonoBehaviour
{
    private Transform TransHead;
    private Animator anim;
    /// <summary>
    /// Chooses the display name, the model built in Start and the player change made in Start_Club;
    /// values 0 to 11 have cases.
    /// </summary>
    public int ClubNo;

    public int meganeno;
    public int hatno=8;
    public int bodyno = 21;
    public int hairno;
    public int haircolor;
    public int faceno;
    private NpcModel m_NpcModel;
    private string m_nodename = "Stop";

    #region 謫阪↓蜍輔￥髢｢謨ｰ

    public string GetClubName()
    {
        // A ClubNo outside 0 to 11 returns this empty string.
        string str = string.Empty;
        switch (ClubNo)
        {
            case 0://豌ｴ豕ｳ驛ｨ
                str = "Swimming Club Leader";
                break;
            case 1://譌･譛ｬ蜑・
                str = "Football Club Leader";
                break;
            case 2://謗ｧ蜑・
                str = "Volley Club Leader";
                break;
            case 3://繝代・繧ｽ繧ｳ繝ｳ髢狗匱驛ｨ
                str = "Fujita [Computer Club Leader]";
                break;
            case 4://繝舌せ繧ｱ驛ｨ
                str = "Basket Club Leader";
                break;
            case 5://繝・ル繝ｫ驛ｨ髮・
                str ="Sakura [Tennis Club Leader]";
                break;
            case 6://髻ｳ讌ｽ驛ｨ
                str = "Corvin [Music Club Leader]";
                break;
            case 7:
                str = "Library Club Leader";
                break;
            case 8: //蜑ｵ謌占∝ｵ仙ｺｭ驛ｨ
                str = "Talmek [Science Club Leader]";
                break;
            case 9: //蜈ｱ蜒肴腸蜍募ｴ・
                str = "Sayaka [Karate Club Leader]";
                break;
            case 10:    //譌･譛ｬ莨晉ｵｱ譫懜・驛ｨ
                str = "Orel Vant [Art Club Leader]";
                break;
            case 11:    //譌･譛ｬ闊樔ｻ｣譛ｯ驛ｨ
                str = "Rusina [Garden Club Leader]";
                break;
        }

        return str;
    }

    void Start()
    {
        m_NpcModel = GetComponentInChildren<NpcModel>();
        // An NpcModel must exist among the children. The head transform and animator are read only
        // after Create, so they come from the built model.
        m_NpcModel.Create(this.gameObject, ClubNo);
        TransHead = m_NpcModel.GetHeadTransform();
        anim = m_NpcModel.GetAnimator();
        NpcPartsScript model = GetComponentInChildren<NpcPartsScript>();
        if (model)
        {
            model.SetStyle(meganeno, hatno, bodyno, hairno, haircolor);
            model.Create(ClubNo, 0);
        }
        NpcFaceTexChange face = GetComponentInChildren<NpcFaceTexChange>();
        if (face)
        {
            face.SetFace(faceno);
        }
    }

    public bool OnDead(Vector3 velo)
    {
        ragdoll rag = GetComponentInChildren<ragdoll>();
        if (rag)
        {
            //繧ｹ繧ｱ繝ｼ繝ｫ謖・ｮ・
            GameObject geo = rag.GenerateRemake(rag.transform, velo, this.transform.localScale);
            DollObj dollobj = geo.GetComponent<DollObj>();
            dollobj.SetDollNo(127, meganeno, hatno, bodyno, hairno, haircolor, faceno);
        }
        // Returns true whether or not a ragdoll was found.
        GameObject.Destroy(this.gameObject);
        GameObject.Destroy(this);
        return true;
    }
    #endregion

    /*
     * action name
     */
    private void ChangeNode(string str)
    {
        // Every change zeroes the animator speed; m_nodename only stores the name, and
        // State_ByeBye maps to "Stop".
        anim.SetFloat("speed", 0);
        m_nodename = str;
    }

    public Transform GetTransHead()
    {
        return TransHead;
    }

    public void State_Talk()
    {
        ChangeNode("Talk");
    }
    public void State_ByeBye()
    {
        ChangeNode("Stop");
    }

    #region 驛ｨ譛牙挨 闍･閧画僑蜿門・逕ｨ髢｢謨ｰ

    private void SetPlayerHat(int no)
    {
        PlayerModel playerModel = VariableMgr.PlayerScript.GetPlayerModel();
        playerModel.SetHat(no);
        // GenderNo 0 writes the female save field and any other value writes the male one;
        // SetPlayerFace uses the same split for the Megane fields.
        if (SaveData.GenderNo == 0)
        {
            SaveData.HatNo_Female = no;
        }
        else
        {
            SaveData.HatNo_Male = no;
        }
    }
    private void SetPlayerFace(int no)
    {
        PlayerModel playerModel = VariableMgr.PlayerScript.GetPlayerModel();
        playerModel.SetMegane(no);
        if (SaveData.GenderNo == 0)
        {
            SaveData.MeganeNo_Female = no;
        }
        else
        {
            SaveData.MeganeNo_Male = no;
        }
    }

    /*
     * 豕ｳ豢ｻ
     */
    private void SetPlayerSwim()
    {
        PlayerModel playerModel = VariableMgr.PlayerScript.GetPlayerModel();
        if (SaveData.GenderNo == 0)
        {
            // 7+4 gives female costume 11; male players get costume 8.
            SaveData.CostumeNo_Female = 7+4;
            playerModel.SetCostume(VariableMgr.PlayerObj, 0, SaveData.CostumeNo_Female);
        }
        else
        {
            SaveData.CostumeNo_Male = 8;
            playerModel.SetCostume(VariableMgr.PlayerObj, 1, SaveData.CostumeNo_Male);
        }
        // Each costume helper calls RefreshComponent after the costume swap.
        VariableMgr.PlayerScript.RefreshComponent();
    }

    /*
     * 譌･譛ｬ蜑・
     */
    private void SetPlayerFootBall()
    {
        PlayerModel playerModel = VariableMgr.PlayerScript.GetPlayerModel();
        if (SaveData.GenderNo == 0)
        {
            SaveData.CostumeNo_Female = 6;
            playerModel.SetCostume(VariableMgr.PlayerObj, 0, SaveData.CostumeNo_Female);
        }
        else
        {
            SaveData.CostumeNo_Male = 4;
            playerModel.SetCostume(VariableMgr.PlayerObj, 1, SaveData.CostumeNo_Male);
        }
        VariableMgr.PlayerScript.RefreshComponent();
    }

    /*
     * 繝・ル繝ｫ
     */
    private void SetPlayerTennis()
    {
        PlayerModel playerModel = VariableMgr.PlayerScript.GetPlayerModel();
        if (SaveData.GenderNo == 0)
        {
            // Same costume numbers as football: 6 for female, 4 for male.
            SaveData.CostumeNo_Female = 6;
            playerModel.SetCostume(VariableMgr.PlayerObj, 0, SaveData.CostumeNo_Female);
        }
        else
        {
            SaveData.CostumeNo_Male = 4;
            playerModel.SetCostume(VariableMgr.PlayerObj, 1, SaveData.CostumeNo_Male);
        }
        VariableMgr.PlayerScript.RefreshComponent();
    }

    /*
     * 蜈ｱ蜒肴腸蜍募ｴ・
     */
    private void SetPlayerKarate()
    {
        // Only GenderNo 0 gets a costume here; case 9 still sets face 3 for every player.
        if (SaveData.GenderNo == 0)
        {
            PlayerModel playerModel = VariableMgr.PlayerScript.GetPlayerModel();
            SaveData.CostumeNo_Female = 12;
            playerModel.SetCostume(VariableMgr.PlayerObj, 0, SaveData.CostumeNo_Female);
            VariableMgr.PlayerScript.RefreshComponent();
        }
    }
    #endregion
    /*
     * 髢句ｧ区凾縺ｮ蜃ｦ逅・
     */
    public void Start_Club()
    {
        Common.Global.SetClubTime();
        // Shooting mode is turned off first whenever bCameraFlag is set.
        if (VariableMgr.PlayerScript.bCameraFlag) VariableMgr.PlayerScript.OffShootingMode();
        // Cases 2, 4 and 7 change nothing on the player, and a value with no case does the same,
        // yet ClubNo is still saved below.
        switch (ClubNo)
        {
            case 0://豌ｴ豕ｳ驛ｨ
                this.SetPlayerSwim();
                break;
            case 1://譌･譛ｬ蜑・
                this.SetPlayerFootBall();
                break;
            case 2://譗ｪ螳壽・ﾈ謗ｧ蜑・
                break;
            case 3://繝代・繧ｽ繧ｳ繝ｳ髢狗匱驛ｨ
                this.SetPlayerFace(7);
                break;
            case 4://繝舌せ繧ｱ驛ｨ
                break;
            case 5://繝・ル繝ｫ驛ｨ髮・
                this.SetPlayerTennis();
                break;
            case 6://髻ｳ讌ｽ驛ｨ繧ｸ繝･繝ｼ繝ｫ
                this.SetPlayerHat(14);
                break;
            case 7:
                break;
            case 8://蜑ｵ謌占∝ｵ仙ｺｭ驛ｨ ﾕゆ繧ｳ繧ｼ繝ｬ繝ｳ
                this.SetPlayerFace(2);
                break;
            case 9://蜈ｱ蜒肴腸蜍募ｴ・
                this.SetPlayerKarate();
                this.SetPlayerFace(3);
                break;
            case 10://譌･譛ｬ莨晉ｵｱ譫懜・驛ｨ畠
                this.SetPlayerHat(17);
                break;
            case 11://闊宣国驛ｨ
                this.SetPlayerHat(13);
                break;
        }
        SaveManager.m_data.ClubNo = ClubNo;
        VariableMgr.soundMgr.club(this.transform.position);
    }
}
