/*
 * Picks the X button hint each frame from the player's state and the held WeponNo, and shows it
 * after a short delay. Update tests the states in a fixed order and passes the first match's
 * string and action id to SetXButtonTextString. That method stores them only when the id differs
 * from the current one, and restarts the timer. Once the timer passes 0.15 seconds, the stored
 * string is written to X_Text. TextObj is then hidden for id 0 and shown for any other id.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintTextXButton : MonoBehaviour {

    //--------------------
    // ＸボタンTEXT関連
    //--------------------
	public Text X_Text;
	public GameObject TextObj;			// 使わないときは、非アクティブ化してシルエット節約
	private string X_TextData = "";		// 次に、設定するための動作
	private bool X_TextFlag = false;	// 何かキーが押された
	private int X_TextNo = 0;			// 現在の動作
	private float X_TextCount = 0;		// 切り換えるための時間タイマー

	// Use this for initialization
	void Start () {
        //--------------------
        // ＸボタンTEXT関連
        //--------------------
		TextObj.SetActive(false);
	}

	//---------------------------------------------------------------
    // Xボタンのアクション関数
    //---------------------------------------------------------------
	public void SetXButtonTextString(string str, int no)
	{
        // 同じ行動でない場合
		if (X_TextNo != no)
		{
            // 行動番号を更新
			X_TextNo = no;
            // 表示文字を次に更新
			X_TextData = str;
            // 次の文字セットフラグ
			X_TextFlag = true;
            // タイマーを0に戻す
			X_TextCount = 0;
		}
	}

	// Update is called once per frame
	void Update () {
        // 女の子の会話
        if (VariableMgr.PlayerScript.talkui.IsActive())
        {
            // なにもしないXボタン
            SetXButtonTextString("", 0);
            // Pushing the timer past 0.15 in this frame applies the hide during conversation at
            // once instead of after the delay.
            X_TextCount += 0.3f;
        }
        else
        // 車
        if (VariableMgr.PlayerScript.IsCar()) {
            SetXButtonTextString("(X) Back", 1);
        }
        else
            // カメラ
        if (VariableMgr.PlayerScript.bCameraFlag) {
            SetXButtonTextString("(X) Screen Shot", 2);
        }
        else
        // 着替え
        if (VariableMgr.PlayerScript.HairChangeF && VariableMgr.PlayerScript.anim.GetBool("bSit"))
        {
            SetXButtonTextString("(X) Face", 3);
        }
        else
            // 死体を投げている
            if (VariableMgr.PlayerScript.pickpont.IsPush())
            {
                // IsPush is checked before every weapon test, so Throw wins over any weapon hint
                // while pushing.
                SetXButtonTextString("(X) Throw", 4);
            }
            else
            // スコップ
            if (VariableMgr.PlayerScript.WeponNo == (int)PlayerWeapon.EWeaponType.eShovel) {
                SetXButtonTextString("(X) Dig", 5);
            }
            else
            // マジック
                if (VariableMgr.PlayerScript.WeponNo == 7)
                {
                    // Magic and Shoot compare WeponNo with raw values (7, and 8 to 10) rather than
                    // enum members.
                    SetXButtonTextString("(X) Magic", 6);
                }
            else
            // ダッシュ
            if (VariableMgr.PlayerScript.WeponNo == (int)PlayerWeapon.EWeaponType.eBike) {
                SetXButtonTextString("(X) Dash", 7);
            }
            else
            // ファイア
            if (VariableMgr.PlayerScript.WeponNo == (int)PlayerWeapon.EWeaponType.eGun) {
                SetXButtonTextString("(X) Fire", 8);
            }
            else
            // 拳銃、ライフル、ガドリンガン
            if (VariableMgr.PlayerScript.WeponNo == 8 || VariableMgr.PlayerScript.WeponNo == 9 || VariableMgr.PlayerScript.WeponNo == 10)
            {
                SetXButtonTextString("(X) Shoot", 9);
            }
            else
            // ドリンク
            if (VariableMgr.PlayerScript.WeponNo == (int)PlayerWeapon.EWeaponType.eDrink) {
                SetXButtonTextString("(X) Drink", 10);
            }
            else
            // プレゼント
            if (VariableMgr.PlayerScript.WeponNo == (int)PlayerWeapon.EWeaponType.eGift && VariableMgr.PlayerScript.playerTalk.IsStudent())
            {
                // Gift shows only when playerTalk.IsStudent() is true. Otherwise a held gift falls
                // through and, being excluded from Attack below, gets an empty hint.
                SetXButtonTextString("(X) Gift", 11);
            }
            else
            // なにものか持って(素手、スコップ、ガムテープ、ガドリング、マジック、ドリンク、プレゼント以外)
            if (VariableMgr.PlayerScript.WeponNo != 0 &&
                VariableMgr.PlayerScript.WeponNo != (int)PlayerWeapon.EWeaponType.eRadio && VariableMgr.PlayerScript.WeponNo != (int)PlayerWeapon.EWeaponType.eSkate && 
                VariableMgr.PlayerScript.WeponNo != (int)PlayerWeapon.EWeaponType.eGift)
            {
                // Attack covers any remaining nonzero WeponNo except eRadio, eSkate and eGift.
                // Shovel, bike, gun, drink and the raw values above are already taken by earlier
                // branches.
                SetXButtonTextString("(X) Attack", 12);
            }
            else
            {
                SetXButtonTextString("", 0);
            }

        //---------------------------------------------------------------
        // Xボタンのアクション
        //---------------------------------------------------------------
        if (X_TextFlag)
        {
            X_TextCount += Time.deltaTime;
            // Example: picking up a shovel sets id 5 with the count at 0. After about 0.15 seconds
            // of frames, "(X) Dig" is written and TextObj is shown.
            if (X_TextCount > 0.15f)
            {
                X_Text.text = X_TextData;
                X_TextCount = 0;
                X_TextFlag = false;
                // Id 0 is the empty-hint case, so the object is hidden rather than showing a blank
                // label.
                if (X_TextNo == 0)
                {
                    TextObj.SetActive(false);
                }
                else
                {
                    TextObj.SetActive(true);
                }
            }
        }
	}
}
