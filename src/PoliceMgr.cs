/*
 * Spawns police officers for discovered bodies and runs the alert timer. OnPolice ignores a
 * student number that is already flagged. Otherwise it advances a rotating index, spawns the next
 * officer prefab at PositionObj, passes it the body position and student number, flags that number
 * and starts a 120-second alert that switches the music. Update counts the alert down and ends it
 * early when PoliceCount is 0. When the alert ends and a BGM manager exists, the game time changes
 * and student flags are reset.
 */
using UnityEngine;

public class PoliceMgr : MonoBehaviour {
    public float DiscoveryTime;
    public GameObject PositionObj;                  //出現座標
    public GameObject[] PoliceObjList;                 //出現警官

    public static int PoliceCount = 0;           //警官の現在の出現数
    /// <summary>
    /// Shared by all instances and cleared in Start; student numbers must be below 128.
    /// </summary>
    public static bool[] bFlag = new bool[128];    //アニメーションに出てきたかを確認

    private int index;

    // Use this for initialization
    void Start () {
        DiscoveryTime = 0;  //警戒時間
        PoliceCount = 0;    //警官の現在の出現数
        for (int i = 0; i < 128; i++) {
            bFlag[i] = false;
        }
    }
    public void SetAppearFlag(int no,bool flag) {
        bFlag[no] = flag;
    }

    public bool IsAppear(int no) {
        return bFlag[no];
    }

    public bool OnPolice(Vector3 shitaiPos, int GirlNo) {
        if (bFlag[GirlNo]) { return false; }
        // The index advances before use, so with three prefabs the order is 1, 2, 0, 1.
        index++;
        index %= PoliceObjList.Length;
        GameObject obj = Instantiate(PoliceObjList[index], PositionObj.transform.position, PositionObj.transform.rotation);
        KeisatsuAI PoliceScript = obj.GetComponent<KeisatsuAI>();
        PoliceScript.SetShitaiPos(shitaiPos, GirlNo);
        SetAppearFlag(GirlNo, true);
        OnDiscoveryPolice();
        return true;
    }
    public void OnDiscoveryPolice() {
        DiscoveryTime = 120.0f;
        if (VariableMgr.bgmMgr) {
            VariableMgr.bgmMgr.Play("MM_NOSFX_full");       //警戒中は、完全に不気味なBGMにする
        }
    }

    public bool IsDiscovery() {
        if (DiscoveryTime > 0.0f) {
            return true;
        }
        return false;
    }

    // Update is called once per frame
    void Update () {
		if(DiscoveryTime > 0.0f) {
            DiscoveryTime -= Time.deltaTime;
            if (PoliceCount == 0) {
                DiscoveryTime = 0;
            }
            if(DiscoveryTime <=0.0f) {
                if (VariableMgr.bgmMgr) {
                    VariableMgr.gameMgr.ChangeTime();
                    Common.Global.ResetStudentFlag();
                }
            }
        }
	}
}
