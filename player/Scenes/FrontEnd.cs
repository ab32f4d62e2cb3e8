// The front-end scenes: title, the loading screen, the save slots, both character editors, and the screens no code loads
// by name (options, how-to-play, mission select, game clear) under the host's own scene names.
using System;
using StandIn;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// These host scene names are what LoadScene and SceneBtn receive. Both editors share
	/// BuildEditor, with gender 0 for the girl and 1 for the boy.
	/// </summary>
	static partial void RegisterFrontEnd()
	{
		Runtime.RegisterScene("title", BuildTitle);
		Runtime.RegisterScene("load", BuildLoad);
		Runtime.RegisterScene("savemain", BuildSaveMain);
		Runtime.RegisterScene("creategirl", () => BuildEditor(0));
		Runtime.RegisterScene("createboy", () => BuildEditor(1));
		Runtime.RegisterScene("options", BuildOptions);
		Runtime.RegisterScene("howtoplay", BuildHowToPlay);
		Runtime.RegisterScene("mission", BuildMission);
		Runtime.RegisterScene("gameclear", () => Add<GameClear>(Obj("GameClear")));
	}

	static Image Img(string name, Transform parent)
	{
		return Add<Image>(Obj(name, parent));
	}

	/// <summary>A button that starts a scene through LoadSceneButton (the title's menu, the slot's Start).</summary>
	static LoadSceneButton SceneBtn(string name, Transform parent, string scene, int mode, UnityAction before = null)
	{
		// Listeners run in the order they were added, so before, such as the slot's OnClickStart,
		// runs ahead of SetLoadingScene.
		GameObject go = Obj(name, parent);
		LoadSceneButton l = Add<LoadSceneButton>(go, x => x.GameMode = mode);
		Add<Button>(go, b => { if (before != null) b.onClick.AddListener(before); b.onClick.AddListener(() => l.SetLoadingScene(scene)); });
		return l;
	}

	static Sprite[] Sprites(string name, int count)
	{
		// Names are numbered from zero, so Sprites("Gender", 2) gives "Gender 0" and "Gender 1".
		return Assets(name, count, () => new Sprite());
	}

	/// <summary>Texts in the component's fields of the same names.</summary>
	static void Labels(object comp, Transform parent, params string[] fields)
	{
		// Fields are found by name through reflection, and each label object takes the field's
		// name. A name the component lacks makes GetField return null, so SetValue throws.
		foreach (string f in fields) comp.GetType().GetField(f).SetValue(comp, Label(f, parent));
	}

	static void BuildTitle()
	{
		Add<EventSystem>(Obj("EventSystem"));
		// Girl and Boy share this one LoadSceneButton and differ only in GenderNo, 0 or 1.
		LoadSceneButton start = Add<LoadSceneButton>(Obj("GameStart"));
		Add<TapToGameStart>(Obj("Girl"), t => { t.loadscene = start; t.GenderNo = 0; });
		Add<TapToGameStart>(Obj("Boy"), t => { t.loadscene = start; t.GenderNo = 1; });
		Add<TapCharactorEdit>(Obj("GirlEdit"), t => t.bFemale = true);
		Add<TapCharactorEdit>(Obj("BoyEdit"));
		// Every title menu button loads its scene with GameMode 0.
		SceneBtn("SaveButton", null, "savemain", 0);
		SceneBtn("OptionButton", null, "options", 0);
		SceneBtn("HowToPlayButton", null, "howtoplay", 0);
		SceneBtn("MissionButton", null, "mission", 0);
		SceneBtn("GameClearButton", null, "gameclear", 0);
	}

	static void BuildLoad()
	{
		GameObject go = Obj("Loading");
		Add<LoadGame>(go);
		// The loading screen's LoadSceneButton sits on the same object as LoadGame and is marked
		// with bLoadingScreen.
		Add<LoadSceneButton>(go, l => l.bLoadingScreen = true);
	}

	static void BuildSaveMain()
	{
		Transform t = Obj("SaveDisplay").transform;
		SaveDisplay sd = Add<SaveDisplay>(t.gameObject);
		sd.MaleFemaleSpriteList = Sprites("Gender", 2);
		sd.GenderSpriteList = Sprites("Female Uniform", 5);
		sd.MaleSpriteList = Sprites("Male Uniform", 5);
		sd.FemaleObj = Obj("Girl");
		sd.FemaleModel = Model(sd.FemaleObj);
		sd.MaleObj = Obj("Boy");
		sd.MaleModel = Model(sd.MaleObj);
		Labels(sd, t, "FileText", "SaveTimeText");
		sd.TextList = Obj("TextList", t);
		Labels(sd, sd.TextList.transform, "FemaleText", "MaleText");
		sd.DispFemaleImg = Img("DispFemaleImg", sd.TextList.transform);
		sd.DispMaleImg = Img("DispMaleImg", sd.TextList.transform);
		sd.InfoTextList = Obj("InfoTextList", t);
		Labels(sd, sd.InfoTextList.transform, "GenderText", "ScoreText", "MoneyText", "ClubText", "LoverText", "TimeText", "DayText",
			"HourText", "WeatherText", "ChapterText", "LiteratureText", "ArtsText", "PhysicalText", "ScienceText", "TriviaText");
		sd.DispMaleFemaleImg = Img("DispMaleFemaleImg", sd.InfoTextList.transform);
		sd.UniformButton = Obj("UniformButton", t);
		sd.FemaleImg = Img("FemaleImg", sd.UniformButton.transform);
		sd.MaleImg = Img("MaleImg", sd.UniformButton.transform);
		sd.NameButton = Obj("NameButton", t);
		// The host's "type" command fires onEndEdit, which reaches SaveDisplay's name exit
		// handlers.
		sd.inputField_Female = Add<InputField>(Obj("NameFemale", sd.NameButton.transform), f => f.onEndEdit.AddListener(_ => sd.InputNameExitFemale()));
		sd.inputField_Male = Add<InputField>(Obj("NameMale", sd.NameButton.transform), f => f.onEndEdit.AddListener(_ => sd.InputNameExitMale()));
		sd.CreateButton = Obj("CreateButton", t);
		sd.DeleteButton = Obj("DeleteButton", t);
		sd.DeleteDisp = Obj("DeleteDisp", t);
		sd.NextButton = Obj("NextButton", t);
		sd.PrevButton = Obj("PrevButton", t);
		// The slot's Start uses GameMode 1, and OnClickStart runs before "load" is requested.
		sd.StartButton = SceneBtn("StartButton", t, "load", 1, sd.OnClickStart).gameObject;
	}

	/// <summary>creategirl (0) or createboy (1): the editor script, the model it dresses, the lock covers and the video dialogs.</summary>
	static void BuildEditor(int gender)
	{
		// Any gender other than 0 builds the boy editor.
		bool girl = gender == 0;
		GameObject ui = Obj(girl ? "FemaleSelect" : "MaleSelect");
		GameObject player = Obj(girl ? "Girl" : "Boy");
		PlayerModel model;
		// The customize script and the select script receive the same PlayerModel.
		if (girl) { var c = Add<ModelCustomize>(player); c.m_PlayerModel = model = Model(player); }
		else { var c = Add<ModelCustomizeMale>(player); c.m_PlayerModel = model = Model(player); }
		MonoBehaviour sel = girl ? Add<FemaleSelect>(ui) : Add<MaleSelect>(ui);
		// FemaleSelect and MaleSelect are separate types with the same field names, so fields are
		// set by name.
		void Set(string field, object value) => sel.GetType().GetField(field).SetValue(sel, value);
		Set("playerModel", model);
		Set("playerObj", player);
		// Builds count lock objects under the UI, each optionally given a cover, stored in
		// "LockList"+kind. It also builds a hidden dialog of count images stored in the field
		// named canvas. For example, Megane gives MeganeLock0..27 with MeganeNo 0..27, then
		// VideoMegane0..27 with sprites "Megane 0".."Megane 27".
		void Item(string kind, string canvas, int count, Action<GameObject, int> cover)
		{
			var locks = new GameObject[count];
			for (int i = 0; i < count; i++) { locks[i] = Obj(kind + "Lock" + i, ui.transform); cover?.Invoke(locks[i], i); }
			Set("LockList" + kind, locks);
			GameObject dialog = Obj(canvas, ui.transform);
			var items = new GameObject[count];
			Sprite[] art = Sprites(kind, count);
			for (int i = 0; i < count; i++) items[i] = Img("Video" + kind + i, dialog.transform).gameObject;
			for (int i = 0; i < count; i++) items[i].GetComponent<Image>().sprite = art[i];
			// Every dialog's items go into CanvasVideo.HairList, whatever the kind.
			Add<CanvasVideo>(dialog, v => v.HairList = items);
			dialog.SetActive(false);
			Set(canvas, dialog);
		}
		// Gives 38 hair locks for the girl and 8 for the boy, with no cover component.
		Item("Hair", "VideoCanvas", girl ? FemaleHairs : MaleHairs, null);
		Item("Megane", "VideoCanvasMegane", Parts, (go, i) =>
		{
			if (girl) Add<MeganeDisp>(go, d => d.MeganeNo = i); else Add<MeganeDispMale>(go, d => d.MeganeNo = i);
		});
		// Gives 19 costume locks for the girl and 9 for the boy, each with ClothesNo set to its
		// index.
		Item("Uniform", "VideoCanvasCostume", girl ? FemaleCostumes : MaleCostumes, (go, i) =>
		{
			if (girl) Add<ClotheDisp>(go, d => d.ClothesNo = i); else Add<ClotheDispMale>(go, d => d.ClothesNo = i);
		});
	}

	static void BuildOptions()
	{
		Transform t = Obj("Options").transform;
		Add<OptionScript>(t.gameObject, o =>
		{
			o.LanguageSpriteList = Sprites("Language", 2);
			// In each on/off pair, index 0 is On and index 1 is Off.
			o.BgmSpriteList = new[] { new Sprite { name = "BGM On" }, new Sprite { name = "BGM Off" } };
			o.SeSpriteList = new[] { new Sprite { name = "SE On" }, new Sprite { name = "SE Off" } };
			o.GenderSpriteList = new[] { new Sprite { name = "Female" }, new Sprite { name = "Male" } };
			o.MaleSpriteList = Sprites("Male Uniform", 12);
			o.FemaleSpriteList = Sprites("Female Uniform", 18);
			o.LanguageButton = Img("LanguageButton", t).gameObject;
			o.BgmButton = Img("BgmButton", t).gameObject;
			o.SeButton = Img("SeButton", t).gameObject;
			o.GenderButton = Img("GenderButton", t).gameObject;
			// The field is GracphisText while its label object is named "GraphicsText".
			o.GracphisText = Label("GraphicsText", t);
			o.FemaleImg = Img("FemaleUniform", t);
			o.MaleImg = Img("MaleUniform", t);
		});
	}

	static void BuildHowToPlay()
	{
		Transform t = Obj("Introduction").transform;
		Labels(Add<Introduction>(t.gameObject), t, "Text1", "Text2");
	}

	static void BuildMission()
	{
		Transform t = Obj("SelectMission").transform;
		GameObject list = Obj("MissionTexts", t);
		var texts = new Text[3];
		// Three labels, Mission0 to Mission2, are created under MissionTexts.
		for (int i = 0; i < texts.Length; i++) texts[i] = Label("Mission" + i, list.transform, "Mission " + i);
		// The list is deactivated before SelectMission is added, so it starts hidden.
		list.SetActive(false);
		Add<SelectMission>(t.gameObject, m => { m.textdata = Label("MissionText", t); m.textList = texts; });
	}
}
