// The school world (jobs 9-17, 26, 27, 29): the day clock, the player and camera, the pause menu, saving a slot game,
// the phone, talking, money, items, doors, photo mode and x-ray, effects and notices, run in the "world" scene from the
// user's commands; then the rules they rest on.
using System;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class WorldTests
{
	/// <summary>
	/// The player and the world's spawn point, used as the reference for positions and heights.
	/// </summary>
	static TPSPlayer Me => VariableMgr.PlayerScript;
	static Vector3 Spawn => Scenes.WorldSpawn;

	/// <summary>
	/// A free game (mode 0, a girl of the default look) in the world, then the commands (Play.Then).
	/// </summary>
	static string World(string script)
	{
		// World sets no new save folder, so a slot written earlier in the same test is still
		// there. Play.Run only makes a folder when none exists.
		SaveData.GameMode = 0;
		SaveData.GenderNo = 0;
		SaveData.WeponNo = 0;
		(SaveData.CostumeNo_Female, SaveData.HairNo_Female, SaveData.HatNo_Female, SaveData.MeganeNo_Female) = (2, 0, 8, 0);
		EditCanvas.Blood = true;
		// Random is seeded with 3, so runs in the world repeat.
		UnityEngine.Random.InitState(3);
		return Play.Run("world").Replace("\r", "") + Then(script);
	}

	/// <summary>Holds the left stick for the seconds given, then lets go.</summary>
	static string Walk(float x, float y, float seconds)
	{
		// Invariant formatting keeps a dot as the decimal mark whatever the culture, since Then
		// splits the line on spaces for the host. An extra tenth of a second follows the walk.
		return FormattableString.Invariant($"walk {x} {y} {seconds}\nwait 0.1");
	}

	/// <summary>Puts the player on the ground a unit west of the object, facing it.</summary>
	static void Before(string name)
	{
		Vector3 p = GameObject.Find(name).transform.position;
		// The player is put one unit toward -x from the object at spawn height. A yaw of 90 turns
		// the forward axis to +x, so the player faces the object.
		Me.transform.position = new Vector3(p.x - 1, Spawn.y, p.z);
		Me.transform.rotation = Quaternion.Euler(0, 90, 0);
	}

	[Fact]
	public void TheDayClockChimesAtEightFollowsTheTimeButtonsAndShowsOnTheHud()
	{
		string o = World("wait 2.5\nscreen");
		// Within 2.5 s the clock passes 8:00, printing the Defalut chime and setting the clock
		// hand angle to 240.
		Assert.Contains("SetTime=Defalut\n", o);
		Assert.Contains("ClockText: Time:8:00\n", o);
		Assert.Equal(GameMgr.State.Morning, GameMgr.GetTimeState());
		Assert.Equal(240f, Clock.HoursAngle.z);
		o = Then("click CanvasScript OnButtonTime12\nwait 0.6\nscreen");
		Assert.Equal(GameMgr.State.Lesson3, GameMgr.GetTimeState());
		Assert.Contains("ClockText: Time:11:48\n", o);
		// ToggleTimeFaster sets a day length of 4, OnWeather brings light rain, and within 1.2 s
		// the clock reaches lunch with its music.
		o = Then("click CanvasScript OnClickEditOpen\ntoggle ToggleTimeFaster on\nclick CanvasScript OnWeather\nwait 1.2\nscreen");
		Assert.Equal(GameMgr.State.Lunch, GameMgr.GetTimeState());
		Assert.Equal(4f, VariableMgr.uniStormScript.dayLength);
		Assert.Contains("music: CR2_First_Date_FULL_Loop\n", o);
		Assert.Contains("WeatherIcon: [LightRainWeatherIcon]\n", o);
	}

	[Fact]
	public void PeriodsChangeOnlyOnTheirMinutesAndATimeSkipGoesByTheHour()
	{
		World("wait 0.6");
		UniStormMobileWeatherSystem_C clock = VariableMgr.uniStormScript;
		var chimes = new (int h, int m, GameMgr.State state, string music)[] {
			(8, 50, GameMgr.State.Attendance, "CR_Afternoon-Tea-Short_Loop"), (9, 0, GameMgr.State.Lesson1, "CR_Afternoon Tea - FULL_Loop"),
			(11, 50, GameMgr.State.Lunch, "CR2_First_Date_FULL_Loop"), (14, 50, GameMgr.State.HomeRoom, ""),
			(15, 0, GameMgr.State.Club, "CR2_Beautiful_Day_FULL_Loop"), (17, 0, GameMgr.State.ReturnHome, "CR2_Missing_You_FULL_Loop") };
		foreach (var c in chimes)
		{
			// startTime is a fraction of the day set 0.05 minutes before each chime. For 8:50 it
			// is (530 - 0.05) / 1440, about 0.36802. A 0.02 s wait must keep the period, and 0.5 s
			// must change it and play that period's music.
			clock.startTime = (c.h * 60 + c.m - 0.05f) / 1440f;
			GameMgr.State before = GameMgr.GetTimeState();
			Then("wait 0.02");
			Assert.Equal(before, GameMgr.GetTimeState());
			string o = Then("wait 0.5");
			Assert.Equal(c.state, GameMgr.GetTimeState());
			Assert.Equal(c.music, Regex.Match(o, "music: (.*)\n").Groups[1].Value);
		}
		// A start time of 720.5 / 1440 sets the clock just past noon, but the period stays
		// ReturnHome because periods change only on their own minutes.
		clock.startTime = (12 * 60 + 0.5f) / 1440f;
		Then("wait 0.5");
		Assert.Equal(GameMgr.State.ReturnHome, GameMgr.GetTimeState());
		Then("click CanvasScript OnButtonTime8\nwait 0.6");
		// OnButtonTime8 leaves hourCounter at 7 and the period at Defalut.
		Assert.Equal((7, GameMgr.State.Defalut), (clock.hourCounter, GameMgr.GetTimeState()));
		clock.startTime = (8 * 60 + 55) / 1440f;
		// ChangeTime at 8:55 (535 / 1440) gives Morning rather than Attendance, which chimes at
		// 8:50, so the period is picked by the hour alone.
		Then("click CanvasScript ChangeTime");
		Assert.Equal(GameMgr.State.Morning, GameMgr.GetTimeState());
	}

	[Fact]
	public void ThePadWalksJumpsCrouchesAndTheRightStickTurnsTheCamera()
	{
		string o = World(Walk(0, 1, 0.5f) + "\nwhere Player\npush win_A\nwhere Player\nwait 1.5\npush win_X");
		// The half-second walk ends at z 11.28, and just after the A push the player is above 1 in
		// y.
		Assert.Contains("Player: position (-52.15, 0.68, 11.28)", o);
		Assert.Contains("Player: position (-52.15, 1.", o);
		Assert.Equal(Spawn.y, Me.transform.position.y, 3);
		Assert.True(Me.GetAnimState().IsName("Base Layer.crouch"));
		Then(Walk(0, 1, 0.5f) + "\npush win_X\npress win_L\naxis win_Vertical 1\nwait 0.5\naxis win_Vertical 0\nrelease win_L\nwait 0.1");
		// The z of 11.28 is where the first walk ended. The second walk adds 1.2 and the move with
		// L held adds 3, so z must be 15.48 to one decimal.
		Assert.Equal(11.28f + 1.2f + 3f, Me.transform.position.z, 1);
		Then("axis win_RightX 1\nwait 0.75\naxis win_RightX 0\n" + Walk(0, 1, 0.5f));
		// Turning the camera for 0.75 s makes the next forward walk move the player about 3 along
		// +x.
		Assert.Equal(Spawn.x + 3f, Me.transform.position.x, 0);
		OrbitCam cam = Camera.main.GetComponent<OrbitCam>();
		Then("click CanvasScript ChangeCameraMode\nwait 1");
		// The first camera-mode change gives a distance of 5, and two more give 1.
		Assert.Equal(5f, cam.Distance);
		Assert.Equal(5f, Vector3.Distance(cam.transform.position, Me.m_CameraMode.TargetObj.transform.position), 2);
		Then("click CanvasScript ChangeCameraMode\nclick CanvasScript ChangeCameraMode\nwait 1");
		Assert.Equal(1f, cam.Distance);
	}

	[Fact]
	public void ThePauseMenuStopsTimeAndItsSettingsAndLookButtonsTakeEffect()
	{
		string o = World("wait 0.6\nclick CanvasScript OnClockStop\nwait 2\nscreen\npush win_A\nwait 0.1\nscreen");
		Assert.Contains("PauseTitle: PAUSE", o);
		// Two seconds of pause leave startTime unchanged to three decimals.
		Assert.Equal(Scenes.WorldStartTime, VariableMgr.uniStormScript.startTime, 3);
		// After A, the last screen dump has no pause title, so A closes the menu.
		Assert.DoesNotContain("PauseTitle", o.Substring(o.LastIndexOf("scene: world")));
		o = Then("click CanvasScript OnClickEditOpen\ntoggle ToggleBlood off\ntoggle ToggleFast on\ntoggle ToggleSuperJump on\nscreen\n" +
			"click CanvasScript OnEditClose\nclick CanvasScript ChangeHair\nclick CanvasScript ChangeHeadAccessory\nwait 1\npush win_A\nwait 0.2");
		Assert.Contains("ToggleBlood: off\n", o);
		Assert.False(EditCanvas.Blood);
		Assert.Equal(2f, Time.timeScale);
		Assert.True(Me.transform.position.y > Spawn.y + 2f);
		// ChangeHair moves hair 0 to 1, and ChangeHeadAccessory moves hat 8 to 9.
		Assert.Equal((1, 9), (SaveData.HairNo_Female, SaveData.HatNo_Female));
		Assert.Equal("NoBoneHair 1(Clone)", Me.GetComponentInChildren<PlayerBoneHead>().HairObj.name);
		Assert.Contains("scene: world", Then("click CanvasScript OnClockRestart\nwait 0.1"));
		Assert.Contains("scene: title", Then("click CanvasScript OnClockTitle\nwait 0.1"));
		// A new world run checks that OnClickExit asks the runtime to quit.
		World("click CanvasScript OnClickExit");
		Assert.True(Runtime.QuitRequested);
	}

	[Fact]
	public void ASlotGameSavedFromTheMenuStartsAgainWhereItWasLeft()
	{
		Play.NewSaveFolder();
		// Saving an initialised slot 2 first means a slot file exists before the games start.
		SaveManager.Init();
		SaveManager.Save(2);
		World("wait 0.1\nclick CanvasScript OnClickSaveButton");
		// In a free game, mode 0, the save button writes no slot 0.
		Assert.False(SaveManager.IsGameFile(0));
		SaveData.HairNo_Female = 0;
		SaveData.GameMode = 1;
		Play.Run("world");
		// The slot game picks up the sword, changes hair and jumps the clock, then saves from the
		// menu.
		string o = Then(Walk(1, 0, 0.3f) + "\npush win_B\nwait 0.8\nclick CanvasScript ChangeHair\nclick CanvasScript OnButtonTime12\nwait 0.6\n" +
			"click CanvasScript OnClickSaveButton\nwait 0.2\nscreen");
		Assert.Contains("SaveButton: Save\n", o);
		Assert.Contains("SavedNotice(Clone): SAVED\n", o);
		Vector3 left = Me.transform.position;
		SaveManager.Load(2);
		// Loading slot 2 shows the menu save went there, with hour 11, weapon 1 and hair 1.
		Assert.Equal((11, 1, 1), (SaveManager.m_data.DayHour, SaveManager.m_data.WeaponNo, SaveManager.m_data.Female_HairNo));

		// WeponNo is cleared so that a restart must take the weapon from the slot.
		SaveData.WeponNo = 0;
		o = Play.Run("world", "wait 1", "screen");
		Near(left, Me.transform.position, 0.05f);
		Assert.Equal(1, Me.WeponNo);
		Assert.Contains("ClockText: Time:11:4", o);
		Assert.Contains("XText: (X) Attack\n", o);
		// A minute of play counts once, however often the game is saved.
		Then("wait 61\nclick CanvasScript OnClickSaveButton\nwait 0.2\nclick CanvasScript OnClickSaveButton\nwait 0.2");
		SaveManager.Load(2);
		// PlayTime is 1 after two saves more than a minute apart.
		Assert.Equal(1, SaveManager.m_data.PlayTime);
		// GameMode is static and is set back to 0 for later tests.
		SaveData.GameMode = 0;
	}

	[Fact]
	public void ThePhoneListsTheStudentsShowsTheMoneyAndClosesIntoPhotoMode()
	{
		string o = World("wait 0.1\nclick CanvasScript CreatePhone\nclick CanvasScript CreatePhone\nwait 0.5\nscreen\nclick Phone OnClickPhone\nclick Phone OnClick 5\nscreen");
		// Calling CreatePhone twice still leaves a single list of scroll buttons.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<ScrollButton>());
		Assert.Contains("MoneyText: 0 YEN\n", o);
		Assert.DoesNotContain("PhoneSaveButton", o);
		// Student names in the list and in the detail text come from VariableMgr.StudentDataList.
		Assert.Contains("Label:   100: " + VariableMgr.StudentDataList[100].Name, o);
		Assert.Contains("StudentText: 5: " + VariableMgr.StudentDataList[5].Name + " (NONE)\n", o);
		// Two Backs leave the phone's menu, and the camera button then opens photo mode, in which
		// X takes a screen shot.
		o = Then("click Phone OnClickBack\nclick Phone OnClickBack\nwait 0.1\nscreen\nclick Phone OnClickCamera\nwait 1\nscreen");
		Assert.Contains("PhoneButton: Students\n", o);
		Assert.Contains("XText: (X) Screen Shot\n", o);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<ScrollButton>());
		Assert.True(Me.bCameraFlag);
	}

	[Fact]
	public void TalkingToTheClerkOpensHerMenuAndByeEndsIt()
	{
		// Walking down for 3.95 s reaches the clerk. Y opens her menu and A, Bye, must close the
		// talk.
		string o = World("wait 0.1\n" + Walk(0, -1, 3.95f) + "\nscreen\npush win_Y\nwait 0.5\nscreen\npush win_A\nwait 0.6");
		Assert.Contains("TalkName: (Y) Candy [Store Clerk]\n", o);
		Assert.Contains("TalkA: (A) Bye\nTalkB: (B) Stop\nTalkX: (X) Uniform Gift 500 YEN\nTalkY: (Y) Perfume 1000 YEN\n", o);
		Assert.False(Me.talkui.IsActive());
		Assert.False(Me.IsTalk());
	}

	[Fact]
	public void TheRegisterPaysTheMachineSellsAndTheClerkSellsGiftsOrSaysNoMoney()
	{
		// With no money, the machine says NO MONEY. Paying at the register then gives money of at
		// least 200.
		string o = World("wait 0.1\n" + Walk(0, 1, 0.35f) + "\npush win_Y\nwait 0.1\nscreen\n" + Walk(0, -1, 1.1f) + "\npush win_Y\npush win_Y\nwait 0.1\nscreen");
		Assert.Contains("TextEff(Clone): NO MONEY\n", o);
		int money = SaveManager.m_data.Money;
		Assert.True(money >= 200 && o.Contains("TextEff(Clone): +"));
		o = Then(Walk(0, 1, 1.1f) + "\npush win_Y\nwait 0.1\nscreen");
		// Buying from the machine takes 100 and drops a Juice.
		Assert.Contains("TextEff(Clone): -100 YEN\n", o);
		Assert.Equal(money - 100, SaveManager.m_data.Money);
		Assert.NotNull(GameObject.Find("Juice(Clone)"));
		// The player is put 0.4 along +z from the clerk with 700 yen.
		Me.transform.position = GameObject.Find("StoreClerk").transform.position + new Vector3(0, 0, 0.4f);
		SaveManager.m_data.Money = 700;
		o = Then("wait 0.1\npush win_Y\nwait 0.3\npush win_Y\nwait 0.2\nscreen");
		Assert.Contains("TextEff(Clone): NO MONEY\n", o);
		Assert.Equal(0, SaveManager.m_data.Money);
		SaveManager.m_data.Money = 700;
		// Stepping 5 away and back lets the next Y open a new talk with the clerk.
		Me.transform.position += new Vector3(0, 0, 5);
		Then("wait 0.1");
		Me.transform.position -= new Vector3(0, 0, 5);
		o = Then("wait 0.1\npush win_Y\nwait 0.3\npush win_X\nwait 0.2\nscreen");
		Assert.Contains("TextEff(Clone): -500 YEN\n", o);
		// Buying the uniform gift for 500 from 700 leaves 200 and sets the gift as weapon 17.
		Assert.Equal((200, 17, (int)PlayerWeapon.EGift.eGift_Uniform), (SaveManager.m_data.Money, SaveData.WeponNo, Me.GiftNo));
	}

	[Fact]
	public void MoneyStopsAt999900()
	{
		World("wait 0.1");
		SaveManager.m_data.Money = 999000;
		// 999000 + 5000 is capped at 999900, and AddMoney still returns true.
		Assert.True(VariableMgr.gameMgr.AddMoney(5000));
		Assert.Equal(999900, SaveManager.m_data.Money);
	}

	[Fact]
	public void ItemsArePickedUpUsedAndDropped()
	{
		string o = World("wait 0.1\n" + Walk(1, 0, 0.3f) + "\nscreen\npush win_B\nwait 0.8\nscreen\n" + Walk(-1, 0, 0.3f) + "\n" + Walk(0, 1, 0.35f) + "\npush win_X\nwait 0.6");
		Assert.Contains("BText: (B) Pick Up\n", o);
		Assert.Contains("XText: (X) Attack\n", o);
		Assert.Equal(1, SaveData.WeponNo);
		// The picked-up sword leaves the scene, and the juice comes from the machine walk that
		// follows.
		Assert.Null(GameObject.Find("Sword"));
		Assert.NotNull(GameObject.Find("Juice(Clone)"));
		Then("push win_B\nwait 0.1");
		// B drops the weapon, which clears both weapon numbers and spawns Item1(Clone).
		Assert.Equal((0, 0), (Me.WeponNo, SaveData.WeponNo));
		Assert.NotNull(GameObject.Find("Item1(Clone)"));

		Before("Shovel");
		Then("wait 0.1\npush win_B\nwait 0.8");
		Assert.Equal(2, Me.WeponNo);
		Before("DigSpot");
		// Digging with the shovel shows DigState2, and B afterwards hides the dig spot's second
		// child.
		o = Then("wait 0.1\npush win_X\nwait 0.6\nwhere DigState2\npush win_B");
		Assert.Contains("DigState2: position", o);
		Assert.False(GameObject.Find("DigSpot").transform.GetChild(1).gameObject.activeSelf);
		Before("RocketDrink");
		Then("wait 0.1\npush win_B\nwait 0.8\npush win_X\nwait 1.5");
		// Drinking the rocket drink scales the player to 1.62.
		Assert.Equal(1.62f, Me.transform.localScale.x, 2);
	}

	[Fact]
	public void DoorsOpenForThePlayerAndCloseBehind()
	{
		string o = World("wait 0.1\n" + Walk(-1, 0, 0.6f) + "\nwait 0.4\nwhere SlidingDoorLeaf\n" + Walk(-1, 0, 0.6f) + "\nwait 1.2\nwhere SlidingDoorLeaf");
		// The sliding leaf moves 1.5 in z between the two checks, from 9.78 to 8.28.
		Assert.Contains("SlidingDoorLeaf: position (-56.15, 1.68, 9.78)", o);
		Assert.Contains("SlidingDoorLeaf: position (-56.15, 1.68, 8.28)", o);
		o = Then("wait 0.1\n" + Walk(-1, 0, 0.85f) + "\nwait 0.4\nwhere SwingDoorLeaf");
		// The swing door ends turned to 270 degrees of yaw.
		Assert.Contains("SwingDoorLeaf: position (-64.15, 1.68, 8.28) rotation (0.00, 270.00, 0.00)", o);
		Me.transform.position = GameObject.Find("HomeDoor").transform.position;
		Then("wait 0.1");
		Assert.True(GameObject.Find("HomeDoorLeaf").GetComponent<Animation>().IsPlaying("DoorOpen"));
		// It stays open while a cat is still inside.
		var cat = new GameObject("Cat") { tag = "Neko" };
		cat.AddComponent<BoxCollider>();
		cat.AddComponent<Rigidbody>().isKinematic = true;
		cat.transform.position = Me.transform.position;
		Then("wait 0.1");
		Me.transform.position = Spawn;
		Then("wait 0.1");
		Assert.False(GameObject.Find("HomeDoorLeaf").GetComponent<Animation>().IsPlaying("DoorClose"));
	}

	[Fact]
	public void PhotoModeShootsAndSharesAndRHoldsTheXRay()
	{
		// A photo is shot with X and shared. B leaves photo mode, and holding R turns the x-ray
		// on.
		string o = World("wait 0.1\nclick CanvasScript CreatePhone\nwait 0.1\nclick Phone OnClickCamera\npush win_X\nwait 0.3\nscreen\nclick Player OnClickShare\npush win_B\npress win_R\nwait 0.5");
		Assert.Contains("ShareButton: Share\n", o);
		Assert.False(Me.bCameraFlag);
		Assert.False(Me.ShareButton.activeSelf);
		SeeThroughSystem xray = Camera.main.GetComponent<SeeThroughSystem>();
		Assert.Equal((true, 1f), (xray.enabled, xray.transparency));
		Then("release win_R\nwait 0.5");
		// Releasing R turns the x-ray off, with its transparency back at 0.
		Assert.Equal((false, 0f), (xray.enabled, xray.transparency));
	}

	[Fact]
	public void EffectsNoticesAndMarkersComeAndGo()
	{
		string o = World("wait 0.1\n" + Walk(0, 1, 0.35f) + "\npush win_Y\nwait 1\nscreen\nwait 2.5\nscreen");
		Assert.Contains("TextEff(Clone): NO MONEY\n", o);
		// The NO MONEY effect is gone from the last screen dump 3.5 s later.
		Assert.DoesNotContain("NO MONEY", o.Substring(o.LastIndexOf("scene:")));
		VariableMgr.noticeUI.OnDispUI(0);
		VariableMgr.noticeUI.OnDispUI(0);
		VariableMgr.makerMgr.Add(0, Me.GetHeadTransform(), 0.5f);
		VariableMgr.effectMgr.OnBlowCollision("Player", Me.transform, 1f);
		VariableMgr.effectMgr.OnBloodSlash(Me.transform.position, Quaternion.identity);
		// Two OnDispUI(0) calls leave one saved notice on screen.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.name == "SavedNotice(Clone)");
		Assert.False(Me.IsDead());
		// The three objects are one blow collision, one exclamation marker and one particle from
		// the blood slash, and all three are gone within five seconds.
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<BlowCollision>().Length + UnityEngine.Object.FindObjectsOfType<ExclamationScript>().Length + UnityEngine.Object.FindObjectsOfType<PartilePoolAutoDelete>().Length);
		Then("wait 5");
		Assert.Equal(0, UnityEngine.Object.FindObjectsOfType<BlowCollision>().Length + UnityEngine.Object.FindObjectsOfType<ExclamationScript>().Length + UnityEngine.Object.FindObjectsOfType<PartilePoolAutoDelete>().Length);
		Assert.False(VariableMgr.noticeUI.IsActive());
	}
}
