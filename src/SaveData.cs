/*
 * Keeps unlocks, mission results, appearance numbers and settings in static fields, so they last
 * across scene loads. Start clears the unlock and mission arrays and checks the saved flag key. It
 * then loads them if the key is set, or writes a fresh all-false save otherwise, before moving to
 * the title scene. Only the flag, the six unlock arrays, the mission-clear flags and the clear
 * times pass through Save and Load. The model numbers, settings and game mode are not read or
 * written here, so they return to their initial values when the program restarts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class SaveData : MonoBehaviour
{
    /***** 固有なステータス *****/
    public static bool bSaveData = false;                       // セーブデータフラグ
    /// <summary>
    /// Each unlock, mission and time array has 64 slots, and every clear, init and load loop walks
    /// exactly indices 0 to 63.
    /// </summary>
    public static bool[] bUnlockFemaleHair = new bool[64];      // 女性の髪型使用可能フラグ
    public static bool[] bUnlockFemaleMegane = new bool[64];    // 女性の眼鏡使用可能フラグ
    public static bool[] bUnlockFemaleUniform = new bool[64];   // 女性の制服使用可能フラグ
    public static bool[] bUnlockMaleHair = new bool[64];        // 男性の髪型使用可能フラグ
    public static bool[] bUnlockMaleMegane = new bool[64];      // 男性の眼鏡使用可能フラグ
    public static bool[] bUnlockMaleUniform = new bool[64];     // 男性の制服使用可能フラグ
    public static bool[] bClearMission = new bool[64];          // ミッションクリアフラグ
    public static float[] fMissionClearTime = new float[64];    // ミッションクリアタイム

    public static int WeponNo = 0;              // 武器にナンバー
    /***************************/

    /***** 各モデルのNo *****/
    public static int CostumeNo_Female = 2;     // 衣装ナンバー（女性）
    public static int HairNo_Female = 0;        // 髪型ナンバー（女性）
    public static int HairColorNo_Female = 0;   // 髪色のナンバー（女性）
    public static int FaceNo_Female = 0;        // 顔のナンバー（女性）
    public static int MeganeNo_Female = 0;      // メガネナンバー（女性）
    public static int HatNo_Female = 8;         // 帽子ナンバー（女性）
    public static int BodyNo_Female = 21;       // 体型ナンバー（女性）

    public static int MeganeNo_Male = 0;        // メガネナンバー（男性）
    public static int HatNo_Male = 8;           // 帽子ナンバー（男性）
    public static int BodyNo_Male = 21;         // 体型ナンバー（男性）
    public static int CostumeNo_Male = 2;       // 衣装ナンバー（男性）
    public static int FaceNo_Male = 0;          // 顔のナンバー（男性）
    public static int HairNo_Male = 0;          // 髪型ナンバー（男性）
    public static int HairColorNo_Male = 0;     // 髪色のナンバー（男性）
    /************************/

    /***** セッティング情報のNo *****/
    public static int GraphicsNo = 1;           // 画質ナンバー
    public static int LanguageNo = 1;           // 言語ナンバー
    public static int GenderNo = 0;             // 性別　0：♀　１：♂
    public static bool bBgmOffFlag = false;     // BGMのフラグ
    public static bool bSeOffFlag = false;      // SEのフラグ
    /********************************/

    /***** 各生徒の制服No *****/
    // 外見を変更する生徒のNoに反映する(モブを除く)
    public static int StudentCostumeNo_Male = 2;       // 衣装ナンバー（男性）
    public static int StudentCostumeNo_Female = 2;      // 衣装ナンバー（女性）

    // ゲームモード
    public static int GameMode = 0;     // ノーマル      


    // Start is called before the first frame update
    void Start()
    {
        // 値の初期化
        for(int i=0;i<64;i++)
        {
            // Clearing here also wipes values left in the static arrays if this scene's Start runs
            // again in the same session.
            bUnlockFemaleHair[i] = false;
            bUnlockFemaleMegane[i] = false;
            bUnlockFemaleUniform[i] = false;
            bUnlockMaleHair[i] = false;
            bUnlockMaleMegane[i] = false;
            bUnlockMaleUniform[i] = false;
            bClearMission[i] = false;
            fMissionClearTime[i] = 0;
        }
        // セーブデータの有無を確認

        if(CheckSaveData())
        {// セーブされているならロード
            // OnLoad may still fall back to InitSaveData if the first unlock array is absent.
            OnLoad();
        }
        else
        {// セーブされていない場合
            InitSaveData(); // 新規作成
        }
        // タイトル画面に遷移する
        SceneManager.LoadScene("title");
    }

    // セーブデータの有無を確認するメソッド
    public bool CheckSaveData()
    {
        bool bData = false;

        // Only the flag key is tested here; the arrays themselves are read later in OnLoad.
        bData = Load.LoadBool("HighSchool2018_SaveData");           // データの確認

        if (bData == false) return false;                           // データがない場合は false

        return true;                                                // データがあれば true
    }

    public static void OnLoad()
    {
        bool[] array = new bool[64];
        float[] array2 = new float[64];
        // 使用可能なアイテムを読み込む
        array = Load.LoadBoolArray("FemaleHair");// 使用可能な女性の髪型フラグ読み込み
        // Only the first array is null-checked. Once it exists, every other key must also be
        // stored with at least 64 entries, because each loop indexes all 64.
        if (array != null)
        {
            for(int i=0;i<64;i++)
            {
                bUnlockFemaleHair[i] = array[i];
            }
            // The local array is reused for each key and copied element by element, so the static
            // arrays stay the same objects for any code already holding them.
            array = Load.LoadBoolArray("FemaleMegane");// 使用可能な女性の眼鏡フラグ読み込み
            for (int i = 0; i < 64; i++)
            {
                bUnlockFemaleMegane[i] = array[i];
            }
            array = Load.LoadBoolArray("FemaleUniform");// 使用可能な女性の制服フラグ読み込み
            for (int i = 0; i < 64; i++)
            {
                bUnlockFemaleUniform[i] = array[i];
            }
            array = Load.LoadBoolArray("MaleHair");// 使用可能な男性の髪型フラグ読み込み
            for (int i = 0; i < 64; i++)
            {
                bUnlockMaleHair[i] = array[i];
            }
            array = Load.LoadBoolArray("MaleMegane");// 使用可能な男性の眼鏡フラグ読み込み
            for (int i = 0; i < 64; i++)
            {
                bUnlockMaleMegane[i] = array[i];
            }
            array = Load.LoadBoolArray("MaleUniform");// 使用可能な男性の制服フラグの読み込み
            for (int i = 0; i < 64; i++)
            {
                bUnlockMaleUniform[i] = array[i];
            }
            array = Load.LoadBoolArray("bClearMission");// クリアミッションの読み込み
            for (int i = 0; i < 64; i++)
            {
                bClearMission[i] = array[i];
            }
            array2 = Load.LoadFloatArray("fMissionClearTime");// クリアタイムの読み込み
            for (int i = 0; i < 64; i++)
            {
                fMissionClearTime[i] = array2[i];
            }
        }
        else
        {
            // A missing female hair array resets and rewrites everything, even though the flag key
            // reported existing data.
            InitSaveData(); // 新規作成
        }
    }

    public static void OnSave()
    {
        // Setting the flag makes later CheckSaveData calls find data and take the load path.
        bSaveData = true;
        Save.SaveBool("HighSchool2018_SaveData", bSaveData);                    // データの保存（真偽値）

        // 解放情報の保存
        Save.SaveBoolArray("FemaleHair", bUnlockFemaleHair);                    // 使用可能な女性の髪型フラグ
        Save.SaveBoolArray("FemaleMegane", bUnlockFemaleMegane);                // 使用可能な女性の眼鏡フラグ
        Save.SaveBoolArray("FemaleUniform", bUnlockFemaleUniform);              // 使用可能な女性の制性フラグ
        Save.SaveBoolArray("MaleHair", bUnlockMaleHair);                        // 使用可能な男性の髪型フラグ
        Save.SaveBoolArray("MaleMegane", bUnlockMaleMegane);                    // 使用可能な男性の眼鏡フラグ
        Save.SaveBoolArray("MaleUniform", bUnlockMaleUniform);                  // 使用可能な男性の制服フラグ
        Save.SaveBoolArray("bClearMission", bClearMission);                     // クリアミッション
        // Clear times are stored as a float array under their own key, alongside the boolean
        // arrays.
        Save.SaveFloatArray("fMissionClearTime", fMissionClearTime);            // クリアタイム
    }

    // 初期化用のメソッド
    public static void InitSaveData()
    {
        // 値の初期化
        for (int i = 0; i < 64; i++)
        {
            // Same reset as in Start, so calling this alone is enough to produce a blank state.
            bUnlockFemaleHair[i] = false;
            bUnlockFemaleMegane[i] = false;
            bUnlockFemaleUniform[i] = false;
            bUnlockMaleHair[i] = false;
            bUnlockMaleMegane[i] = false;
            bUnlockMaleUniform[i] = false;
            bClearMission[i] = false;
            fMissionClearTime[i] = 0;
        }
        // Saving at once makes the all-false state the stored data, so the next launch loads it
        // instead of creating it again.
        OnSave();
    }

}
