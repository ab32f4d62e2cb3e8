/*
 * Save-slot selection screen. The static m_Index picks one of slots 0 to File_Num. OpenFile either
 * offers creation for an empty slot or loads the file, showing texts at once and applying
 * appearance to the two preview models 0.3 seconds later. Creation goes through CreateFile, the
 * uniform choice and name entry, and InputNameOK then saves the slot and loads the character
 * scene. Start buffers the appearance values in SaveData and OnClickBack restores them, so
 * browsing slots and returning to the title leaves them unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SaveDisplay : MonoBehaviour {

	//==============================
	private const string defaultname_Male = "Sora Aoki";
	private const string defaultname_Female = "Hina Aoki";
	/// <summary>
	/// Highest slot index rather than a count: indices run 0 to 9, giving ten slots.
	/// </summary>
	private const int File_Num = 9;

	/// <summary>
	/// Static, so the chosen slot survives scene loads and the static ReLoad can use it.
	/// </summary>
	private static int m_Index = 0;

	/// <summary>
	/// These buff fields hold copies of SaveData's appearance values taken in Start; OnClickBack
	/// writes them back.
	/// </summary>
	private int buff_HairColorNo_Female;
	private int buff_BodyNo_Female;
	private int buff_HatNo_Female;
	private int buff_MeganeNo_Female;
	private int buff_CostumeNo_Female;
	private int buff_FaceNo_Female;
	private int buff_HairNo_Female;
	private int buff_HairColorNo_Male;
	private int buff_BodyNo_Male;
	private int buff_HatNo_Male;
	private int buff_MeganeNo_Male;
	private int buff_CostumeNo_Male;
	private int buff_FaceNo_Male;
	private int buff_HairNo_Male;

	//==============================
	public Sprite[] MaleFemaleSpriteList;
	public Image DispMaleFemaleImg;

	public Image DispFemaleImg = null;
	public Image DispMaleImg = null;

	public GameObject FemaleObj = null;
	public GameObject MaleObj = null;
	public PlayerModel FemaleModel = null;
	public PlayerModel MaleModel = null;
//------------
	public Sprite[] GenderSpriteList;

	public Sprite[] MaleSpriteList;

	public Image FemaleImg;
	public Image MaleImg;
//------------
	public GameObject UniformButton;
	public GameObject InfoButton;
//======================================
	public GameObject NameButton;

	public GameObject DeleteButton;
	public GameObject DeleteDisp;

	public GameObject StartButton;
	public GameObject CreateButton;

	public GameObject NextButton;
	public GameObject PrevButton;

	public GameObject TextList;
	public GameObject InfoTextList;

	public InputField inputField_Female;//ゲーム内名前.
	public InputField inputField_Male;

	public Text GenderText;//性別.

	public Text ScoreText;//スコア.
	public Text MoneyText;//お金.

	public Text ClubText;//部活.
	public Text LoverText;//恋人.

	public Text FileText;//一覧.
	public Text TimeText;//時間.
	public Text DayText;
	public Text HourText;
	public Text WeatherText;

	public Text ChapterText;		// 各章のデータを..

	public Text LiteratureText;
	public Text ArtsText;
	public Text PhysicalText;
	public Text ScienceText;
	public Text TriviaText;

	public Text FemaleText;
	public Text MaleText;
	public Text SaveTimeText;

	//======================================
	//開始から。
	void Start () 
	{
		// Buffering happens before any slot loads, because SetDataFromSaveData overwrites these
		// SaveData values while slots are browsed.
		buff_HairColorNo_Female	= SaveData.HairColorNo_Female;
		buff_BodyNo_Female		= SaveData.BodyNo_Female;
		buff_HatNo_Female		= SaveData.HatNo_Female;
		buff_MeganeNo_Female	= SaveData.MeganeNo_Female;
		buff_CostumeNo_Female	= SaveData.CostumeNo_Female;
		buff_FaceNo_Female		= SaveData.FaceNo_Female;
		buff_HairNo_Female		= SaveData.HairNo_Female;
//==================
		buff_HairColorNo_Male	= SaveData.HairColorNo_Male;
		buff_BodyNo_Male		= SaveData.BodyNo_Male;
		buff_HatNo_Male			= SaveData.HatNo_Male;
		buff_MeganeNo_Male		= SaveData.MeganeNo_Male;
		buff_CostumeNo_Male		= SaveData.CostumeNo_Male;
		buff_FaceNo_Male		= SaveData.FaceNo_Male;
		buff_HairNo_Male		= SaveData.HairNo_Male;
		//============================
		MaleSelect.bCreateMode = true;		// 創る設定モードだよ.
		ModelSetActive (false);				// アクティブにしません.

//-----------------
		SaveManager.Init();
//-----------------
		UniformButton.SetActive( false );
		DeleteDisp.SetActive( false );

		// Prev is hidden at the first slot and Next at the last, matching the checks in Prev and
		// Next.
		if( m_Index == 0 )
			PrevButton.SetActive( false );
		if( m_Index == File_Num )
			NextButton.SetActive( false );

		StartButton.SetActive( false );
		CreateButton.SetActive( false );
		TextList.SetActive( false );

		NameButton.SetActive( false );
		InfoTextList.SetActive( false );

		OpenFile();

		FileText.text =  "FILE: "+m_Index;
	}

	void ModelSetActive( bool flag )
	{
		MaleObj.SetActive( flag );
		FemaleObj.SetActive( flag );
	}

	//==============================
	public static bool ReLoad()
	{
		// Returns false without loading when GameMode is 0. Otherwise it loads slot m_Index if a
		// file exists, and returns true even when none does.
		if( SaveData.GameMode == 0 ) return false;

		//--- ゲームファイルを読み込み. -------------
		if( SaveManager.IsGameFile( m_Index ) )
		{
			SaveManager.Load( m_Index );		//ゲームファイルを読み込み。
		}
		return true;
	}

	public void OpenFile()
	{
		if( SaveManager.IsGameFile( m_Index ) == false )
		{
			SaveTimeText.text = "NO DATA";
			// Cancels a model update still scheduled by Load for the previous slot, so an empty
			// slot does not show that slot's characters.
			CancelInvoke("SetDataFromSaveData");

			CreateButton.SetActive( true );
			StartButton.SetActive( false );
			DeleteButton.SetActive( false );
			ModelSetActive ( false );
		}
		else
		{
			// Load reads the file, shows its texts and schedules the model update.
			this.Load();
			StartButton.SetActive( true );
			DeleteButton.SetActive( true );
		}
	}

	//クリエイト.
	//--------
	public void CreateFile ( bool flag )
	{
		Common.Global.PlaySe (1);

		SaveManager.Init();
		// Init resets the working data before the gender is set, so a new slot starts from
		// defaults.
		SaveManager.m_data.bFemale = flag;

		UniformButton.SetActive( true );

		// The male preview reads MaleSpriteList and the female one reads GenderSpriteList, both
		// indexed by uniform number.
		MaleImg.sprite   = MaleSpriteList[ SaveManager.m_data.OtherStudentsUniform_Male ];
		FemaleImg.sprite = GenderSpriteList[ SaveManager.m_data.OtherStudentsUniform_Female ];
	}
//-------
	public void InputNameOK()
	{
		Common.Global.PlaySe (1);

		// Empty fields fall back to the default names before being copied into the save data.
		if( inputField_Female.text == string.Empty )
		{
			inputField_Female.text = defaultname_Female;
		}
		if( inputField_Male.text == string.Empty )
		{
			inputField_Male.text = defaultname_Male;
		}
	
		SaveManager.m_data.FemaleName = inputField_Female.text;
		SaveManager.m_data.MaleName = inputField_Male.text;

		TextDisp();

		NameButton.SetActive( false );

		// The slot is written to disk before the scene changes.
		SaveManager.Save( m_Index );

		SceneManager.LoadScene( "creategirl" );
	}

//-------
    public void OnClickInputNameToBack()
    {
		Common.Global.PlaySe (0);

		NameButton.SetActive( false );
		UniformButton.SetActive( true );
	}
//-----------
	public void InputNameExitFemale()
	{
		// Finishing the female name field moves focus to the male field; finishing the male field
		// does nothing.
		inputField_Male.ActivateInputField();
		return;
	}
	public void InputNameExitMale()
	{
		return;
	}
//---------------
	public void InfoDisp()
	{
		// Toggles the info panel, then refills every info text from the current data, whichever
		// way it toggled. In MaleFemaleSpriteList, sprite 0 means female and sprite 1 means male.
		if( InfoTextList.activeInHierarchy )
		{
			InfoTextList.SetActive( false );
			Common.Global.PlaySe (0);
		}

		else
		{
			InfoTextList.SetActive( true );
			Common.Global.PlaySe (0);
		}

		if( (SaveManager.m_data.bFemale) )
		{
			GenderText.text = "Female";//性別.
			DispMaleFemaleImg.sprite = MaleFemaleSpriteList[ 0 ];
		}
		else
		{
			GenderText.text = "Male";//性別.
			DispMaleFemaleImg.sprite = MaleFemaleSpriteList[ 1 ];
		}

		ScoreText.text = "Score = " + SaveManager.m_data.Score;//スコア.
		MoneyText.text = "Money = " + SaveManager.m_data.Money;//お金.

		ClubText.text = "Club = " + SaveManager.m_data.ClubNo;//部活.
		LoverText.text = "Lover = " + SaveManager.m_data.LoverNo;//恋人.

		TimeText.text = "Play Time = " + SaveManager.m_data.PlayTime;//時間.
		DayText.text = "Day = " + SaveManager.m_data.DayCount;//日.
		HourText.text = "Hour = " + SaveManager.m_data.DayHour;//時間.
		WeatherText.text = "Weather = " + SaveManager.m_data.DayWeather;//天気.

		ChapterText.text = "Chapter = " + SaveManager.m_data.ChapterNo;//章.

		LiteratureText.text = "Literature = " + SaveManager.m_data.Study_Literature;
		ArtsText.text       = "Arts = " + SaveManager.m_data.Study_Arts;
		PhysicalText.text   = "Physical = " + SaveManager.m_data.Study_Physical;
		ScienceText.text    = "Science = " + SaveManager.m_data.Study_Science;
		TriviaText.text     = "Trivia = " + SaveManager.m_data.Study_Trivia;

	}
	/// <summary>
	/// Shows the save time and both names, hides Create and the info panel, and shows the summary
	/// list.
	/// </summary>
	private void TextDisp()
	{
		SaveTimeText.text = SaveManager.m_data.SaveDataTime;
		FemaleText.text = "Female = " + SaveManager.m_data.FemaleName;
		MaleText.text = "Male = " + SaveManager.m_data.MaleName;
		CreateButton.SetActive( false );
		TextList.SetActive( true );

		InfoTextList.SetActive( false );
	}

//---------------
	public void OnClickGenderChange()
	{
		Common.Global.PlaySe (1);

		// Flips GenderNo between 0 (female) and 1 (male), mirrors it into bFemale, then saves at
		// once through OnGameSave.
		if (SaveData.GenderNo == 0)
		{
			SaveData.GenderNo = 1;
		}
		else
		{
			SaveData.GenderNo = 0;
		}

		if (SaveData.GenderNo == 0)
		{
			GenderText.text = "Female";//性別.
			DispMaleFemaleImg.sprite = MaleFemaleSpriteList[ 0 ];
			SaveManager.m_data.bFemale = true;
		}
		else
		{
			GenderText.text = "Male";//性別.
			DispMaleFemaleImg.sprite = MaleFemaleSpriteList[ 1 ];
			SaveManager.m_data.bFemale = false;
		}

		SaveManager.OnGameSave();
	}
//---------------
	public void OnClickDeleteDisp( bool flag )
	{
		Common.Global.PlaySe (1);

		DeleteDisp.SetActive( flag );
	}

	public void OnClickFemaleEdit()
	{
		Common.Global.PlaySe (1);
		MaleSelect.bCreateMode = false;//修正モード.
		// Records the current scene in PrevSceneName before switching to the edit scene.
		MaleSelect.PrevSceneName = SceneManager.GetActiveScene().name;
		SceneManager.LoadScene( "creategirl" );
	}

	public void OnClickMaleEdit()
	{
		Common.Global.PlaySe (1);
		MaleSelect.bCreateMode = false;//修正モード.
		MaleSelect.PrevSceneName = SceneManager.GetActiveScene().name;
		SceneManager.LoadScene( "createboy" );
	}
//---------------
	public void OnClickFemaleUniformMove( bool add )
	{
		Common.Global.PlaySe (0);

        if (add)
        {
			// Cycles through uniforms 1 to 4 with wraparound: 4 + 1 goes to 1 and 1 - 1 goes to 4.
			// Each sprite list is therefore indexed up to 4 and needs at least five entries.
			SaveManager.m_data.OtherStudentsUniform_Female++;
	        if( SaveManager.m_data.OtherStudentsUniform_Female > 4 )
            {	//制服の数がここで変更できるよ.
                SaveManager.m_data.OtherStudentsUniform_Female = 1;
            }
        }
        else
        {
			SaveManager.m_data.OtherStudentsUniform_Female--;
	        if( SaveManager.m_data.OtherStudentsUniform_Female < 1 )
        	{
                SaveManager.m_data.OtherStudentsUniform_Female = 4;
            }
        }

		FemaleImg.sprite = GenderSpriteList[ SaveManager.m_data.OtherStudentsUniform_Female ];
	}

	public void OnClickMaleUniformMove( bool add )
	{
		Common.Global.PlaySe (0);

        if (add)
        {
			// Same 1-to-4 cycle for the male uniform, shown through MaleSpriteList.
			SaveManager.m_data.OtherStudentsUniform_Male++;
	        if( SaveManager.m_data.OtherStudentsUniform_Male > 4 )
            {	//制服の数がここで変更できるよ.
                SaveManager.m_data.OtherStudentsUniform_Male = 1;
            }
        }
        else
        {
			SaveManager.m_data.OtherStudentsUniform_Male--;
	        if( SaveManager.m_data.OtherStudentsUniform_Male < 1 )
        	{
                SaveManager.m_data.OtherStudentsUniform_Male = 4;
            }
        }

		MaleImg.sprite = MaleSpriteList[ SaveManager.m_data.OtherStudentsUniform_Male ];
	}

	public void OnClickUniformToBack()
	{
		Common.Global.PlaySe (0);

	    UniformButton.SetActive( false );
		CreateButton.SetActive( true );
	}

	public void OnClickUniform()
	{
		// Moves from the uniform panel to name entry, with default names prefilled and focus on
		// the female field.
		Common.Global.PlaySe (1);

		UniformButton.SetActive( false );
		NameButton.SetActive( true );
	
		//============
		inputField_Female.text = defaultname_Female;
		inputField_Male.text   = defaultname_Male;
		//============
		inputField_Female.ActivateInputField();

		//-------女子も男子も、服データは同じ物.
		for( int i=0; i<128; i++ )
		{
			// Fills all 128 entries of both costume arrays with the chosen uniforms, so each array
			// needs at least 128 entries.
			SaveManager.m_data.StudentCostumeFemale[ i ] = SaveManager.m_data.OtherStudentsUniform_Female;
			SaveManager.m_data.StudentCostumeMale[ i ]   = SaveManager.m_data.OtherStudentsUniform_Male;
		}
		//-------

	
	}
//-------------------
	public void OnClickStart()
	{
		// Only plays a sound; no scene change happens here.
		Common.Global.PlaySe (1);
	}
	public void OnClickBack()
	{
		Common.Global.PlaySe (1);

		// Restores the appearance buffered in Start, undoing what SetDataFromSaveData wrote while
		// slots were browsed.
		SaveData.HairColorNo_Female	= buff_HairColorNo_Female;
		SaveData.BodyNo_Female		= buff_BodyNo_Female;
		SaveData.HatNo_Female		= buff_HatNo_Female;
		SaveData.MeganeNo_Female	= buff_MeganeNo_Female;
		SaveData.CostumeNo_Female	= buff_CostumeNo_Female;
		SaveData.FaceNo_Female		= buff_FaceNo_Female;
		SaveData.HairNo_Female		= buff_HairNo_Female;
//==================
		SaveData.HairColorNo_Male	= buff_HairColorNo_Male;
		SaveData.BodyNo_Male		= buff_BodyNo_Male;
		SaveData.HatNo_Male			= buff_HatNo_Male;
		SaveData.MeganeNo_Male		= buff_MeganeNo_Male;
		SaveData.CostumeNo_Male		= buff_CostumeNo_Male;
		SaveData.FaceNo_Male		= buff_FaceNo_Male;
		SaveData.HairNo_Male		= buff_HairNo_Male;

		SceneManager.LoadScene( "title" );
	}
//-------------------
	private void SetDataFromSaveData()
	{
		// Copies the loaded slot's appearance into SaveData, then shows both models and applies
		// each part. SetCostume's second argument is 0 for the female model and 1 for the male.
		SaveData.HairColorNo_Female	= SaveManager.m_data.Female_HairColor;
		SaveData.BodyNo_Female		= SaveManager.m_data.Female_AccBodyNo;
		SaveData.HatNo_Female		= SaveManager.m_data.Female_AccHeadNo;
		SaveData.MeganeNo_Female	= SaveManager.m_data.Female_AccFaceNo;
		SaveData.CostumeNo_Female	= SaveManager.m_data.Female_CostumeNo;
		SaveData.FaceNo_Female		= SaveManager.m_data.Female_FaceNo;
		SaveData.HairNo_Female		= SaveManager.m_data.Female_HairNo;
//==================
		SaveData.HairColorNo_Male	= SaveManager.m_data.Male_HairColor;
		SaveData.BodyNo_Male		= SaveManager.m_data.Male_AccBodyNo;
		SaveData.HatNo_Male			= SaveManager.m_data.Male_AccHeadNo;
		SaveData.MeganeNo_Male		= SaveManager.m_data.Male_AccFaceNo;
		SaveData.CostumeNo_Male		= SaveManager.m_data.Male_CostumeNo;
		SaveData.FaceNo_Male		= SaveManager.m_data.Male_FaceNo;
		SaveData.HairNo_Male		= SaveManager.m_data.Male_HairNo;
		//=====================
		MaleObj.SetActive( true );
		FemaleObj.SetActive( true );
		//============
		FemaleModel.SetCostume( FemaleObj, 0, SaveData.CostumeNo_Female );
		FemaleModel.SetHair( SaveData.HairNo_Female );
		FemaleModel.SetHairColor( SaveData.HairColorNo_Female );
		//---
		FemaleModel.SetBody( SaveData.BodyNo_Female );
		FemaleModel.SetHat( SaveData.HatNo_Female );
		FemaleModel.SetMegane( SaveData.MeganeNo_Female );
		FemaleModel.SetFace( SaveData.FaceNo_Female );
		//============
		MaleModel.SetCostume( MaleObj, 1, SaveData.CostumeNo_Male );
		MaleModel.SetHair( SaveData.HairNo_Male );
		MaleModel.SetHairColor( SaveData.HairColorNo_Male );
		//---
		MaleModel.SetBody( SaveData.BodyNo_Male );
		MaleModel.SetHat( SaveData.HatNo_Male );
		MaleModel.SetMegane( SaveData.MeganeNo_Male );
		MaleModel.SetFace( SaveData.FaceNo_Male );

		// The chosen uniforms also go into SaveData, alongside the preview sprites set below.
		SaveData.StudentCostumeNo_Female = SaveManager.m_data.OtherStudentsUniform_Female;
		SaveData.StudentCostumeNo_Male = SaveManager.m_data.OtherStudentsUniform_Male;

		// GenderNo is the inverse of bFemale, 0 when female and 1 when male, as in
		// OnClickGenderChange.
		if( SaveManager.m_data.bFemale == true )
		{
			SaveData.GenderNo = 0;			// 女
		}
		else
		{
			SaveData.GenderNo = 1;			// 男
		}
		DispFemaleImg.sprite = GenderSpriteList[ SaveManager.m_data.OtherStudentsUniform_Female ];
		DispMaleImg.sprite = MaleSpriteList[ SaveManager.m_data.OtherStudentsUniform_Male ];
	}

	public void Delete()
	{
		Common.Global.PlaySe (1);

		// After the file is removed, OpenFile sees an empty slot and shows Create again.
		SaveManager.RemoveGameFile( m_Index );

		OpenFile();

		TextList.SetActive( false );
		InfoTextList.SetActive( false );
		DeleteDisp.SetActive( false );
	}

	//ロードする 常呼び出し.
	public void Load()
	{
		//ファイルロード.
		SaveManager.Load( m_Index );

		// The model update runs 0.3 seconds later through Invoke; OpenFile cancels it if the next
		// slot viewed is empty.
		Invoke("SetDataFromSaveData", 0.3f );

		TextDisp();

	}

	public void Next()
	{
		Common.Global.PlaySe (0);
		UniformButton.SetActive( false );
		DeleteDisp.SetActive( false );
		TextList.SetActive( false );
		InfoTextList.SetActive( false );

		CreateButton.SetActive( false );

		PrevButton.SetActive( true );
		NameButton.SetActive( false );

		// Increments, then clamps to File_Num. Next is hidden on reaching the last slot, e.g.
		// moving from 8 to 9 hides it.
		m_Index ++;
		if( m_Index == File_Num )
			NextButton.SetActive( false );

		if( m_Index > File_Num )
		{
			m_Index = File_Num;
		}

		// OpenFile runs after the index settles, so the shown slot matches FileText.
		OpenFile();
		FileText.text =  "FILE: "+m_Index;
	}

	public void Prev()
	{
		Common.Global.PlaySe (0);
		UniformButton.SetActive( false );
		DeleteDisp.SetActive( false );

		TextList.SetActive( false );
		InfoTextList.SetActive( false );

		CreateButton.SetActive( false );
		NextButton.SetActive( true );
		NameButton.SetActive( false );

		// Decrements, then clamps at 0, hiding Prev once slot 0 is reached.
		m_Index --;
		if( m_Index == 0 )
			PrevButton.SetActive( false );

		if( m_Index < 0 )
		{
			m_Index = 0;
		}

		OpenFile();
		FileText.text =  "FILE: "+m_Index;

	}
}
