/*
 * Attaches the held item's prefab to the bone that suits it. Create treats 0 as empty hands.
 * Otherwise it uses the head bone for 7, the left shoulder for the radio, the root bone for the
 * bike, 8 and the skateboard, and the right hand for everything else. It replaces any existing
 * item and copies the prefab's local transform. The item number indexes WeponList directly, so the
 * list needs an entry at every number used. A drink or gift component in the new item is then
 * built from the player's current DrinkNo or GiftNo.
 */
using UnityEngine;

public class PlayerWeapon : MonoBehaviour {

    // WeponNo values named by callers (also 7 magic, 8 soccer ball, 9 basketball, 10 volleyball).
    public enum EWeaponType {
        eSword = 1, eShovel = 2, eUmbrella = 3, eMop = 4, eRobot = 5,
        eBike = 11, eGun = 12, eRadio = 14, eSkate = 15, eDrink = 16, eGift = 17,
    }
    // GiftModel.ModelList index
    public enum EGift { eGift_Uniform = 0, eGift_Perfume = 1 }

    public GameObject[] WeponList;
    public GameObject RightHandObj;
    public GameObject HeadObj;         //くらげを被る用の頭
    public GameObject RootObj;
    public GameObject LShoulderObj;
    public SkinnedMeshRenderer[] ModelRender;
    public GameObject PushPoint;      //タックルの押し飛ばし座標
    public GameObject WeaponObj;

    public void Delete() {
        if (WeaponObj) {
            Destroy(WeaponObj);
        }
    }
    public void Create(int WeaponNo) {
        // Number 0 clears the hand and returns before any bone is looked up.
        if (WeaponNo == 0) {
            if (WeaponObj) {
                Destroy(WeaponObj);
            }
            return;
        }
        Transform tform;
        if (WeaponNo == 7) {
            tform = HeadObj.transform;                      //くらげを頭にかぶせる場合は、追加の骨
        } else if (WeaponNo == (int)EWeaponType.eRadio) {
            tform = LShoulderObj.transform;
        }
        else if (WeaponNo == (int)EWeaponType.eBike || WeaponNo == 8 || WeaponNo == (int)EWeaponType.eSkate) {
            tform = RootObj.transform;                      //包丁はモデルの下の骨
        } else {
            tform = RightHandObj.transform;                      //刀、爆弾、
        }
        if (WeaponObj) {
            Destroy(WeaponObj);
        }



        WeaponObj = Instantiate(WeponList[WeaponNo], tform.position, tform.rotation);
        WeaponObj.transform.parent = tform;
        WeaponObj.transform.localPosition = WeponList[WeaponNo].transform.localPosition;
        WeaponObj.transform.localRotation = WeponList[WeaponNo].transform.localRotation;
        WeaponObj.transform.localScale = WeponList[WeaponNo].transform.localScale;

        //ドリンクを変更
        DrinkModel DrinkScript = WeaponObj.GetComponentInChildren<DrinkModel>();
        if (DrinkScript) {
            DrinkScript.Create(VariableMgr.PlayerScript.DrinkNo);
        }

        //プレゼントを変更
        GiftModel GiftScript = WeaponObj.GetComponentInChildren<GiftModel>();
        if (GiftScript) {
            GiftScript.Create(VariableMgr.PlayerScript.GiftNo);
        }
    }
}
