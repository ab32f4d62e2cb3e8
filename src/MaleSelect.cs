/*
 * Handles the male customization screen. Each Set* plays a sound, stores the choice in SaveData
 * and updates playerModel. A locked item opens one of three video canvases and records its index
 * and Mode in CanvasVideo statics. StartVideo requests a rewarded ad, and Update polls
 * AdmobController.bRewardEnd every frame to apply the unlock. GotoHome saves and loads the next
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MaleSelect : MonoBehaviour
{
	/// <summary>
	/// This field is static, so a value written before this scene loads is still read here by
	/// GotoHome.
	/// </summary>
	public static string PrevSceneName = "title";
	public GameObject[] LockListHair;
	public GameObject[] LockListMegane;
	public GameObject[] LockListUniform;

	public GameObject VideoCanvas;
	public GameObject VideoCanvasMegane;
	public GameObject VideoCanvasCostume;

	public PlayerModel playerModel;
	public GameObject playerObj;	// playerModel格納するオブジェクト

	/// <summary>
	/// When this is true, GotoHome always saves the full appearance and loads "savemain", whatever
	/// PrevSceneName holds.
	/// </summary>
	public static bool bCreateMode = false;

	void Start()
	{
		Common.Ad.LoadReward();
		Common.Ad.ShowBanner();
	}

	void OnDestroy()
	{
		Common.Ad.HideBanner();
	}

	public void SetHair( int No )
	{
		// 効果音
		Common.Global.PlaySe(0);

		SaveData.HairNo_Male = No;
		playerModel.SetHair( No );
		playerModel.SetHairColor(SaveData.HairColorNo_Male);
	}

	public void SetFace( int No )
	{
		// 効果音
		Common.Global.PlaySe(0);

		SaveData.FaceNo_Male = No;
		playerModel.SetFace(No);	
	}

	public void SetCostume( int No )
	{
		// 効果音
		Common.Global.PlaySe(0);

		SaveData.CostumeNo_Male = No;
		playerModel.SetCostume( playerObj, 1, No);
	}

	public void SetMegane( int No )
	{
		// 効果音
		Common.Global.PlaySe(0);

		SaveData.MeganeNo_Male = No;
		playerModel.SetMegane(No);	
	}

	public void SetHat( int No )
	{
		// 効果音
		Common.Global.PlaySe(0);

		SaveData.HatNo_Male = No;
		playerModel.SetHat(No);	
	}

	public void SetBody( int No )
	{
		// 効果音
		Common.Global.PlaySe(0);

		SaveData.BodyNo_Male = No;
		playerModel.SetBody(No);	
	}

	public void SetColor( int No )
	{
		// 効果音
		Common.Global.PlaySe(0);

		SaveData.HairColorNo_Male = No;
		playerModel.SetHairColor(No);	
	}

	public void SelectLockHair( int no )
	{
		// 開いてなかったら開く
		if( (VideoCanvasCostume.activeInHierarchy) ||
			(VideoCanvasMegane.activeInHierarchy) ||
			(VideoCanvas.activeInHierarchy) )
			return;

		// Returning early while any canvas is active keeps one unlock dialog open at a time. This
		// stops Index and Mode from being overwritten while a reward is pending.
		CanvasVideo.Index = no;
		VideoCanvas.SetActive(true);

		// Mode selects the list UnLock updates: 0 for hair, 1 for Megane, 2 for uniform.
		CanvasVideo.Mode = 0;
	
		// 決定音
		Common.Global.PlaySe(1);
	}

	public void SelectLockMegane( int no )
	{
		// 開いてなかったら開く
		if( (VideoCanvasCostume.activeInHierarchy) ||
			(VideoCanvasMegane.activeInHierarchy) ||
			(VideoCanvas.activeInHierarchy) )
			return;

		CanvasVideo.Index = no;
		VideoCanvasMegane.SetActive(true);

		CanvasVideo.Mode = 1;

		// 決定音
		Common.Global.PlaySe(1);
	}

	public void SelectLockUniform( int no )
	{
		// 開いてなかったら開く
		if( (VideoCanvasCostume.activeInHierarchy) ||
			(VideoCanvasMegane.activeInHierarchy) ||
			(VideoCanvas.activeInHierarchy) )
			return;

		CanvasVideo.Index = no;
		VideoCanvasCostume.SetActive(true);

		CanvasVideo.Mode = 2;


		// 決定音
		Common.Global.PlaySe(1);
	}

	public void StartVideo()
	{
		Common.Ad.OnRewarded();
	}

	/// <summary>
	/// Once the reward flag is set, this marks CanvasVideo.Index as unlocked in the list chosen by
	/// Mode, hides its lock object, and saves. It then clears the flag so the unlock runs only
	/// once, and closes the dialogs. Index must be valid for both the SaveData array and the lock
	/// list.
	/// </summary>
	void UnLock()
	{
		if( AdmobController.bRewardEnd )
		{
			switch (CanvasVideo.Mode)
			{
				case 0:
					SaveData.bUnlockMaleHair[CanvasVideo.Index] = true;	
					LockListHair[CanvasVideo.Index].SetActive(false);						
					break;
				case 1:
					SaveData.bUnlockMaleMegane[CanvasVideo.Index] = true;	
					LockListMegane[CanvasVideo.Index].SetActive(false);						
					break;
				case 2:
					SaveData.bUnlockMaleUniform[CanvasVideo.Index] = true;	
					LockListUniform[CanvasVideo.Index].SetActive(false);						
					break;
			}

			// セーブ
			SaveData.OnSave();

			AdmobController.bRewardEnd = false;
			ExitVideoCanvas();
		}
	}

	public void ExitVideoCanvas()
	{
		VideoCanvas.SetActive(false);
		VideoCanvasMegane.SetActive(false);	
		VideoCanvasCostume.SetActive(false);			
	}

	/// <summary>
	/// Copies both the female and male appearance from SaveData into SaveManager.m_data and writes
	/// that store. This is separate from SaveData.OnSave.
	/// </summary>
	void Save()
	{
		SaveManager.m_data.Female_HairColor = SaveData.HairColorNo_Female;
		SaveManager.m_data.Female_AccBodyNo = SaveData.BodyNo_Female;		// 体
		SaveManager.m_data.Female_AccHeadNo = SaveData.HatNo_Female;		// 頭
		SaveManager.m_data.Female_AccFaceNo = SaveData.MeganeNo_Female;		// 顔
		SaveManager.m_data.Female_CostumeNo = SaveData.CostumeNo_Female;
		SaveManager.m_data.Female_FaceNo = SaveData.FaceNo_Female;
		SaveManager.m_data.Female_HairNo = SaveData.HairNo_Female;

		SaveManager.m_data.Male_HairColor = SaveData.HairColorNo_Male;
		SaveManager.m_data.Male_AccBodyNo = SaveData.BodyNo_Male;		// 体
		SaveManager.m_data.Male_AccHeadNo = SaveData.HatNo_Male;		// 頭
		SaveManager.m_data.Male_AccFaceNo = SaveData.MeganeNo_Male;		// 顔
		SaveManager.m_data.Male_CostumeNo = SaveData.CostumeNo_Male;
		SaveManager.m_data.Male_FaceNo = SaveData.FaceNo_Male;
		SaveManager.m_data.Male_HairNo = SaveData.HairNo_Male;

		SaveManager.OnGameSave();
	}

	public void GotoHome()
	{
		// 決定音
		Common.Global.PlaySe(1);

		SaveData.OnSave();
		Common.Ad.HideBanner();

		if( bCreateMode == true )
		{
			Save();
			
			SceneManager.LoadScene("savemain");
		}	
		else
		{
			// Outside create mode, the appearance goes to SaveManager only when returning to
			// "savemain".
			if( PrevSceneName == "savemain" )
			{
			   Save();
			}
			
			SceneManager.LoadScene( PrevSceneName );
		}

	}

	void Update()
	{
		UnLock();
	}
}
