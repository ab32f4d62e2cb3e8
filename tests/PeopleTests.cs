// The school's people (jobs 18-25, 28): the students' day, teachers, clubs, crime and bodies, police, game over, vehicles,
// the cat and hair physics, run in the "world" scene from the user's commands; then the rules they rest on.
using System.Linq;
using MelroNex;
using UnityEngine;
using Xunit;
using static Play;

public class PeopleTests
{
	/// <summary>
	/// Sword walks right for 0.3 s and pushes B, the same move that picks up the sword in
	/// WorldTests. BloodOff turns the blood toggle off in the edit canvas. Both are newline-joined
	/// scripts for Then, so they can be put in front of other commands.
	/// </summary>
	const string Sword = "walk 1 0 0.3\npush win_B\n", BloodOff = "wait 0.1\nclick CanvasScript OnClickEditOpen\ntoggle ToggleBlood off\nclick CanvasScript OnEditClose\n";

	static TPSPlayer Me => VariableMgr.PlayerScript;

	/// <summary>A free game as a girl in a fresh save folder, starting at 7:59 with the people coming to school, then the commands (Play.Then).</summary>
	static string World(string script, int mode = 0)
	{
		// Each run gets a new save folder and fixed globals. Random is seeded with 1, so arrivals
		// and other random choices repeat from run to run.
		Play.NewSaveFolder();
		SaveData.GameMode = mode;
		SaveData.GenderNo = 0;
		SaveData.WeponNo = 0;
		SaveData.CostumeNo_Female = 2;
		EditCanvas.Blood = true;
		EditCanvas.bHairPhysics = false;
		// The mode parameter is 0 except in the kill-flag test, which passes 1 so the world starts
		// as a slot game with flags already in SaveManager.m_data.
		UnityEngine.Random.InitState(1);
		return Play.Run("world").Replace("\r", "") + Then(script);
	}

	/// <summary>
	/// Returns null once the student has left or been killed, which the tests use to check for
	/// removal.
	/// </summary>
	static GirlAI Student(int i) => UnityEngine.Object.FindObjectsOfType<GirlAI>().FirstOrDefault(g => g.GetIndex() == i);
	static SenseiAI Sensei(int i) => UnityEngine.Object.FindObjectsOfType<SenseiAI>().FirstOrDefault(g => g.GetIndex() == i);
	static Vector3 At(string name) => Host.Find(name).transform.position;
	/// <summary>
	/// Reads the private field named state by reflection. If a component has no such field,
	/// GetField returns null and GetValue throws.
	/// </summary>
	static object State(Component ai) => ai.GetType().GetField("state", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ai);

	[Fact]
	public void StudentsAndTeachersComeToSchoolOverTimeTakeTheirPlacesAndGoToLunch()
	{
		World("wait 3");
		// A first count between 1 and 100 shows that students arrive over time rather than all at
		// once.
		int first = VariableMgr.StudentCreateFlag.Count(f => f);
		Assert.InRange(first, 1, 100);
		Then("wait 5");
		// Eight seconds in, 107 create flags are set, student 7 sits at Seat7 and teacher 101 is
		// in StaffRoom101.
		Assert.Equal(107, VariableMgr.StudentCreateFlag.Count(f => f));
		Near(At("Seat7"), At("Student7"));
		Assert.True(GameObject.Find("Bag7").activeSelf);
		Assert.Equal(GirlAI.StateType.Morning, Student(0).GetState());
		Near(At("StaffRoom101"), At("Sensei101"));

		// OnButtonTime12 jumps the clock, and seven seconds later it must be lunch, with student 7
		// eating at a fixed spot.
		string o = Then("click CanvasScript OnButtonTime12\nwait 7\nwhere Student7");
		Assert.Equal(GameMgr.State.Lunch, GameMgr.GetTimeState());
		Assert.Contains("Student7: position (-34.40, 0.68, 6.00)", o);
		Assert.Equal(GirlAI.StateType.Eat, Student(7).GetState());
		Near(At("SenseiEat101"), At("Sensei101"));
		Assert.True(GameObject.Find("Bag7").activeSelf);
	}

