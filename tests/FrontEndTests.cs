// The front end (jobs 2-8): the title's starts, how-to-play, options, mission select, game clear, the character editors
// and the save slots, run from the boot scene through the host's builders and commands.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the host from the boot scene and checks both its printed output and the static
/// SaveData and SaveManager state. That state outlives a test, so tests that depend on it set it
/// first or reset it at the end.
/// </summary>
public class FrontEndTests
{
	const string Window = "window: 1820x1024, 60 fps\n";

	/// <summary>Boots to the title, then runs the commands.</summary>
	static string FromTitle(params string[] commands)
	{
		// One second of waiting lets the title show before the commands run. Carriage returns are
		// stripped so the expected text can use plain newlines.
		return Play.Run(Scenes.Boot, new[] { "wait 1" }.Concat(commands).ToArray()).Replace("\r", "");
	}

	static void Before(string output, string first, string then)
	{
		// Passes when the first occurrence of first comes before the last occurrence of then, so
		// an earlier match of then does not fail it. The message names both strings.
		Assert.True(output.IndexOf(first) >= 0 && output.IndexOf(first) < output.LastIndexOf(then), first + " before " + then);
	}

	/// <summary>A fresh save folder, slot 0 shown first, as on a first start.</summary>
	static void FirstStart()
	{
		Play.NewSaveFolder();
		// SaveDisplay keeps the slot it shows in a private static field that survives from test to
		// test, so it is put back to 0 by reflection.
		typeof(SaveDisplay).GetField("m_Index", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
	}

	static SaveManager.GameData Slot(int slot)
	{
		// The result is read through the shared SaveManager.m_data, so it shows the slot that was
		// loaded last.
		SaveManager.Load(slot);
		return SaveManager.m_data;
	}

	static void WriteSlot(int slot, string female, int hair)
	{
		// Init comes first, so only the female name and hair number are set by hand before the
		// slot is written.
		SaveManager.Init();
		SaveManager.m_data.FemaleName = female;
		SaveManager.m_data.Female_HairNo = hair;
		SaveManager.Save(slot);
	}

	[Fact]
	public void TappingTheBoyStartsAFreeGameAsABoyThroughTheLoadingScreen()
	{
		FirstStart();
		// The mode is set to 1 first, so the later check for 0 proves that tapping the boy reset
		// it.
		SaveData.GameMode = 1;
		string o = FromTitle("tap Boy", "wait 1.5");
		// The title must come before the loading scene, and Interstitial must be printed straight
		// after the loading scene starts.
		Before(o, "scene: title", "scene: load\nInterstitial\n");
		Before(o, "scene: load", "scene: world");
		Assert.Equal(0, SaveData.GameMode);
		Assert.Equal(1, SaveData.GenderNo);
	}

	[Fact]
	public void HowToPlayShowsEachControlAndBackGoesToTheTitle()
	{
		string o = FromTitle("click HowToPlayButton", "wait 0.1", "click Introduction OnClick_B", "screen",
			"click Introduction OnClick_L", "screen", "click Introduction OnClick_Back", "wait 0.1");
		Assert.Contains("Text1: 3. B Button\nText2: Grab human / Pick up item\n", o);
		Assert.Contains("Text1: 7. L Button\nText2: Change Action\n", o);
		Assert.EndsWith("scene: title\n", o);
	}

	[Fact]
	public void OptionsShowEachSettingWrapTheirRangesAndOpenAnEditorThatComesBack()
	{
		// The starting values put each setting at an edge of its range. One Prev from male uniform
		// 0 must show 11, one Next from female uniform 17 must show 0, and one Next from language
		// 1 must show 0.
		SaveData.GraphicsNo = 1;
		SaveData.LanguageNo = 1;
		SaveData.StudentCostumeNo_Male = 0;
		SaveData.StudentCostumeNo_Female = 17;
		string o = FromTitle("click OptionButton", "wait 0.1", "click Options OnBgmButton", "click Options OnGraphicSub",
			"click Options OnGraphicSub", "click Options LanguageNext", "click Options CostumeMalePrev", "click Options CostumeFemaleNext",
			"screen", "click Options FemaleEdit", "wait 0.1", "click FemaleSelect GotoHome", "wait 0.1", "screen", "click Options GotoHome", "wait 0.1");
		Assert.Contains("BgmButton: [BGM Off]\nSeButton: [SE On]\n", o);
		Assert.Contains("GraphicsText: High\n", o);
		Assert.Contains("LanguageButton: [Language 0]\n", o);
		Assert.Contains("FemaleUniform: [Female Uniform 0]\nMaleUniform: [Male Uniform 11]\n", o);
		// After the girl editor's GotoHome, the options screen must come back still showing
		// language 0 and BGM off, so the choices outlive the trip.
		Before(o, "scene: creategirl", "scene: options\n" + Window + "LanguageButton: [Language 0]\nBgmButton: [BGM Off]");
		Assert.EndsWith("scene: title\n", o);
		// The BGM flag is static, so it is cleared here to keep later tests from inheriting it.
		Assert.True(SaveData.bBgmOffFlag);
		SaveData.bBgmOffFlag = false;
	}

	[Fact]
	public void MissionSelectShowsTheChosenMissionAndKeepsItForTheNextVisit()
	{
		string o = FromTitle("click MissionButton", "wait 0.1", "click SelectMission OnSelect 2", "click SelectMission GotoBack", "wait 0.1",
			"click MissionButton", "wait 0.1", "screen");
		// Opening the mission screen a second time must still show Mission 2.
		Before(o, "scene: title", "scene: mission\n" + Window + "MissionText: Mission 2\n");
	}

	[Fact]
	public void GameClearSavesTheFlagsAndThePadLeavesForMainOrTheTitle()
	{
		FirstStart();
		// Boots to the title first; the game-clear scene is then started on its own by Play.Run.
		FromTitle();
		// The flag is set before the scene so the saved array can show it was written. It is
		// cleared at the end because SaveData is static.
		SaveData.bClearMission[3] = true;
		Assert.Contains("scene: main", Play.Run("gameclear", "wait 0.1", "press win_A", "wait 0.1"));
		Assert.True(Load.LoadBoolArray("bClearMission")[3]);
		Assert.EndsWith("scene: title\n", Play.Run("gameclear", "wait 0.1", "press win_B", "wait 0.1").Replace("\r", ""));
		SaveData.bClearMission[3] = false;
	}

	[Fact]
	public void TheTitlesEditorDressesTheModelAndGoesBackWithoutTouchingASlot()
	{
		FirstStart();
		string o = FromTitle("tap GirlEdit", "wait 0.1", "click FemaleSelect SetColor 5", "click FemaleSelect SetHair 27",
			"click FemaleSelect SetCostume 6", "wait 0.1", "click FemaleSelect SetMegane 3", "click FemaleSelect SetFace 4", "wait 0.1");
		// The tuple order is hair, hair colour, costume, MeganeNo and face. SetColor 5 is expected
		// to give colour number 1.
		Assert.Equal((27, 1, 6, 3, 4), (SaveData.HairNo_Female, SaveData.HairColorNo_Female, SaveData.CostumeNo_Female, SaveData.MeganeNo_Female, SaveData.FaceNo_Female));
		GameObject girl = GameObject.Find("Girl");
		PlayerBoneHead head = girl.GetComponentInChildren<PlayerBoneHead>();
		// The head's parent is the costume model, so its name starts with the costume number set
		// above. The hair and MeganeObj are clones of the chosen parts.
		Assert.StartsWith("FemaleModel 6", head.transform.parent.name);
		Assert.Equal(("Hair 27(Clone)", "Part 3(Clone)"), (head.HairObj.name, head.MeganeObj.name));
		// The hair's first material must take the palette colour at index 1, which is the colour
		// number checked above.
		Assert.Equal(head.HairColor[1].color, head.HairObj.GetComponent<Renderer>().materials[0].color);
		Assert.Equal("Face 4", girl.GetComponentInChildren<FaceTextureChange>().GetComponent<Renderer>().materials[0].mainTexture.name);
		// A second boot checks the editor's own way back: GotoHome must end in the title, and slot
		// 0 must still have no game file.
		o = Play.Run(Scenes.Boot, "wait 1", "tap GirlEdit", "wait 0.1", "click FemaleSelect GotoHome", "wait 0.1");
		Assert.EndsWith("scene: creategirl\nad: AdMob banner at Top\nsound: decide\nad: AdMob banner hidden\nad: AdMob banner hidden\nscene: title\n", o.Replace("\r", ""));
		Assert.False(SaveManager.IsGameFile(0));
	}

	[Fact]
	public void ARewardedVideoUnlocksTheChosenItemOnceAndItsCoverStaysHiddenNextTime()
	{
		FirstStart();
		// Megane 1 is picked and then left through ExitVideoCanvas. Uniform 5 and hair 2 are then
		// picked before the video starts, and the checks below expect only uniform 5 to be
		// unlocked.
		FromTitle("tap BoyEdit", "wait 0.1", "click MaleSelect SelectLockMegane 1", "click MaleSelect ExitVideoCanvas", "wait 0.1",
			"click MaleSelect SelectLockUniform 5", "click MaleSelect SelectLockHair 2", "screen", "click MaleSelect StartVideo", "wait 0.1");
		Assert.True(SaveData.bUnlockMaleUniform[5]);
		Assert.False(SaveData.bUnlockMaleMegane[1] || SaveData.bUnlockMaleHair[2] || AdmobController.bRewardEnd);
		Assert.Null(GameObject.Find("VideoCanvasCostume"));
		Assert.True(Load.LoadBoolArray("MaleUniform")[5]);

		// Clearing the in-memory flag and reopening the editor shows the unlock is read back from
		// the save. Only cover 5 disappears; cover 4 and megane cover 1 stay.
		SaveData.bUnlockMaleUniform[5] = false;
		FromTitle("tap BoyEdit", "wait 0.1");
		Assert.True(SaveData.bUnlockMaleUniform[5]);
		Assert.Null(GameObject.Find("UniformLock5"));
		Assert.NotNull(GameObject.Find("UniformLock4"));
		Assert.NotNull(GameObject.Find("MeganeLock1"));
	}

	[Fact]
	public void ANewSlotGoesThroughBothEditorsWithDefaultNamesAndStartsItsGameInMode1()
	{
		FirstStart();
		// CreateFile false makes a slot with bFemale false, and the female name is left empty.
		// InputNameOK then leads through the girl editor and the boy editor, in that order, to
		// savemain.
		string o = FromTitle("click SaveButton", "wait 0.1", "click SaveDisplay CreateFile false", "click SaveDisplay OnClickUniform",
			"type NameFemale", "type NameMale Ken Mori", "click SaveDisplay InputNameOK", "wait 0.1",
			"click FemaleSelect SetHair 12", "click FemaleSelect GotoHome", "wait 0.1",
			"click MaleSelect SetHair 3", "click MaleSelect GotoHome", "wait 0.5", "screen", "click StartButton", "wait 1.5");
		Before(o, "scene: creategirl", "scene: createboy");
		Before(o, "scene: createboy", "scene: savemain\n" + Window + "FileText: FILE: 0\n");
		// The empty female field falls back to the default name.
		Assert.Contains("FemaleText: Female = Hina Aoki\nMaleText: Male = Ken Mori\n", o);
		Before(o, "FemaleText", "scene: load\nInterstitial\n");
		Before(o, "scene: load", "scene: world");
		// A slot game starts in mode 1. Because bFemale is false, the player is the boy, gender 1.
		Assert.Equal(1, SaveData.GameMode);
		Assert.Equal(1, SaveData.GenderNo);
		SaveManager.GameData d = Slot(0);
		Assert.Equal(("Hina Aoki", "Ken Mori", false, 12, 3), (d.FemaleName, d.MaleName, d.bFemale, d.Female_HairNo, d.Male_HairNo));

		// Hair is reset so that opening the save screen, which shows slot 0, must load 12 back
		// into SaveData.
		SaveData.HairNo_Female = 0;
		o = FromTitle("click SaveButton", "wait 0.5", "screen");
		Assert.Contains("FemaleText: Female = Hina Aoki\n", o);
		Assert.Equal(12, SaveData.HairNo_Female);
	}

	[Fact]
	public void TheUniformChoiceWrapsWithin1To4AndGoesToEveryStudent()
	{
		FirstStart();
		// Two Back steps on the female uniform must end on 4 and three Forward steps on the male
		// uniform must end on 1, so the choice wraps at both ends of 1 to 4.
		string o = FromTitle("click SaveButton", "wait 0.1", "click SaveDisplay CreateFile true",
			"click SaveDisplay OnClickFemaleUniformMove false", "click SaveDisplay OnClickFemaleUniformMove false",
			"click SaveDisplay OnClickMaleUniformMove true", "click SaveDisplay OnClickMaleUniformMove true", "click SaveDisplay OnClickMaleUniformMove true",
			"screen", "click SaveDisplay OnClickUniform", "screen");
		Assert.Contains("FemaleImg: [Female Uniform 4]\nMaleImg: [Male Uniform 1]\n", o);
		Assert.Contains("NameFemale: Hina Aoki\nNameMale: Sora Aoki\n", o);
		Assert.True(SaveManager.m_data.bFemale);
		// OnClickUniform writes the chosen uniform into every entry of both student costume
		// arrays.
		Assert.All(SaveManager.m_data.StudentCostumeFemale, c => Assert.Equal(4, c));
		Assert.All(SaveManager.m_data.StudentCostumeMale, c => Assert.Equal(1, c));
	}

	[Fact]
	public void SlotsBrowseUpTo9DeleteAndBackRestoresTheLookOfTheTitle()
	{
		FirstStart();
		// Slot 9 holds a game while the title look has hair 11, so browsing can show Mei and Back
		// must restore 11.
		WriteSlot(9, "Mei", 3);
		SaveData.HairNo_Female = 11;
		// Ten Next clicks from slot 0 must stop at 9, where the Next button no longer exists. Slot
		// 9 is then deleted and Back returns to the title.
		string o = FromTitle(new[] { "click SaveButton", "wait 0.1" }.Concat(Enumerable.Repeat("click SaveDisplay Next", 10))
			.Concat(new[] { "wait 0.5", "screen", "where NextButton", "click SaveDisplay OnClickDeleteDisp true", "click SaveDisplay Delete", "screen",
				"click SaveDisplay OnClickBack", "wait 0.1" }).ToArray());
		Assert.Contains("FileText: FILE: 9\nSaveTimeText: ", o);
		Assert.Contains("FemaleText: Female = Mei\n", o);
		Assert.Contains("no object NextButton", o);
		Assert.Contains("FileText: FILE: 9\nSaveTimeText: NO DATA\n", o);
		Assert.False(SaveManager.IsGameFile(9));
		Assert.EndsWith("scene: title\n", o);
		Assert.Equal(11, SaveData.HairNo_Female);
	}

	[Fact]
	public void EditingASlotsCharacterOrGenderWritesTheSlot()
	{
		FirstStart();
		WriteSlot(0, "Mei", 3);
		// Both the gender change and the editor's hair choice must reach slot 0's file without a
		// separate save, while the name written by WriteSlot stays.
		FromTitle("click SaveButton", "wait 0.5", "click SaveDisplay OnClickGenderChange", "click SaveDisplay OnClickFemaleEdit", "wait 0.1",
			"click FemaleSelect SetHair 6", "click FemaleSelect GotoHome", "wait 0.1");
		SaveManager.GameData d = Slot(0);
		Assert.Equal(("Mei", false, 6), (d.FemaleName, d.bFemale, d.Female_HairNo));
	}
}
