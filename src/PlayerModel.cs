/*
 * Holds the current player body model and passes appearance changes on to it. Create destroys any
 * previous model, then instantiates the female prefab (gender 0) or the male one at obj. It
 * records the costume number in SaveData, parents the model under this object and remembers obj.
 * The hair, accessory and face setters search obj's children for PlayerBoneHead or
 * FaceTextureChange and do nothing if none is found. They need Create to have run first, because
 * ParrentObj is null until then.
 */
using UnityEngine;

public class PlayerModel : MonoBehaviour {
    // WeponNo values, as PlayerWeapon.EWeaponType
    public enum EWepon { eNone = 0, eShovel = 2, eBike = 11, eGift = 17 }
    // DrinkModel.ModelList index (0 is a plain drink)
    public enum EDrink { eDrink_Rocket = 1 }
    // Animator "ActionNo": numbered as the students' "AisatsuNo" (0 hello, 1 bye, 2 follow, 3 kiss)
    public enum EAnimAisatsu { eOhayou = 0, eByeBye = 1, eFollowMe = 2, eKiss = 3, eStop = 4 }

    public GameObject[] FemaleModel;
    public GameObject[] MaleModel;
    GameObject model;
    GameObject ParrentObj;

    public GameObject Create(GameObject obj,int gender,int no) {
        if (model) { Destroy(model); }

        if (gender == 0) {
            model = Instantiate(FemaleModel[no], obj.transform.position, obj.transform.rotation);
            SaveData.CostumeNo_Female = no;
        } else {
            model = Instantiate(MaleModel[no], obj.transform.position, obj.transform.rotation);
            SaveData.CostumeNo_Male = no;
        }
        ParrentObj = obj;
        model.transform.parent = this.transform;
        // Local scale is reset to 1 after parenting, so the model takes on this object's scale.
        model.transform.localScale = new Vector3(1, 1, 1);
        return model;
    }

    public void SetHair(int no) {
        PlayerBoneHead HairScript = ParrentObj.GetComponentInChildren<PlayerBoneHead>();
        if (HairScript) {
             // Hair physics follows the global EditCanvas.bHairPhysics setting, not an argument
             // from the caller.
             HairScript.SetHair(no,EditCanvas.bHairPhysics);
        }
    }
    public void SetHairColor(int no) {
        PlayerBoneHead HairScript = ParrentObj.GetComponentInChildren<PlayerBoneHead>();
        if (HairScript) {
            HairScript.SetMaterial(no);
        }
    }

    public void SetMegane(int no) {
        PlayerBoneHead HairScript = ParrentObj.GetComponentInChildren<PlayerBoneHead>();
        if (HairScript) {
            HairScript.SetMegane(no);
        }
    }
    public void SetHat(int no) {
        PlayerBoneHead HairScript = ParrentObj.GetComponentInChildren<PlayerBoneHead>();
        if (HairScript) {
            HairScript.SetHat(no);
        }
    }
    public void SetBody(int no) {
        PlayerBoneHead HairScript = ParrentObj.GetComponentInChildren<PlayerBoneHead>();
        if (HairScript) {
            HairScript.SetBody(no);
        }
    }

    public void SetFace(int no) {
        FaceTextureChange FaceScript = ParrentObj.GetComponentInChildren<FaceTextureChange>();
        if (FaceScript) {
            FaceScript.SetFace(no);
        }
    }

    public void SetCostume(GameObject obj, int gender, int no) {
        // Same as Create, with the returned model discarded.
        Create(obj, gender, no);
    }
 
    public Transform GetHeadTransform() {
        // Both getters read the current model and need Create to have run.
        Transform trans = model.transform.FindDeep("Head", false).transform;
        return trans;
    }

    public Animator GetAnimator() {
        Animator anim = model.GetComponent<Animator>();
        return anim;
    }

}
