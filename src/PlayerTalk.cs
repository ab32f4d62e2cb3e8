/*
 * Tracks which character the player can talk to and shows a floating label over that character's
 * head. When the player is not already talking, a collision with a tagged character picks a UI
 * index by character kind and calls DispArrow. DispArrow replaces any arrow, parents a new one to
 * the head and fills its TextMesh with a "(Y)" prompt. OnTalk then starts the talk state on
 * whichever AI component the target has. Update drops the target once it is destroyed, more than
 * 2.5 units away, turning or startled.
 */
using UnityEngine;

public class PlayerTalk : MonoBehaviour {
    public LayerMask layerMaskStudent;
    public GameObject ArrowObj;

    /// <summary>
    /// The arrow instance; IsArrowDisp and OnTalk check whether it exists.
    /// </summary>
    GameObject StudentArrowObj;
    GameObject TalkGirlObj;          //会話している生徒
    /// <summary>
    /// Set by DispArrow; cleared by RemoveArrow, and by Update or OnTalk once the target object is
    /// gone.
    /// </summary>
    public bool TalkCollisionF;    //コリジョンの判定    
    Ray ray;
    /// <summary>
    /// DispArrow is also given 4 for police, 5 for other NPCs and 6 for store clerks, as set in
    /// OnCollisionEnter.
    /// </summary>
    int UIIndex;       //0:一般　1:部員友達　2:先生 3:彼女

