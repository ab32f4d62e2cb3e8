/*
 * Acts as a scene-wide registry and save bridge. Awake builds layer masks, finds the player and
 * the manager objects by tag or name and keeps them in static fields, and loads the student data
 * assets. It then either resets the save (GameMode 0) or restores from it, and finally rewrites
 * student slot 26 from the saved appearance. Other scripts read these statics in their own Start,
 * such as the car registering with PlayerScript, so Awake has to run first. Save gathers player,
 * student and doll poses, the weather clock, appearance settings and weapon into
 * SaveManager.m_data and then calls SaveManager.OnGameSave.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VariableMgr : MonoBehaviour
{

	public static GameObject PlayerObj;
	public static TPSPlayer PlayerScript;

	public static MakerMgr makerMgr;
	public static PositionMgr posmgr;
	public static EffectMgr effectMgr;
	public static SoundMgr soundMgr;
	public static ObjectMgr objectMgr;
	public static BgmManager bgmMgr;
	public static EditCanvas editcanvas;

	public static GameMgr gameMgr;
	public static PoliceMgr policeMgr;
	public static StudentMgr studentMgr;
	public static NoticeUI noticeUI; // メッセージ表示

	public static GameObject uniStormObj;
	public static UniStormMobileWeatherSystem_C uniStormScript;

	public static int LayerMaskEnemy;
	public static int LayerMaskPlayer;
	public static int LayerMaskShitai;
	public static int LayerMaskMap;

	/// <summary>
	/// Holds 128 slots, but Awake fills only indexes 0 to 106, so the rest stay null;
	/// StudentCreateFlag uses the same indexes.
	/// </summary>
	public static Student.StudentData[] StudentDataList = new Student.StudentData[128]; //全生徒データ
	public static bool[] StudentCreateFlag = new bool[128]; //生徒を作ったかどうか
	public static int PlayTime;

	/// <summary>
	/// Seconds of play not yet counted into PlayTime; Update adds frame time and Save moves whole
	/// minutes out of it.
	/// </summary>
	static float timecount = 0f;

	void Awake()
	{
		timecount = 0f;

		// レイヤーマスク取得
		string[] names = new string[4];
		names[0] = LayerMask.LayerToName(15);
		names[1] = LayerMask.LayerToName(19);
		names[2] = LayerMask.LayerToName(17);
		names[3] = LayerMask.LayerToName(13);
		// GetMask sets one bit per named layer, so this mask covers the four layers read above.
		LayerMaskEnemy = LayerMask.GetMask(names);

		names[0] = LayerMask.LayerToName(26);
		LayerMaskPlayer = LayerMask.GetMask(names);

		names[0] = LayerMask.LayerToName(27);
		LayerMaskShitai = LayerMask.GetMask(names);

		// Mapのマスク
		string[] mapmask = new string[2];
		mapmask[0] = LayerMask.LayerToName(17);
		mapmask[1] = LayerMask.LayerToName(13);
		LayerMaskMap = LayerMask.GetMask(mapmask);

		// InstantiateData
		PlayerObj = GameObject.FindGameObjectWithTag("Player");
		PlayerScript = PlayerObj.GetComponent<TPSPlayer>();

		// Each of these named objects has to be present in the scene, because the result is
		// dereferenced straight away; BgmManager alone is checked and may be absent.
		uniStormObj	  = GameObject.Find("UniStormSystemEditor");
		uniStormScript= uniStormObj.GetComponent<UniStormMobileWeatherSystem_C>();

		makerMgr = GameObject.Find("MakerMgr").GetComponent<MakerMgr>();
		posmgr	 = GameObject.Find("PositionMgr").GetComponent<PositionMgr>();
		effectMgr= GameObject.Find("EffectMgr").GetComponent<EffectMgr>();
		soundMgr = GameObject.Find("SoundMgr").GetComponent<SoundMgr>();
		objectMgr= GameObject.Find("ObjectMgr").GetComponent<ObjectMgr>();
		gameMgr  = GameObject.Find("GameMgr").GetComponent<GameMgr>();
		policeMgr= GameObject.Find("PoliceMgr").GetComponent<PoliceMgr>();
		studentMgr = GameObject.Find("StudentMgr").GetComponent<StudentMgr>();
		noticeUI = GameObject.Find("Canvas_UI").GetComponent<NoticeUI> ();

		GameObject bgmobj = GameObject.Find("BgmManager");
		if( bgmobj )
		{
			bgmMgr = bgmobj.GetComponent<BgmManager> ();
			bgmMgr.Stop();
		}

		editcanvas = GameObject.Find("CanvasScript").GetComponent<EditCanvas>();

		//生徒データ取得
		for (int i = 0; i < 107; i++)
		{
			// Assets are loaded by "DATA/StudentData " plus the index, so slot 5 loads
			// "DATA/StudentData 5".
			StudentDataList[i] = (Student.StudentData)Resources.Load("DATA/StudentData " + i);
			StudentCreateFlag[i] = false;
		}

		// GameMode 0 starts from a fresh SaveManager state and places the player at its stored
		// pose; any other mode goes through Load.
		if (SaveData.GameMode == 0) {
			SaveManager.Init ();
			PlayerScript.transform.position = SaveManager.m_data.Position;
			PlayerScript.transform.rotation = SaveManager.m_data.Rotation;
		} else {
			Load();
		}

		//先輩データ設定
		SetSenpaiStudent();
		
	}

	static void SetSenpaiStudent()
	{
		//配置してる先輩の情報をもとにデータ更新
		int senpainum = 26;

		// In GameMode 0 the flag comes from the chosen gender: GenderNo 0 sets bFemale true, and
		// any other value sets it false.
		if (SaveData.GameMode == 0)
		{
			if( SaveData.GenderNo == 0 )
				SaveManager.m_data.bFemale = true;
			else
				SaveManager.m_data.bFemale = false;
		}

		// When bFemale is false, slot 26 takes the Female_ appearance and GenderNo 0; otherwise it
		// takes the Male_ appearance and GenderNo 1.
		if (SaveManager.m_data.bFemale == false)
		{
			StudentDataList[senpainum].Name = SaveManager.m_data.FemaleName;
			StudentDataList[senpainum].HairNo = SaveManager.m_data.Female_HairNo;
			StudentDataList[senpainum].FaceNo = SaveManager.m_data.Female_FaceNo;
			StudentDataList[senpainum].HairColor = SaveManager.m_data.Female_HairColor;
			StudentDataList[senpainum].GenderNo = 0;
			StudentDataList[senpainum].meganeno = SaveManager.m_data.Female_AccFaceNo;
			StudentDataList[senpainum].hatno = SaveManager.m_data.Female_AccHeadNo;
			StudentDataList[senpainum].bodyno = SaveManager.m_data.Female_AccBodyNo;
		}
		else
		{
			StudentDataList[senpainum].Name = SaveManager.m_data.MaleName;
			StudentDataList[senpainum].HairNo = SaveManager.m_data.Male_HairNo;
			StudentDataList[senpainum].FaceNo = SaveManager.m_data.Male_FaceNo;
			StudentDataList[senpainum].HairColor = SaveManager.m_data.Male_HairColor;
			StudentDataList[senpainum].GenderNo = 1;
			StudentDataList[senpainum].meganeno = SaveManager.m_data.Male_AccFaceNo;
			StudentDataList[senpainum].hatno = SaveManager.m_data.Male_AccHeadNo;
			StudentDataList[senpainum].bodyno = SaveManager.m_data.Male_AccBodyNo;
		}
	}

	void Update (){
		timecount += Time.deltaTime;
	}

	//ロード
	public static void Load(){
		// With no save data, only a fresh state is created, and the player's pose, play time and
		// weapon are left untouched.
		if (SaveManager.m_data == null) {
			SaveManager.Init ();
			return;
		}

		//プレイヤー
		PlayTime = SaveManager.m_data.PlayTime;
		PlayerScript.transform.position = SaveManager.m_data.Position;
		PlayerScript.transform.rotation = SaveManager.m_data.Rotation;

		//武器
		SaveData.WeponNo = SaveManager.m_data.WeaponNo;
	}

	//セーブ
	public static void Save(){
		if (SaveData.GameMode == 0)
			return;

        if (SaveManager.m_data == null)
            return;

		int index = 0;

		SaveManager.m_data.Position = PlayerObj.transform.position;
		SaveManager.m_data.Rotation = PlayerObj.transform.rotation;

		//＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊；
		//生徒データ
		//＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊；
		PlayTime = SaveManager.m_data.PlayTime;
		// Only whole minutes move into PlayTime; the cast applies to timecount before dividing, so
		// 150.5 seconds adds 2 and leaves 30.5 after the modulo.
		if (timecount > 60f)
			PlayTime += (int)timecount / 60;
		timecount %= 60f;

		GameObject[] obj;

		//敵
		obj = GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0; i < obj.Length; i++)
		{
			GirlAI enemy = obj[i].transform.GetComponent<GirlAI>();
			if (enemy)
			{
				// The index each character or doll reports selects its slot in StudentPos and
				// StudentRot; only GirlAI entries also store a weapon.
				index = enemy.GetIndex();
				SaveManager.m_data.StudentPos[index] = enemy.transform.position;
				SaveManager.m_data.StudentRot[index] = enemy.transform.rotation;
				SaveManager.m_data.StudentWeapon[index] = enemy.GetWeaponNo();
			}
		}
		//先輩
		obj = GameObject.FindGameObjectsWithTag("Sensei");
		for (int i = 0; i < obj.Length; i++)
		{
			SenseiAI sensei = obj[i].transform.GetComponent<SenseiAI>();
			if (sensei)
			{
				index = sensei.GetIndex();
				SaveManager.m_data.StudentPos[index] = sensei.transform.position;
				SaveManager.m_data.StudentRot[index] = sensei.transform.rotation;
			}
		}
		obj = GameObject.FindGameObjectsWithTag("doll");
		for( int i=0; i < obj.Length; i++ )
		{
			DollObj doll = obj[i].transform.GetComponent<DollObj>();
			if( doll )
			{
				index = doll.GetNo();
				SaveManager.m_data.StudentPos[index] = doll.transform.position;
				SaveManager.m_data.StudentRot[index] = doll.transform.rotation;
			}
		}

		//**********************************************
		//天候システム
		//**********************************************
		SaveManager.m_data.DayHour = uniStormScript.hourCounter;
		// UniStorm_Clock_Disp.Start turns this hour and minute back into a weather start time in
		// GameMode 1.
		SaveManager.m_data.DayMinute = uniStormScript.minuteCounter;
		SaveManager.m_data.PlayTime = PlayTime;

		// 女
		SaveManager.m_data.Female_HairColor = SaveData.HairColorNo_Female;
		// Appearance is copied from the current SaveData settings for both genders, which
		// SetSenpaiStudent reads when Awake runs.
		SaveManager.m_data.Female_AccBodyNo = SaveData.BodyNo_Female;
		SaveManager.m_data.Female_AccHeadNo = SaveData.HatNo_Female;
		SaveManager.m_data.Female_AccFaceNo = SaveData.MeganeNo_Female;
		SaveManager.m_data.Female_CostumeNo = SaveData.CostumeNo_Female;
		SaveManager.m_data.Female_FaceNo = SaveData.FaceNo_Female;
		SaveManager.m_data.Female_HairNo = SaveData.HairNo_Female;

		// 男
		SaveManager.m_data.Male_HairColor = SaveData.HairColorNo_Male;
		SaveManager.m_data.Male_AccBodyNo = SaveData.BodyNo_Male;
		SaveManager.m_data.Male_AccHeadNo = SaveData.HatNo_Male;
		SaveManager.m_data.Male_AccFaceNo = SaveData.MeganeNo_Male;
		SaveManager.m_data.Male_CostumeNo = SaveData.CostumeNo_Male;
		SaveManager.m_data.Male_FaceNo = SaveData.FaceNo_Male;
		SaveManager.m_data.Male_HairNo = SaveData.HairNo_Male;

		//**********************************************
		// 武器
		//**********************************************
		SaveManager.m_data.WeaponNo = SaveData.WeponNo;

		// Runs after every field above is filled, so the data handed off is complete.
		SaveManager.OnGameSave();
	}

}
