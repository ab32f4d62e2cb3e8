/*
 * On start, spawns a copy of ScriptObj as a child with the prefab's local position, rotation and
 * scale, then dresses it from saved appearance data. GenderNo 0 reads the female hair, colour,
 * glasses, hat and body numbers from SaveData, and any other value reads the male ones. The copy's
 * root object must carry PlayerBoneHead. It receives the three bone transforms set in the
 * inspector and the global hair-physics flag.
 */
using UnityEngine;

public class PlayerPartsScript : MonoBehaviour {
    public int GenderNo;
    public GameObject ScriptObj;
    public Transform TransHead;    //インスペクタからセット（頭の座標）
    public Transform TransBody;    //インスペクタからセット（体の座標）
    public Transform TransHip;     //インスペクタからセット（腰の座標）

    // Use this for initialization
    void Start () {
        GameObject obj = Instantiate(ScriptObj, this.transform.position, Quaternion.identity);
        obj.transform.parent = this.transform;
        obj.transform.localPosition = ScriptObj.transform.localPosition;
        obj.transform.localRotation = ScriptObj.transform.localRotation;
        obj.transform.localScale = ScriptObj.transform.localScale;
        int hair, color, megane, hat, body;
        if (GenderNo == 0) {
            hair = SaveData.HairNo_Female;
            color = SaveData.HairColorNo_Female;
            megane = SaveData.MeganeNo_Female;
            hat = SaveData.HatNo_Female;
            body = SaveData.BodyNo_Female;

        } else {
            hair = SaveData.HairNo_Male;
            color = SaveData.HairColorNo_Male;
            megane = SaveData.MeganeNo_Male;
            hat = SaveData.HatNo_Male;
            body = SaveData.BodyNo_Male;
        }


        PlayerBoneHead HairHead = obj.GetComponent<PlayerBoneHead>();
        HairHead.CreateHair(TransHead, TransBody,TransHip, hair, color,megane,hat,body,EditCanvas.bHairPhysics);

    }
}