	[Fact]
	public void AReportFetchesATeacherWhoFindsTheBodyAndPhonesThePolice()
	{
		// The player picks up the sword, waits, warps to spot 7, attacks with X and pushes B.
		World(BloodOff + Sword + "wait 12\nclick CanvasScript OnWarp 7\npush win_X\nwait 0.5\npush win_B\nwait 2");
		Assert.NotNull(Host.Find("Body1"));
		// Student 3 goes to report while student 4 stays in shock.
		Assert.Equal(GirlAI.StateType.ReportSensei, Student(3).GetState());
		Assert.Equal(GirlAI.StateType.Shock, Student(4).GetState());
		Then("wait 7");
		// First throws unless some teacher has reached the Phone state.
		SenseiAI teacher = UnityEngine.Object.FindObjectsOfType<SenseiAI>().First(s => State(s).ToString() == "Phone");
		Near(At("Body1"), teacher.transform.position, 1.5f);
		// The officer's GetShitaiNo must equal the calling teacher's index, which links the
		// officer to the caller.
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<KeisatsuAI>(), k => k.GetShitaiNo() == teacher.GetIndex());
		Vector3 before = At("Police1");
		Then("wait 1");
		// During one more second the officer must get closer to the body, and the player must stay
		// alive.
		Assert.True(Vector3.Distance(At("Police1"), At("Body1")) < Vector3.Distance(before, At("Body1")));
		Assert.False(Me.IsDead());
	}

	[Fact]
	public void TheClubLeaderStartsClubTimeWarpsTheMembersAndDressesThePlayer()
	{
		// The player warps to spot 4, talks with Y and joins with A, then waits four seconds for
		// club time.
		string o = World("wait 6\nclick CanvasScript OnWarp 4\nwait 0.3\nscreen\npush win_Y\nwait 0.3\nscreen\npush win_A\nwait 4\nscreen");
		Assert.Contains("TalkName: (Y) Swimming Club Leader\n", o);
		Assert.Contains("TalkA: (A) Join Club\n", o);
		Assert.Contains("ClockText: Time:15:0", o);
		Assert.Equal(GameMgr.State.Club, GameMgr.GetTimeState());
		Assert.Equal(0, SaveManager.m_data.ClubNo);
		// Joining club 0 puts the player in costume 11, and student 12 is warped to Club0_1 and
		// given costume 5.
		Assert.Equal(11, SaveData.CostumeNo_Female);
		Near(At("Club0_1"), At("Student12"));
		Assert.Equal(5, SaveManager.m_data.StudentCostumeFemale[12]);
	}

	[Fact]
	public void AKilledStudentBecomesABodyThatIsMoppedCarriedBurnedAndThePlayerWashes()
	{
		World(Sword + "wait 7\nclick CanvasScript OnWarp 8\npush win_X\nwait 1");
		GameObject body = Host.Find("Body99");
		// The killed student is removed, bKill is set, and a body takes her place at her seat,
		// keeping her hair 12.
		Assert.Null(Student(99));
		Assert.True(SaveManager.m_data.bKill[99]);
		Near(At("Seat99"), body.transform.position);
		Assert.EndsWith("Hair 12(Clone)", body.GetComponentInChildren<PlayerBoneHead>().HairObj.name);
		Assert.True(Me.IsBlood());
		Assert.True(GameObject.Find("BloodStain").activeSelf);

		// B, a step left and B again mop the blood stain.
		Then("push win_B\nwalk -1 0 0.2\npush win_B\nwait 1");
		Assert.Null(GameObject.Find("BloodStain"));
		// The body is picked up and carried along the route to the incinerator. The body's Hips
		// staying within 0.01 of the player shows it is carried.
		Then("push win_B\nwalk 1 0 0.2\npush win_B\nwait 0.3\nwalk 0 1 1\nwalk -1 0 1\nwalk 0 -1 3\nwalk -1 0 1.3\nwait 0.2");
		Vector3 hips = body.transform.Find("Hips").position;
		Near(Me.transform.position, hips, 0.01f);
		Assert.True(Vector3.Distance(At("Incinerator"), hips) < 1f);

		// Y and B burn the body. Fifteen seconds later Erasure=99 is printed, bErasure is set and
		// the body is gone.
		string o = Then("push win_Y\npush win_B\nwait 15");
		Assert.Contains("Erasure=99\n", o);
		Assert.True(SaveManager.m_data.bErasure[99]);
		Assert.Null(Host.Find("Body99"));
		// Warping to spot 11 puts the player in the shower, which washes the blood off.
		Then("click CanvasScript OnWarp 11\nwait 1.5");
		Assert.False(Me.IsBlood());
		Assert.True(GameObject.Find("ShowerWater").activeSelf);
	}

	[Fact]
	public void ACallBringsAnOfficerAndKillingItEndsTheAlertTheDayResumesAndStudentsCalmDown()
	{
		// The phone call brings officer 126, who is checked at a fixed spot after one second and
		// is next to the player three seconds after the call.
		string o = World(Sword + "wait 6\nclick CanvasScript OnWarp 6\nclick CanvasScript CreatePhone\nwait 0.5\nclick Phone OnClickPolice\nwait 1\nwhere Police126\nwait 2");
		Assert.Contains("Police126: position (-20.00, 0.68, -18.", o);
		Assert.True(VariableMgr.policeMgr.IsDiscovery());
		Assert.Contains("music: MM_NOSFX_full\n", o);
		Near(Me.transform.position, At("Police126"), 0.6f);
		// Student 7 is put in shock first, so calming her can be checked after the officer dies.
		Student(7).State_Shock();
		o = Then("push win_X\nwait 1");
		Assert.NotNull(Host.Find("Body127"));
		Assert.False(VariableMgr.policeMgr.IsDiscovery());
		// Killing the officer ends the alert, and SetTime=Morning shows the day clock resumed.
		Assert.Contains("SetTime=Morning\n", o);
		Assert.False(Student(7).IsShock());
		Then("wait 1");
		// One second later the music source has stopped.
		Assert.False(VariableMgr.bgmMgr.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void AnInsultedOfficerShootsThePlayerDeadAndContinueRevives()
	{
		// The player calls the police, then talks to officer 126 with Y and answers with A. Four
		// seconds later the game-over text is shown.
		string o = World("wait 6\nclick CanvasScript OnWarp 6\nclick CanvasScript CreatePhone\nwait 0.5\nclick Phone OnClickPolice\nwait 3\nscreen\npush win_Y\nwait 0.3\npush win_A\nwait 4\nscreen");
		Assert.Contains("TalkName: (Y) Police No.126\n", o);
		Assert.Contains("GameOverText: GAME OVER  (Y) Continue\n", o);
		Assert.True(Me.IsDead());
		// Y continues, which brings the player back to life and removes the game-over text.
		o = Then("push win_Y\nwait 1\nscreen");
		Assert.False(Me.IsDead());
		Assert.DoesNotContain("GAME OVER", o);
	}

	[Fact]
	public void TheCarRunsAStudentOverJumpsAndParksAndTheBikeIsRidden()
	{
		// Warping to spot 9 and pushing Y gets the player into the car.
		World("wait 9\nclick CanvasScript OnWarp 9\nwait 0.1\npush win_Y\nwait 0.2");
		Assert.True(Me.IsCar());
		// Driving forward for 0.8 s runs a student over, which leaves Body1, and A is pushed
		// before the car stops.
		Then("axis Vertical 1\nwait 0.8\naxis Vertical 0\nwait 0.2\npush win_A\nwait 1.3");
		Assert.NotNull(Host.Find("Body1"));
		Vector3 stop = At("CarRidden(Clone)");
		Then("push win_B\nwait 0.3");
		Assert.False(Me.IsCar());
		// Getting out with B leaves a parked Car where the ridden one stopped.
		Near(stop, At("Car(Clone)"));

		Then("click CanvasScript OnWarp 9\nwalk 1 0 0.1\nwait 0.1\npush win_Y\nwait 0.2\naxis Vertical 1\naxis Horizontal 1\nwait 1\naxis Vertical 0\naxis Horizontal 0");
		// On the bike the player is parented to BikeRidden(Clone).
		Assert.Equal(Me.transform.parent, GameObject.Find("BikeRidden(Clone)").transform);
	}

	[Fact]
	public void TheCatFollowsThePlayerWhenAsked()
	{
		// The player walks to the cat, talks with Y and asks with X, then walks down. The cat must
		// end three units further along z than the player.
		string o = World("wait 0.5\nwalk 1 -1 0.45\nwait 0.2\nscreen\npush win_Y\nwait 0.3\npush win_X\nwait 1\nwalk 0 -1 1\nwait 2");
		Assert.Contains("TalkName: (Y) Cat\n", o);
		Near(Me.transform.position + new Vector3(0f, 0f, 3f), At("Cat"), 0.1f);
		Assert.True(At("CatCam").z > At("Cat").z);
	}

	[Fact]
	public void AStudentAskedToFollowKeepsFollowingPastHerGreetingOrShockAndAFightEndsWithItsAnimation()
	{
		// The states are set directly through click commands on the student objects, then the
		// follow and gift states are set over them.
		World("wait 9\nclick CanvasScript OnWarp 7\nclick Student4 State_ToOhayou\nclick Student3 State_Shock\nwait 1\n" +
			"click Student4 State_FollowMe\nclick Student3 State_GotGift\nwait 4");
		Assert.Equal(GirlAI.StateType.FollowMe, Student(4).GetState());
		Assert.Equal(GirlAI.StateType.GotGift, Student(3).GetState());

		// Council student 7 fights an unarmed player only until the next frame.
		Assert.True(Student(7).State_Fight());
		Then("wait 0.1");
		Assert.False(Student(7).IsShock());
		// Once the fight ends, its animator flag is false again.
		Assert.False(Student(7).GetComponentInChildren<NpcModel>().GetAnimator().GetBool("bFight"));
	}

	[Fact]
	public void HairPhysicsSwingsThePonytailUnderGravityAndWind()
	{
		World("wait 0.1\nclick CanvasScript OnClickEditOpen\ntoggle ToggleHair on\nclick CanvasScript OnEditClose\nwait 1");
		// With hair physics on, the tip hangs more than 0.2 below the root.
		Assert.True(At("HairTip").y < At("HairRoot").y - 0.2f);
		Vector3 still = At("HairTip") - At("HairRoot");
		Then("click CanvasScript OnWarp 4\nwait 1");
		// After the warp, the tip's offset from the root must move more than 0.01 along x.
		Assert.True((At("HairTip") - At("HairRoot") - still).x > 0.01f);
	}

	[Fact]
	public void EachPeriodSendsStudentsAndTeachersToTheirPlacesAndHomeTimeSendsThemHomeForGood()
	{
		World("wait 9");
		// Each row gives the period to force, then the state expected for student 0, for student 7
		// at her seat and for teacher 101.
		var table = new (GameMgr.State period, GirlAI.StateType hall, GirlAI.StateType seat, string teacher)[]
		{
			(GameMgr.State.Attendance, GirlAI.StateType.GotoClass, GirlAI.StateType.GotoClass, "GotoClassRoom"),
			(GameMgr.State.Break2, GirlAI.StateType.Morning, GirlAI.StateType.GotoClass, "GotoClassRoom"),
			(GameMgr.State.Club, GirlAI.StateType.Club, GirlAI.StateType.Club, "GotoStaffRoom"),
			(GameMgr.State.ReturnHome, GirlAI.StateType.GoHome, GirlAI.StateType.GoHome, "GoHome"),
		};
		foreach (var row in table)
		{
			// The period is written straight into GameMgr.state, bypassing the clock, and a tenth
			// of a second gives the people time to react.
			GameMgr.state = row.period;
			Then("wait 0.1");
			Assert.Equal(row.hall, Student(0).GetState());
			Assert.Equal(row.seat, Student(7).GetState());
			Assert.Equal(row.teacher, State(Sensei(101)).ToString());
		}
		Then("wait 8");
		// Eight seconds into home time, all three people are gone, their home flags are set and
		// bag 7 is removed.
		Assert.True(Student(0) == null && Student(7) == null && Sensei(101) == null);
		Assert.True(SaveManager.m_data.bStudentHomeFlag[0] && SaveManager.m_data.bStudentHomeFlag[7] && SaveManager.m_data.bStudentHomeFlag[101]);
		Assert.Null(GameObject.Find("Bag7"));
	}

	[Fact]
	public void KillAndErasureFlagsAreKeptBySlotAndDecideWhoComesBackAsABody()
	{
		SaveManager.Init();
		// Student 5 is killed and placed at a set position, and student 6 is killed and erased,
		// before the slot game starts.
		SaveManager.m_data.bKill[5] = SaveManager.m_data.bKill[6] = SaveManager.m_data.bErasure[6] = true;
		SaveManager.m_data.StudentPos[5] = new Vector3(-30f, 0.68f, 0f);
		World("wait 8", 1);
		// Only the killed but not erased student comes back, as a body at her saved position.
		Near(SaveManager.m_data.StudentPos[5], At("Body5"));
		Assert.Null(Student(5));
		Assert.Null(Student(6));
		Assert.Null(Host.Find("Body6"));

		// OnDead succeeds only the first time; the second call on the same student returns false.
		Assert.True(Student(8).OnDead(Vector3.zero));
		Assert.False(Student(8).OnDead(Vector3.zero));
		Assert.True(SaveManager.m_data.bKill[8]);
		Then("wait 0.1");
		// Destroying the body with KillObj sets the erasure flag for that student only.
		Host.Find("Body8").GetComponent<DollObj>().KillObj();
		Assert.True(SaveManager.m_data.bErasure[8]);
		Assert.False(SaveManager.m_data.bErasure[5]);
	}

	[Fact]
	public void OneOfficerComesPerCallerUntilItsFlagIsFreedAndTheAlertHoldsWhileOfficersAreOut()
	{
		World("wait 1");
		PoliceMgr police = VariableMgr.policeMgr;
		// A second call for caller 40 is refused while the first is still held.
		Assert.True(police.OnPolice(Me.transform.position, 40));
		Assert.False(police.OnPolice(Me.transform.position, 40));
		Then("wait 1");
		KeisatsuAI officer = UnityEngine.Object.FindObjectsOfType<KeisatsuAI>().Single();
		Assert.Equal(40, officer.GetShitaiNo());
		Assert.True(police.IsDiscovery() && police.IsAppear(40));
		// The officer's death frees the caller's flag at once, while the alert ends only after the
		// next frame.
		officer.OnDead(Vector3.zero);
		Assert.False(police.IsAppear(40));
		Then("wait 0.1");
		Assert.False(police.IsDiscovery());
		Assert.True(police.OnPolice(Me.transform.position, 40));
	}

	[Fact]
	public void WithoutContinueTheGameOverGoesToTheTitleAfter16Seconds()
	{
		World("wait 0.5");
		// The player dies half a second in. The title must not appear by 15.8 s but must appear by
		// 16.2 s.
		Me.OnDead();
		string o = Then("wait 15.8\nscreen");
		Assert.Contains("GameOverText: GAME OVER", o);
		Assert.DoesNotContain("scene: title", o);
		Assert.Contains("scene: title", Then("wait 0.4"));
	}

	[Fact]
	public void TheBoneSolverKeepsEachBonesLengthAndTheTipOutOfACollider()
	{
		World("wait 0.1\nclick CanvasScript OnClickEditOpen\ntoggle ToggleHair on\nclick CanvasScript OnEditClose\nwait 0.5");
		// The four bones of the chain, from root to tip.
		Transform[] bones = new[] { "HairRoot", "HairBone1", "HairBone2", "HairTip" }.Select(n => GameObject.Find(n).transform).ToArray();
		var ball = new GameObject("Ball");
		// A ball of radius 0.08 is placed 0.05 below the tip and registered as a global collider.
		ball.transform.position = bones[3].position + Vector3.down * 0.05f;
		ball.AddComponent<SphereCollider>().radius = 0.08f;
		bones[0].root.GetComponentInChildren<PhysicalBoneManager>().globalColliders.Add(ball.AddComponent<PhysicalBoneCollider>());
		Then("wait 1");
		// Each bone-to-bone distance must stay at 0.15 to three decimals while the tip is pushed
		// out.
		for (int i = 0; i < 3; i++) Assert.Equal(0.15f, Vector3.Distance(bones[i].position, bones[i + 1].position), 3);
		// The tip must end more than 0.099 from the ball's centre, outside its 0.08 radius.
		Assert.True(Vector3.Distance(bones[3].position, ball.transform.position) > 0.099f);

		// A collider on an object without a Collider is passed over; with fewer steps than frames, turning the
		// high-stiffness fix on does not throw the tip off between steps.
		PhysicalBoneManager manager = bones[0].root.GetComponentInChildren<PhysicalBoneManager>();
		manager.globalColliders.Add(new GameObject("NoShape").AddComponent<PhysicalBoneCollider>());
		// A solve rate of 30 is below the 60 fps the host prints, so some frames have no solver
		// step.
		manager.solveRate = 30;
		Assert.DoesNotContain("Exception", Then("wait 0.5"));
		foreach (PhysicalBone bone in bones[0].root.GetComponentsInChildren<PhysicalBone>()) bone.highStiffnessTweenFix = true;
		for (int i = 0; i < 4; i++)
		{
			Vector3 last = bones[3].position;
			Then("wait 0.02");
			// Each 0.02 s the tip may move less than 0.05.
			Near(last, bones[3].position, 0.05f);
		}
	}

	[Fact]
	public void ABloodyPlayerMakesACouncilStudentPhoneAndTeachersChaseAndPhoneOnceItGetsAway()
	{
		World("wait 8");
		Me.bBloodF = true;
		// The player is marked bloody and placed near council student 7, who must phone within 2.7
		// s and bring an officer tied to her index.
		Me.transform.position = new Vector3(-46f, 0.68f, 13.4f);
		Then("wait 2.7");
		Assert.Equal(GirlAI.StateType.Phone, Student(7).GetState());
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<KeisatsuAI>(), k => k.GetShitaiNo() == 7);

		Then("click CanvasScript OnWarp 2\nwait 0.5");
		Assert.Equal("Fight", State(Sensei(101)).ToString());
		Assert.True(Sensei(101).IsLook());
		// The player is moved far away while teacher 101 is fighting. Three seconds later the
		// teacher phones instead, and an officer tied to 101 appears.
		Me.transform.position = new Vector3(40f, 0.68f, 40f);
		Then("wait 3");
		Assert.Equal("Phone", State(Sensei(101)).ToString());
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<KeisatsuAI>(), k => k.GetShitaiNo() == 101);
	}
}
