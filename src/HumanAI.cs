/*
 * Holds one character's sight state: its distance to the player, whether it sees the player, and
 * the last corpse it saw. IsLockPlayer reads PlayerDistance, which only Cal updates, so Cal sets
 * the range used by the next sight check. IsLockShitai both advances a head-swing timer and casts
 * its ray. The static DeadCount is shared by all instances, is changed only by the three static
 * helpers, and gates every corpse check.
 */
using UnityEngine;

public class HumanAI
{
    // 目が死体を見たか
    public int ShitaiNo;
    public Vector3 ShitaiPos;		// 死体のある場所
    public float LookCount=0;		// 0.6秒切り換え
    public bool bLookFlag = false;
    public float PlayerDistance = 0;
    public GameObject ShitaiObj;
    static int DeadCount = 0;		// 死体の数

    // Use this for initialization
    //******************
    // 量産メンバー
    //******************
    public HumanAI()
    {
        PlayerDistance = 0;
        // 何も見ていない（死体番号に該当しない数ならなんでもいい）
        ShitaiNo = 0;
        // 左右見るタイマー
        LookCount = 0;
        // 左右見るタイマー
        bLookFlag = false;
    }
    //***********************************************
    // 死体の数を0に戻す
    //***********************************************
    public static void ResetDeadCount()
    {
        DeadCount = 0;
    }
    //***********************************************
    // 死体の数を増やす
    //***********************************************
    public static void AddDeadCount()
    {
        DeadCount++;
    }
    //***********************************************
    // 死体の数を減らす
    //***********************************************
    public static void SubDeadCount()
    {
        DeadCount--;
        if (DeadCount < 0)
        {
            // Clamping keeps an extra removal from leaving a negative count. A negative count
            // would not equal zero, so IsLockShitai would keep casting with no corpses.
            DeadCount = 0;
        }
    }
    //*********************************
    // 変数計算
    //*********************************
    public void Cal( Transform trans )
    {
        if (VariableMgr.PlayerObj)
        {
            PlayerDistance = Vector3.Distance(VariableMgr.PlayerObj.transform.position, trans.position);
        }
    }

    //*********************************
    // プレイヤーをみたか
    //*********************************
    public bool IsLockPlayer(Transform headtrans, float EyeDistance)
    {
        if (!VariableMgr.PlayerObj)
        {
            return false;
        }

        // プレイヤー用レイヤー
        int head_layerMask = VariableMgr.LayerMaskPlayer;

        // 顔の方向（プレイヤー）にライン
        RaycastHit hit;
        Vector3 HeadPos = headtrans.position;
        // The ray is only cast when the last Cal measured the player closer than EyeDistance.
        // Before any Cal, PlayerDistance is 0 and this check passes.
        if (PlayerDistance < EyeDistance)
        {
            // 距離
            Vector3 HeadDir = VariableMgr.PlayerScript.GetHeadPosition() - headtrans.position;

            // headtransからHeadPosまででrayを投げ、hitに当たったオブジェクトの情報を入れる
            if (Physics.Raycast(HeadPos, HeadDir, out hit, EyeDistance, head_layerMask))
            {
                HeadDir.Normalize();
                // 目が向いている方向と頭から見たプレイヤーの角度
                float dot = Vector3.Dot(HeadDir, headtrans.forward);
                float acos = Mathf.Acos(dot);
                // Example: a dot product of 0.8 gives about 36.9 degrees and passes the 45 degree
                // test; 0.6 gives about 53.1 degrees and fails.
                float angle = acos * Mathf.Rad2Deg;

                // 角度が45度未満でプレイヤーが当たっているならば見れる
                if (angle < 45.0f && hit.collider.gameObject.CompareTag("LookPlayer"))
                {
                    Debug.DrawLine(headtrans.position, hit.point, Color.red, 0.1f);
                    return true;
                }
            }
        }

        return false;
    }
    //*********************************
    // 死体情報を登録
    //*********************************
    public void SetShitaiInfo(GameObject obj)
    {
        ShitaiObj = obj;
        ShitaiPos = obj.transform.position;

        Shitai shitai = obj.GetComponent<Shitai>();
        if (shitai)
        {
            ShitaiNo = shitai.GetNo();
        }
        else
        {
            // 127 is stored when the object has no Shitai component.
            ShitaiNo = 127;
        }
    }

    //*********************************
    // 死体を見たか
    //*********************************
    public bool IsLockShitai(Transform HeadT, float EyeDistance)
    {
        if (DeadCount == 0)
        {
            // Returning here also freezes the head-swing timer while no corpses are counted.
            return false;
        }

        // 死体用レイヤー
        int head_layerMask = VariableMgr.LayerMaskShitai;

        // 顔の方向（死体）にライン
        RaycastHit hit;
        Vector3 HeadPos = HeadT.position;
        // 0.6秒切り換え
        LookCount += Time.deltaTime;
        if (LookCount > 0.6f)
        {
            LookCount = 0;
            // 左右に首をふる
            if (bLookFlag == false)
            {
                bLookFlag = true;
            }
            else
            {
                bLookFlag = false;
            }
        }

        // 首は左右後ろに振る
        Vector3 HeadDir;
        if (bLookFlag == false)
        {
            // LookCount runs from 0 to 0.6 and is the Lerp factor. The ray sweeps from forward,
            // tilted down by 0.2 of up, to 60% of the way toward the right, then resets and sweeps
            // toward the left.
            HeadDir = Vector3.Lerp(HeadT.forward-HeadT.up*0.2f, HeadT.right, LookCount);
        }
        else
        {
            HeadDir = Vector3.Lerp(HeadT.forward - HeadT.up * 0.2f, -HeadT.right, LookCount);
        }
        Debug.DrawLine(HeadT.position, HeadT.position + HeadDir*EyeDistance, Color.green, 0.1f);

        // headtransからHeadPosまででrayを投げ、hitに当たったオブジェクトの情報を入れる
        if (Physics.Raycast(HeadPos, HeadDir, out hit, EyeDistance, head_layerMask))
        {
            // 死体が当たったらば見れる
            if (hit.collider.gameObject.CompareTag("LookShitai"))
            {
                Debug.DrawLine(HeadT.position, hit.point, Color.red, 0.1f);

                // 死体位置
                ShitaiPos = hit.point;

                Shitai shitai = hit.collider.gameObject.GetComponent<Shitai>();
                if (shitai)
                {
                    ShitaiObj = hit.collider.gameObject;
                    ShitaiNo = shitai.GetNo();
                }
                // Returns true for any LookShitai hit. ShitaiPos is always the hit point, but
                // ShitaiObj and ShitaiNo change only when the hit object has a Shitai component.
                return true;
            }
        }

        return false;
    }

}
