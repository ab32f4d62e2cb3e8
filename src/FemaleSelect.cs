/*
 * Drives the female model's customization screen. Each Set method plays a sound, stores the chosen
 * number in the static SaveData and applies it to playerModel. Tapping a locked item opens one of
 * three video canvases and records that item in CanvasVideo. UnLock, polled from Update, then
 * unlocks the item once AdmobController.bRewardEnd turns true. GotoHome saves and loads createboy
 * in create mode, or the previous scene otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FemaleSelect : MonoBehaviour {

	public GameObject[] LockListHair;
	public GameObject[] LockListMegane;
	public GameObject[] LockListUniform;
	public GameObject VideoCanvas;
	public GameObject VideoCanvasMegane;
	public GameObject VideoCanvasCostume;

	public PlayerModel playerModel;
	public GameObject playerObj;

	// Use this for initialization
	void Start () {
		// In create mode both the female and the male appearance restart from defaults: body 21,
		// hat 8, and every other number 0.
		if (MaleSelect.bCreateMode) {
			SaveData.HairColorNo_Female = 0;
			SaveData.BodyNo_Female = 21;
			SaveData.HatNo_Female = 8;
			SaveData.MeganeNo_Female = 0;
			SaveData.CostumeNo_Female = 0;
			SaveData.FaceNo_Female = 0;
			SaveData.HairNo_Female = 0;

			SaveData.HairColorNo_Male = 0;
			SaveData.BodyNo_Male = 21;
			SaveData.HatNo_Male = 8;
			SaveData.MeganeNo_Male = 0;
			SaveData.CostumeNo_Male = 0;
			SaveData.FaceNo_Male = 0;
			SaveData.HairNo_Male = 0;

		}
		// The reward ad is loaded before any locked item can reach StartVideo; the banner shown
		// next is hidden again in OnDestroy and in GotoHome.
		Common.Ad.LoadReward();

		Common.Ad.ShowBanner();
	}
	
	void OnDestroy()
	{
		Common.Ad.HideBanner();
	}

	public void SetHair(int no)
	{
		Common.Global.PlaySe(0);
		SaveData.HairNo_Female = no;
		playerModel.SetHair (no);
		playerModel.SetHairColor (SaveData.HairColorNo_Female);

		// Hair 27 overrides the colour just applied, forcing colour 1 into SaveData and reapplying
		// it.
		if (no == 27) {
			SaveData.HairColorNo_Female = 1;
			playerModel.SetHairColor (SaveData.HairColorNo_Female);
		}
	}

	public void SetFace(int no)
	{
		Common.Global.PlaySe(0);
		SaveData.FaceNo_Female = no;
		playerModel.SetFace (no);
	}

	public void SetCostume(int no)
	{
		Common.Global.PlaySe(0);
		SaveData.CostumeNo_Female = no;
		playerModel.SetCostume(playerObj, 0, no);
	}

	public void SetMegane(int no)
	{
		Common.Global.PlaySe(0);
		SaveData.MeganeNo_Female = no;
		playerModel.SetMegane (no);
	}

	public void SetHat(int no)
	{
		Common.Global.PlaySe(0);
		SaveData.HatNo_Female = no;
		playerModel.SetHat (no);
	}

	public void SetBody(int no)
	{
		Common.Global.PlaySe(0);
		SaveData.BodyNo_Female = no;
		playerModel.SetBody (no);
	}

	public void SetColor(int no)
	{
		Common.Global.PlaySe(0);
		SaveData.HairColorNo_Female = no;
		playerModel.SetHairColor(no);
	}

	public void SelectLockHair(int no)
	{
		// Only one video canvas may be open at a time; while any of them is active, further lock
		// taps are ignored.
		if (VideoCanvasCostume.activeInHierarchy ||
		    VideoCanvasMegane.activeInHierarchy ||
		    VideoCanvas.activeInHierarchy) {
			return;
		}
		// Index and Mode are statics that UnLock reads later, so they must describe the item whose
		// canvas is open.
		CanvasVideo.Index = no;
		VideoCanvas.SetActive (true);
		CanvasVideo.Mode = 0;
		Common.Global.PlaySe(1);
	}

	public void SelectLockMegane(int no)
	{
		if (VideoCanvasCostume.activeInHierarchy ||
		    VideoCanvasMegane.activeInHierarchy ||
		    VideoCanvas.activeInHierarchy) {
			return;
		}

		CanvasVideo.Index = no;
		VideoCanvasMegane.SetActive (true);
		CanvasVideo.Mode = 1;
		Common.Global.PlaySe(1);
	}

	public void SelectLockUniform(int no)
	{
		if (VideoCanvasCostume.activeInHierarchy ||
		    VideoCanvasMegane.activeInHierarchy ||
		    VideoCanvas.activeInHierarchy) {
			return;
		}

		CanvasVideo.Index = no;
		VideoCanvasCostume.SetActive (true);
		CanvasVideo.Mode = 2;
		Common.Global.PlaySe(1);
	}

	public void StartVideo()
	{
		Common.Ad.OnRewarded();
	}

	void UnLock()
	{
		// The flag is cleared after handling, so each reward unlocks exactly one item.
		if (AdmobController.bRewardEnd) {

				// Index must be valid for both the SaveData unlock array and the matching lock
				// list. An unknown mode unlocks nothing but still saves and closes the canvases.
				switch (CanvasVideo.Mode) {
				case 0:
					SaveData.bUnlockFemaleHair [CanvasVideo.Index] = true;
					LockListHair [CanvasVideo.Index].SetActive (false);
					break;
				case 1:
					SaveData.bUnlockFemaleMegane [CanvasVideo.Index] = true;
					LockListMegane [CanvasVideo.Index].SetActive (false);
					break;
				case 2:
					SaveData.bUnlockFemaleUniform [CanvasVideo.Index] = true;
					LockListUniform [CanvasVideo.Index].SetActive (false);
					break;
				}

				SaveData.OnSave ();
             AdmobController.bRewardEnd = false;
				ExitVideoCanvas();
		}
	}

	void Save()
	{
		// Megane goes to the face accessory slot, hat to the head slot and body to the body slot.
		// Both genders are copied before a single OnGameSave.
		SaveManager.m_data.Female_HairColor = SaveData.HairColorNo_Female;
		SaveManager.m_data.Female_AccBodyNo = SaveData.BodyNo_Female;
		SaveManager.m_data.Female_AccHeadNo = SaveData.HatNo_Female;
		SaveManager.m_data.Female_AccFaceNo = SaveData.MeganeNo_Female;
		SaveManager.m_data.Female_CostumeNo = SaveData.CostumeNo_Female;
		SaveManager.m_data.Female_FaceNo    = SaveData.FaceNo_Female;
		SaveManager.m_data.Female_HairNo    = SaveData.HairNo_Female;

		SaveManager.m_data.Male_HairColor = SaveData.HairColorNo_Male;
		SaveManager.m_data.Male_AccBodyNo = SaveData.BodyNo_Male;
		SaveManager.m_data.Male_AccHeadNo = SaveData.HatNo_Male;
		SaveManager.m_data.Male_AccFaceNo = SaveData.MeganeNo_Male;
		SaveManager.m_data.Male_CostumeNo = SaveData.CostumeNo_Male;
		SaveManager.m_data.Male_FaceNo    = SaveData.FaceNo_Male;
		SaveManager.m_data.Male_HairNo    = SaveData.HairNo_Male;

		SaveManager.OnGameSave();
	}

	public void GotoHome()
	{
		Common.Global.PlaySe(1);
		SaveData.OnSave();
		Common.Ad.HideBanner();

		// SaveData is saved on every exit, but SaveManager data is written only when the player
		// returns to savemain outside create mode.
		if (MaleSelect.bCreateMode) {
			SceneManager.LoadScene("createboy");
		} else {
			if (MaleSelect.PrevSceneName == "savemain") {
				Save ();
			}
			SceneManager.LoadScene (MaleSelect.PrevSceneName);
		}
	}

	public void ExitVideoCanvas()
	{
		VideoCanvas.SetActive (false);
		VideoCanvasMegane.SetActive (false);
		VideoCanvasCostume.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		UnLock ();
	}
}
