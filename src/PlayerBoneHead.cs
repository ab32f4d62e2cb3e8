/*
 * Builds and swaps the accessory objects attached to a character's bones: hair on the head bone,
 * and three slots (glasses, hat, body item) that all take their prefabs from MeganeList.
 * CreateHair stores the head, body and hip bones and the chosen numbers, then calls the setters in
 * turn. Each setter destroys the slot's current object, wraps the number with modulo, instantiates
 * the prefab, parents it to a bone and copies the prefab's local position, rotation and scale.
 * DispSwitch shows or hides all existing attachments at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerBoneHead : MonoBehaviour {
    public GameObject[] HairList;          //インスペクタからセットする
    public GameObject[] NoBoneHairList;    //配置前ライブインスペクタからセットする
    public Material[] HairColor;           //インスペクタからセットする
    public GameObject[] MeganeList;

    public GameObject MeganeObj;
    public GameObject HatObj;
    public GameObject BodyObj;
    public GameObject HairObj;
    /// <summary>
    /// Bones stored by CreateHair; every setter parents to them, so CreateHair must run before a
    /// setter is called directly.
    /// </summary>
    Transform TransHead;
    Transform TransBody;                //背中に乗せる様にする
    Transform TransHip;
    public int GenderNo;                //性別呈示用
    /// <summary>
    /// Last applied numbers; the slot setters update them only when an object is actually created.
    /// </summary>
    int HairNo;
    int ColorNo;
    int MeganeNo;
    int HatNo;
    int BodyNo;

    //作成(手動)
    public void CreateHair(Transform transhead, Transform transbody, Transform tranship, int hair, int color, int megane, int hat, int body, bool pysicF) {
        TransHead = transhead;
        TransBody = transbody;
        TransHip = tranship;
        HairNo = hair;
        ColorNo = color;
        MeganeNo = megane;
        HatNo = hat;
        BodyNo = body;
        // SetHair runs first and SetMaterial last, because SetMaterial reads the renderer under
        // HairObj and would fail before the hair exists.
        SetHair(HairNo, pysicF);
        SetMegane(MeganeNo);
        SetBody(BodyNo);
        SetHat(HatNo);
        SetMaterial(ColorNo);
    }

    public int GetHairLength() {
        return HairList.Length;
    }

    public int GetMeganeLength() {
        return MeganeList.Length;
    }

    public int GetColorLength() {
        return HairColor.Length;
    }

    public void SetHair(int no, bool flag) {
        // Wraps the number, e.g. with 10 prefabs 13 becomes 3; a negative number stays negative
        // under C# % and fails as an array index.
        no %= HairList.Length;
        if (HairObj) {
            Destroy(HairObj);
        }
        string SceneName = SceneManager.GetActiveScene().name;
        // Outside the scene named "world" the HairList prefab is always used, whatever flag was
        // passed.
        if (SceneName != "world") {
            flag = true;
        }
        // flag true picks HairList, false picks NoBoneHairList at the same index, so
        // NoBoneHairList must be at least as long as HairList.
        if (flag) {
            HairObj = Instantiate(HairList[no], this.transform.position, this.transform.rotation);          //世界
        } else {
            HairObj = Instantiate(NoBoneHairList[no], this.transform.position, this.transform.rotation);    //残留
        }

        HairObj.transform.parent = TransHead;
        HairNo = no;
        // Local placement always comes from the HairList prefab, even when the NoBoneHairList
        // variant was instantiated.
        HairObj.transform.localPosition = HairList[no].transform.localPosition;
        HairObj.transform.localRotation = HairList[no].transform.localRotation;
        HairObj.transform.localScale = HairList[no].transform.localScale;

    }

    /// <summary>
    /// Numbers 0, 8 and 21 mean no object for the glasses, hat and body slots.
    /// </summary>
    bool IsNone(int no) {
        if (no == 8 || no == 0 || no == 21) {
            return true;
        }           
        return false;
    }

    public void SetMegane(int no) {
        // The old object is destroyed before the none check, so choosing 0, 8 or 21 empties the
        // slot while MeganeNo keeps its previous value.
        no %= MeganeList.Length;
        if (MeganeObj) {
            Destroy(MeganeObj);
        }
        if (IsNone(no)) {
            return;
        }
        MeganeObj = Instantiate(MeganeList[no], this.transform.position, this.transform.rotation);
        MeganeObj.transform.parent = TransHead;
        MeganeNo = no;
        MeganeObj.transform.localPosition = MeganeList[no].transform.localPosition;
        MeganeObj.transform.localRotation = MeganeList[no].transform.localRotation;
        MeganeObj.transform.localScale = MeganeList[no].transform.localScale;

    }

    public void SetHat(int no) {
        // Hat numbers wrap and index MeganeList, the same array used for glasses.
        no %= MeganeList.Length;
        if (HatObj) {
            Destroy(HatObj);
        }
        if (IsNone(no)) {
            return;
        }

        HatObj = Instantiate(MeganeList[no], this.transform.position, this.transform.rotation);  //メガネの名前になっている。リストが「そでなし、カツラ、まつげ、シュシュ」
        HatObj.transform.parent = TransHead;
        HatNo = no;
        HatObj.transform.localPosition = MeganeList[no].transform.localPosition;
        HatObj.transform.localRotation = MeganeList[no].transform.localRotation;
        HatObj.transform.localScale = MeganeList[no].transform.localScale;
    }

    public void SetBody(int no) {
        // Same steps as SetHat, but the object is parented to the body or hip bone instead of the
        // head.
        no %= MeganeList.Length;
        if (BodyObj) {
            Destroy(BodyObj);
        }
        if (IsNone(no)) {
            return;
        }
        BodyObj = Instantiate(MeganeList[no], this.transform.position, this.transform.rotation);  //メガネの名前になっているが、リストは「リボン」とか
        // Number 26 goes on the hip bone; every other body item goes on the body bone.
        if (no == 26) {                                                             //パレオとキモノはお尻に
            BodyObj.transform.parent = TransHip;
        } else {
            BodyObj.transform.parent = TransBody;
        }
        BodyNo = no;
        BodyObj.transform.localPosition = MeganeList[no].transform.localPosition;
        BodyObj.transform.localRotation = MeganeList[no].transform.localRotation;
        BodyObj.transform.localScale = MeganeList[no].transform.localScale;
    }
    public void SetMaterial(int no) {
        // Takes the first Renderer under the hair and gives each of its materials the colour of
        // HairColor[no]; no is not wrapped, so it must be below GetColorLength().
        var meshRender = HairObj.GetComponentInChildren<Renderer>();
        for (int i = 0; i < meshRender.materials.Length; i++) {
            meshRender.materials[i].color = HairColor[no].color;
        }
        ColorNo = no;
    }

    /// <summary>
    /// Toggles each attachment that currently exists; empty slots are skipped.
    /// </summary>
    public void DispSwitch(bool f) {
        if (HairObj) {
            HairObj.SetActive(f);   //後ろ髪
        }
        if (MeganeObj) {
            MeganeObj.SetActive(f);     //メガネ・マフラー
        }
        if (HairObj) {
            HairObj.SetActive(f);   //前髪
        }
        if (HatObj) {
            HatObj.SetActive(f);     //帽子・育毛剤
        }
        if (BodyObj) {
            BodyObj.SetActive(f);     //パレオ・リボン
        }
    }
}
