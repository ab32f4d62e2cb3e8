/*
 * Picks the B button hint each frame from the player's state and shows it after a short delay.
 * Update walks a fixed priority list, so the first matching state wins. It passes a string and an
 * action id to SetBButtonTextString, which only records a change of id and restarts the timer. The
 * pending text reaches B_Text once more than 0.15 seconds of frame time has passed. Id 0 hides
 * TextObj instead of showing it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintTextB : MonoBehaviour {

    //--------------------
    // ＢボタンTEXT関連
    //--------------------
	public Text B_Text;
	public GameObject TextObj;			// 使わないときは、非アクティブ化してシルエット節約
	private string B_TextData = "";		// 次に、設定するための動作
	private bool B_TextFlag = false;	// 何かキーが押された
	private int B_TextNo = 0;			// 現在の動作
	private float B_TextCount = 0;		// 切り換えるための時間タイマー

	// Use this for initialization
	void Start () {
        //--------------------
        // ＢボタンTEXT関連
        //--------------------	
		TextObj.SetActive(false);
	}

	//---------------------------------------------------------------
    // Bボタンのアクション関数
    //---------------------------------------------------------------
	public void SetBButtonTextString(string str, int no)
	{
        // 同じ行動でない場合
		if (B_TextNo != no)
		{
            // 行動番号を更新
			B_TextNo = no;
            // 表示文字を次に更新
			B_TextData = str;
            // 次の文字セットフラグ
			B_TextFlag = true;
            // タイマーを0に戻す
			B_TextCount = 0;
		}
	}

	// Update is called once per frame
	void Update () {
        // 女の子の会話
        if (VariableMgr.PlayerScript.talkui.IsActive())
        {
            // なにもしないBボタン
            SetBButtonTextString("", 0);
            // Pushing the timer past 0.15 in this same frame makes the hide during conversation
            // take effect at once instead of after the delay.
            B_TextCount += 0.3f;
        }
        else
        // 車
        if (VariableMgr.PlayerScript.IsCar()) {
            SetBButtonTextString("(B) Get Out", 1);
        }
        else
        // カメラ
        if (VariableMgr.PlayerScript.bCameraFlag) {
            SetBButtonTextString("(B) Exit Camera", 2);
        }
        else
            // 着替え
            if (VariableMgr.PlayerScript.HairChangeF && VariableMgr.PlayerScript.anim.GetBool("bSit"))
        {
            SetBButtonTextString("(B) Color", 3);
        }
        else
            // 掴むボディを掴んでいる
        if (VariableMgr.PlayerScript.pickpont.IsHit() && VariableMgr.PlayerScript.WeponNo == 0 && !VariableMgr.PlayerScript.anim.GetBool("bSit"))
        {
            // Drag needs pickpont.IsHit with WeponNo 0 and not sitting. Because it is checked
            // before Pick Up, it wins when both hits are true.
            SetBButtonTextString("(B) Drag", 4);
        }
        else
            // アイテムがあるとき
            if (VariableMgr.PlayerScript.pickpont.IsItemHit() && VariableMgr.PlayerScript.WeponNo == 0 && (VariableMgr.PlayerScript.animstate.IsName("Base Layer.crouch") || VariableMgr.PlayerScript.animstate.IsName("Base Layer.idle")))
        {
            // Pick Up also needs the crouch or idle animator state, so the item hint is withheld
            // during other animations.
            SetBButtonTextString("(B) Pick Up", 5);
        }
        else
            // 持っているとき
        if (VariableMgr.PlayerScript.WeponNo != 0 || VariableMgr.PlayerScript.pickpont.IsPush())
        {
            SetBButtonTextString("(B) Release", 6);
        }
        else
        {
            SetBButtonTextString("", 0);
        }

        //---------------------------------------------------------------
        // Bボタンのアクション
        //---------------------------------------------------------------
        if (B_TextFlag)
        {
            B_TextCount += Time.deltaTime;
            // Example: leaving the car for the camera sets id 2 and resets the count to 0. If the
            // id changes again before 0.15, the new string replaces the pending one and the wait
            // restarts.
            if (B_TextCount > 0.15f)
            {
                B_Text.text = B_TextData;
                B_TextCount = 0;
                B_TextFlag = false;
                if (B_TextNo == 0)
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