    public int GetUIIndex() {
        return UIIndex;
    }
    public bool IsArrowDisp() {
        if (StudentArrowObj) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// True only when the current target has a GirlAI; teachers, cats and other NPCs return false.
    /// </summary>
    public bool IsStudent() {
        if (TalkGirlObj) {
            GirlAI GirlScript = TalkGirlObj.GetComponent<GirlAI>();
            if (GirlScript) {
                return true;
            }
        }
        return false;
    }
    //矢印を表示
    void DispArrow(GameObject obj,Transform trans,int Index) {
        if (StudentArrowObj) {
            Destroy(StudentArrowObj);
        }
        UIIndex = Index;
        // The arrow starts 0.3 units above the head along the head's up axis and is parented to
        // it, so it follows the head afterwards.
        StudentArrowObj = Instantiate(ArrowObj, trans.position + trans.up * 0.3f, Quaternion.identity);
        StudentArrowObj.transform.parent = trans;
        TalkGirlObj = obj;
        TextMesh text = StudentArrowObj.GetComponentInChildren<TextMesh>();
        GirlAI GirlScript = obj.GetComponent<GirlAI>();
        SenseiAI SenseiScript = obj.GetComponent<SenseiAI>();
        KeisatsuAI PoliceScript = obj.GetComponent<KeisatsuAI>();
        ClubLeaderAI BuchoScript = obj.GetComponent<ClubLeaderAI>();
        CatAI CatScript = obj.GetComponent<CatAI>();
        NpcAI NpcScript = obj.GetComponent<NpcAI>();
        // Components are checked in a fixed order, so an object with several AI scripts gets the
        // first matching label; an object with none gets a plain talk prompt.
        int StudentNo = 0;
        if (GirlScript) {
            StudentNo = GirlScript.GetIndex();
            // Students and teachers both look up their names in StudentDataList by their own
            // index; students of the Council type get an extra tag.
            text.text = "(Y) " + VariableMgr.StudentDataList[StudentNo].Name+ "  No."+ StudentNo.ToString();
            if (VariableMgr.StudentDataList[StudentNo].type == Student.StudentType.Council) {
                text.text += " [Council]";
            }
        } else if (SenseiScript) {
            StudentNo = SenseiScript.GetIndex();
            text.text = "(Y) " + VariableMgr.StudentDataList[StudentNo].Name + " No." + StudentNo.ToString();
        }
        else if (PoliceScript) {
            // Police show the number from GetShitaiNo instead of a name.
            StudentNo = PoliceScript.GetShitaiNo();
            text.text = "(Y) Police No." + StudentNo.ToString();
        }
        else if (BuchoScript) {
            string ClubName = BuchoScript.GetClubName();
            text.text = "(Y) " + ClubName;
        }else if(NpcScript) {
            string Name = NpcScript.GetNpcName();
            text.text = "(Y) " + Name;
        }
        else if (CatScript) {
            text.text = "(Y) Cat";
        }
        else {
            text.text = "(Y) Talk";
        }
        TalkCollisionF = true;
    }

    void OnCollisionEnter(Collision other)
    {
        // Skipped while the player script reports a conversation, so bumping into someone cannot
        // replace the current target.
        if (!VariableMgr.PlayerScript.IsTalk()) {               //会話中は実行しない
            if (other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Sensei")) {
                Transform trans;
                GirlAI GirlScript = other.gameObject.GetComponent<GirlAI>();
                if (GirlScript) {
                    // A student who is turning or startled is ignored; Update would remove the
                    // arrow anyway.
                    if (GirlScript.IsLook() || GirlScript.IsShock()) { return; }  //振り向き中、ん？驚き中はスキップ
                    trans = GirlScript.GetTransHead();
                    //恋人なら、親密度に関係なく「彼女」で固定
                    if (GirlScript.GetIndex() == SaveManager.m_data.LoverNo) {
                        DispArrow(other.gameObject, trans, 3);
                    } else {
                        DispArrow(other.gameObject, trans, 0);
                    }
                } else {
                    SenseiAI SenseiScript = other.gameObject.GetComponent<SenseiAI>();
                    NpcAI NpcScript = other.gameObject.GetComponent<NpcAI>();
                    KeisatsuAI PoliceScript = other.gameObject.GetComponent<KeisatsuAI>();
                    ClubLeaderAI BuchoScript = other.gameObject.GetComponent<ClubLeaderAI>();
                    // Tagged objects without GirlAI are tried as teacher, NPC, club leader and
                    // then police; only the club leader has no turning check.
                    if (SenseiScript) {
                        if (SenseiScript.IsLook()) { return; }
                        trans = SenseiScript.GetTransHead();
                        DispArrow(other.gameObject, trans, 2);
                    }
                    else if (NpcScript) {
                        if (NpcScript.IsLook()) { return; }
                        trans = NpcScript.GetTransHead();
                        // Store clerks get UI index 6, other NPCs 5.
                        if (NpcScript.NpcNo == NpcAI.NPCType.StoreClerk) {
                            DispArrow(other.gameObject, trans, 6);
                        } else {
                            DispArrow(other.gameObject, trans, 5);
                        }
                    }
                    else if (BuchoScript) {
                        trans = BuchoScript.GetTransHead();
                        DispArrow(other.gameObject, trans, 1);
                    }
                    else if (PoliceScript) {
                        if (PoliceScript.IsLook()) { return; }  //振り向き中はスキップ
                        trans = PoliceScript.GetTransHead();
                        DispArrow(other.gameObject, trans, 4);
                    }
                }
            }
            else if (other.gameObject.CompareTag("Neko")) {
                CatAI CatScript = other.gameObject.GetComponent<CatAI>();
                if (CatScript) {
                    Transform trans = CatScript.GetTransHead();
                    DispArrow(other.gameObject, trans, 0);
                }
            }
        }
    }

    /// <summary>
    /// Removes only the arrow; TalkGirlObj stays set, so IsTalk stays true while OnTalk returns
    /// false until a new arrow appears.
    /// </summary>
    public void DeleteArrow() {
        if (StudentArrowObj) {
            Destroy(StudentArrowObj);
        }
    }
    //彼女から話しかける
    public bool OnTalk() {
        // Needs both the flag and a live arrow; a destroyed target also clears the flag.
        if (!TalkCollisionF) { return false; }
        if (!StudentArrowObj) { return false; }
        if (!TalkGirlObj) {
            TalkCollisionF = false;
            return false;
        }
        // Checks run in the order student, teacher, cat, club leader, NPC, police; the first
        // component found gets State_Talk.
        GirlAI GirlScript = TalkGirlObj.GetComponent<GirlAI>();
        if (GirlScript) {
            GirlScript.State_Talk();
            return true;
        }
        SenseiAI SenseiScript = TalkGirlObj.GetComponent<SenseiAI>();
        if (SenseiScript) {
            SenseiScript.State_Talk();
            return true;
        }
        CatAI CatScript = TalkGirlObj.GetComponent<CatAI>();
        if (CatScript) {
            CatScript.State_Talk();
            return true;
        }
        ClubLeaderAI BuchoScript = TalkGirlObj.GetComponent<ClubLeaderAI>();
        if (BuchoScript) {
            BuchoScript.State_Talk();
            return true;
        }
        NpcAI NpcScript = TalkGirlObj.GetComponent<NpcAI>();
        if (NpcScript) {
            NpcScript.State_Talk();
            return true;
        }
        KeisatsuAI PoliceScript = TalkGirlObj.GetComponent<KeisatsuAI>();
        if (PoliceScript) {
            PoliceScript.State_Talk();
            return true;
        }
        return false;
    }

    public GameObject GetTalkingObj() {
        return TalkGirlObj;
    }
    /// <summary>
    /// True while a target is held, even after DeleteArrow has removed the arrow.
    /// </summary>
    public bool IsTalk() {
        if (!TalkGirlObj) { return false; }
        return true;
    }

    void Update() {
        // Unity's object null check also catches a destroyed target, so a character that
        // disappears clears the flag here.
        if (!TalkGirlObj) {
            TalkCollisionF = false;
            return;
        }
        if (TalkCollisionF) {
            float Dist = Vector3.Distance(TalkGirlObj.transform.position, transform.position);
            // Moving beyond 2.5 units of the target, e.g. to 2.6, clears both the arrow and the
            // target.
            if (Dist > 2.5f) {
                RemoveArrow();
            }

            //消えている生徒を見つけたら消す判定
            GameObject talkObj = GetTalkingObj();
            if (talkObj) {
                GirlAI GirlScript = talkObj.GetComponent<GirlAI>();
                if (GirlScript) {
                    if (GirlScript.IsLook()) {
                        RemoveArrow();
                    }
                    if (GirlScript.IsShock()) {
                        RemoveArrow();
                    }
                }
                SenseiAI SenseiScript = talkObj.GetComponent<SenseiAI>();
                if (SenseiScript) {
                    if (SenseiScript.IsLook()) {
                        RemoveArrow();
                    }
                }
                KeisatsuAI PoliceScript = talkObj.GetComponent<KeisatsuAI>();
                if (PoliceScript) {
                    if (PoliceScript.IsLook()) {
                        RemoveArrow();
                    }
                }
                NpcAI NpcScript = talkObj.GetComponent<NpcAI>();
                if (NpcScript) {
                    if (NpcScript.IsLook()) {
                        RemoveArrow();
                    }
                }
            }



        }
    }

    /// <summary>
    /// Full reset of the arrow, the target and the flag.
    /// </summary>
    void RemoveArrow() {
        if (StudentArrowObj) {
            Destroy(StudentArrowObj);
        }
        TalkGirlObj = null;
        TalkCollisionF = false;
    }
}
