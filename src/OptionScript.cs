/*
 * Runs the options screen. Start shows the saved language, BGM, SE, gender, costume and graphics
 * settings on their buttons. Each handler plays a sound, changes one static SaveData value and
 * redraws its sprite or text. Values wrap around in both directions, and the last three handlers
 * load the title or a character edit scene. The sprite lists are indexed directly by the saved
 * numbers, so each list needs one entry for every value its setting can take.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using UnityEngine;

public class OptionScript : MonoBehaviour {
	public	Sprite[]	LanguageSpriteList;
	public	Sprite[]	BgmSpriteList;
	public	Sprite[]	SeSpriteList;
	public	Sprite[]	GenderSpriteList;
	public	Sprite[]	MaleSpriteList;
	public	Sprite[]	FemaleSpriteList;

	public	GameObject	LanguageButton;
	public	GameObject	BgmButton;
	public	GameObject	SeButton;
	public	GameObject	GenderButton;

	public Text GracphisText;

	public Image FemaleImg;
	public Image MaleImg;

	void Start()
	{
		// 言語番号
		Image l = LanguageButton.GetComponent<Image>();
		// The length of LanguageSpriteList also sets how many languages LanguageNext and
		// LanguagePrev cycle through.
		l.sprite = LanguageSpriteList[SaveData.LanguageNo];

		// BGMボタンのクリック判定から文字画像の設定
		Image b = BgmButton.GetComponent<Image>();
		// Sprite 0 is used while bBgmOffFlag is false and sprite 1 while it is true. OnBgmButton
		// uses the same mapping.
		if ( !SaveData.bBgmOffFlag )
		{
			b.sprite = BgmSpriteList[0];
		}
		else
		{
			b.sprite = BgmSpriteList[1];
		}

		//SEボタンのクリック判定から文字画像の設定
		Image s = SeButton.GetComponent<Image>();
		if ( !SaveData.bSeOffFlag )
		{
			s.sprite = SeSpriteList[0];
		}
		else
		{
			s.sprite = SeSpriteList[1];
		}

		//GENDER番号
		Image g = GenderButton.GetComponent<Image>();
		g.sprite = GenderSpriteList[SaveData.GenderNo];

		//男女衣装
		MaleImg.sprite = MaleSpriteList[SaveData.StudentCostumeNo_Male];
		FemaleImg.sprite = FemaleSpriteList[SaveData.StudentCostumeNo_Female];

		//グラフィック変更
		switch ( SaveData.GraphicsNo )
		{
		case 0:
			GracphisText.text = "Low";
			break;
		case 1:
			GracphisText.text = "Medium";
			break;
		case 2:
			GracphisText.text = "High";
			break;
		}
	}
	void SetGraphicsText()
	{
		// This repeats the mapping in Start and is reused by both graphics buttons.
		switch ( SaveData.GraphicsNo )
		{
		case 0:
			GracphisText.text = "Low";
			break;
		case 1:
			GracphisText.text = "Medium";
			break;
		case 2:
			GracphisText.text = "High";
			break;
		}
	}

	/// <summary>
	/// 男コスチューム
	/// </summary>
	public void CostumeMaleNext()
	{
		Common.Global.PlaySe(0);
		SaveData.StudentCostumeNo_Male++;
		// Male costumes wrap over 12 values: 11 plus one gives 12, and 12 % 12 gives 0.
		// MaleSpriteList therefore needs at least 12 sprites.
		SaveData.StudentCostumeNo_Male %= 12;
		MaleImg.sprite = MaleSpriteList[SaveData.StudentCostumeNo_Male];
	}

	/// <summary>
	/// 男コスチューム
	/// </summary>
	public void CostumeMalePrev()
	{
		Common.Global.PlaySe(0);
		SaveData.StudentCostumeNo_Male--;
		if ( SaveData.StudentCostumeNo_Male < 0 )
		{
			// Stepping back from 0 gives -1, which wraps to 11, the last male costume.
			SaveData.StudentCostumeNo_Male = 11;
		}
		MaleImg.sprite = MaleSpriteList[SaveData.StudentCostumeNo_Male];
	}

	/// <summary>
	/// 女の子コスチューム
	/// </summary>
	public void CostumeFemaleNext()
	{
		Common.Global.PlaySe(0);
		SaveData.StudentCostumeNo_Female++;
		// Female costumes wrap over 18 values, 0 to 17, so FemaleSpriteList needs at least 18
		// sprites.
		SaveData.StudentCostumeNo_Female %= 18;
		FemaleImg.sprite = FemaleSpriteList[SaveData.StudentCostumeNo_Female];
	}

	/// <summary>
	/// 女の子コスチューム
	/// </summary>
	public void CostumeFemalePrev()
	{
		Common.Global.PlaySe(0);
		SaveData.StudentCostumeNo_Female--;
		if ( SaveData.StudentCostumeNo_Female < 0 )
		{
			SaveData.StudentCostumeNo_Female = 17;
		}
		FemaleImg.sprite = FemaleSpriteList[SaveData.StudentCostumeNo_Female];
	}

	//言語
	public void LanguageNext()
	{
		Common.Global.PlaySe(0);
		SaveData.LanguageNo++;
		// With 3 language sprites, stepping forward from 2 wraps to 0.
		SaveData.LanguageNo %= LanguageSpriteList.Length;
		Image l = LanguageButton.GetComponent<Image>();
		l.sprite = LanguageSpriteList[SaveData.LanguageNo];
	}

	//言語
	public void LanguagePrev()
	{
		Common.Global.PlaySe(0);
		SaveData.LanguageNo--;
		if ( SaveData.LanguageNo < 0 )
		{
			SaveData.LanguageNo = LanguageSpriteList.Length - 1;
		}
		Image l = LanguageButton.GetComponent<Image>();
		l.sprite = LanguageSpriteList[SaveData.LanguageNo];
	}

	/// <summary>
	/// BGMボタンのクリック判定から文字画像の設定
	/// </summary>
	public void OnBgmButton()
	{
		Common.Global.PlaySe(0);
		Image b = BgmButton.GetComponent<Image>();

		// The flag is flipped first, and the sprite is then chosen from its new value. OnSeButton
		// works the same way.
		if ( !SaveData.bBgmOffFlag )
		{
			SaveData.bBgmOffFlag = true;
		}
		else
		{
			SaveData.bBgmOffFlag = false;
		}

		if ( !SaveData.bBgmOffFlag )
		{
			b.sprite = BgmSpriteList[0];
		}
		else
		{
			b.sprite = BgmSpriteList[1];
		}
	}

	/// <summary>
	/// SEボタンのクリック判定から文字画像の設定
	/// </summary>
	public void OnSeButton()
	{
		Common.Global.PlaySe(0);
		Image se = SeButton.GetComponent<Image>();

		if ( !SaveData.bSeOffFlag )
		{
			SaveData.bSeOffFlag = true;
		}
		else
		{
			SaveData.bSeOffFlag = false;
		}

		if ( !SaveData.bSeOffFlag )
		{
			se.sprite = SeSpriteList[0];
		}
		else
		{
			se.sprite = SeSpriteList[1];
		}
	}

	/// <summary>
	/// Graphic Root 
	/// </summary>
	public void OnGraphicAdd()
	{
		Common.Global.PlaySe(0);
		SaveData.GraphicsNo++;
		// Cycles 0, 1, 2, 0. OnGraphicSub wraps 0 back to 2.
		SaveData.GraphicsNo %= 3;
		SetGraphicsText();
	}

	/// <summary>
	/// Graphic Root
	/// </summary>
	public void OnGraphicSub()
	{
		Common.Global.PlaySe(0);
		SaveData.GraphicsNo--;
		if ( SaveData.GraphicsNo < 0 )
		{
			SaveData.GraphicsNo = 2;
		}
		SetGraphicsText();
	}

	/// <summary>
	/// Genderボタンのクリック判定から文字画像の設定
	/// </summary>
	public void OnGender()
	{
		Common.Global.PlaySe(0);
		Image b = GenderButton.GetComponent<Image>();
		SaveData.GenderNo++;
		// There are two gender values, so each press switches between 0 and 1.
		SaveData.GenderNo %= 2;
		b.sprite = GenderSpriteList[SaveData.GenderNo];
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
	}

	/// <summary>
	/// GoBackを押したとき
	/// </summary>
	public void GotoHome()
	{
		Common.Global.PlaySe(1);
		SceneManager.LoadScene("title");
	}

	/// <summary>
	/// GoCreateGirlを押したとき
	/// </summary>
	public void FemaleEdit()
	{
		Common.Global.PlaySe(1);
		// Before creategirl loads, MaleSelect gets the current scene name and bCreateMode false.
		// MaleEdit does the same before createboy.
		MaleSelect.PrevSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		MaleSelect.bCreateMode = false;
		SceneManager.LoadScene("creategirl");
	}

	/// <summary>
	/// GoCreateBoyを押したとき
	/// </summary>
	public void MaleEdit()
	{
		Common.Global.PlaySe(1);
		MaleSelect.PrevSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		MaleSelect.bCreateMode = false;
		SceneManager.LoadScene("createboy");
	}
}
