// The school world ("world", and "main", which GameClear loads): the managers VariableMgr finds, the player with its model,
// animator events and camera, the HUD, pause menu, phone and talk panels, and the props (vending machine, register, items,
// doors, shower, incinerator, dig spot). People() (People.cs) then adds the school's people and fills PositionMgr/PoliceMgr.
using System;
using System.Reflection;
using RootMotion.FinalIK;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The spawn point (SaveManager.Init's player position) and the start of the day, 7:59.</summary>
	public static readonly Vector3 WorldSpawn = new Vector3(-52.15f, 0.68f, 8.28f);
	/// <summary>
	/// As a fraction of a 24-hour day, 0.3326 × 24 ≈ 7.98 hours, which is the 7:59 given above;
	/// BuildWorld passes it to the weather system's startTime.
	/// </summary>
	public const float WorldStartTime = 0.3326f;
	/// <summary>
	/// Sets the size of the held and drop arrays, so weapon numbers run from 0 to 17. PlayerParts
	/// gives slash events for numbers 1 to 17, and BuildWorld adds extra parts to numbers 4, 11,
	/// 12, 16 and 17.
	/// </summary>
	public const int WeaponCount = 18;

	static partial void RegisterWorld()
	{
		// Both names run the same builder, so "world" and "main" produce identical scenes.
		Runtime.RegisterScene("world", BuildWorld);
		Runtime.RegisterScene("main", BuildWorld);
	}

	/// <summary>
	/// BuildWorld calls this last, once the player, the managers and the props exist. Under C#
	/// rules, a call to a partial method that has no implementing part compiles to nothing.
	/// </summary>
	static partial void People();

	/// <summary>
	/// The order of the steps matters because later components take references to objects made
	/// earlier. EditCanvas needs the camera, the clock display, the HUD and the phone. GameMgr
	/// needs EditCanvas and the fade. TPSPlayer needs the joystick, the talk UI, the incinerator
	/// and the drop list. Add runs its init callback only after AddComponent returns, so a
	/// component's Awake sees these fields unset; Start and later calls see them filled in.
	/// </summary>
	static void BuildWorld()
	{
		Vector3 s = WorldSpawn;
		// With no parent, the object comes from Runtime.Prefab; with a parent, it is a plain
		// child. Adding a RectTransform replaces the object's Transform, which lets the casts to
		// RectTransform on the phone objects succeed.
		GameObject Rect(string name, Transform parent = null)
		{
			GameObject g = parent == null ? Runtime.Prefab(name) : Obj(name, parent);
			g.AddComponent<RectTransform>();
			return g;
		}
		GameObject Fx(string name, float life)
		{
			GameObject g = Blank(name);
			// MainModule is a struct handle. Setting duration on this local copy still writes to
			// the particle system, so nothing has to be assigned back. The incinerator's
			// playOnAwake setting relies on the same behaviour.
			var main = Add<ParticleSystem>(g).main;
			main.duration = life;
			Add<PartilePoolAutoDelete>(g);
			return g;
		}
		// MakerMgr receives the three markers in this order, so whatever reads MakerList finds
		// Exclamation at 0, Question at 1 and Heart at 2.
		GameObject Marker(string name)
		{
			GameObject g = Blank(name);
			Add<ExclamationScript>(g);
			return g;
		}

		// ---- ground and managers ----
		GameObject floor = Obj("Floor", null, "Map");
		floor.layer = 20;
		// The box is 1 unit tall and centred at s.y - 0.5 = 0.18, which puts its top face at 0.18
		// + 0.5 = 0.68. That is exactly the spawn height, so the player starts standing on the
		// floor.
		Shape<BoxCollider>(floor, new Vector3(400, 1, 400), new Vector3(0, s.y - 0.5f, 0));

		Add<UniStormMobileWeatherSystem_C>(Obj("UniStormSystemEditor"), u => u.startTime = WorldStartTime);
		Add<MakerMgr>(Obj("MakerMgr"), m => m.MakerList = new[] { Marker("Exclamation"), Marker("Question"), Marker("Heart") });
		Add<PositionMgr>(Obj("PositionMgr"));
		Add<PoliceMgr>(Obj("PoliceMgr"));
		Add<StudentMgr>(Obj("StudentMgr"));
		Bgm();
		Add<SoundMgr>(Obj("SoundMgr"), m =>
		{
			// Every public AudioClip field gets a blank clip named after the field, so no sound
			// lookup finds null. The greeting sets are assigned separately afterwards.
			foreach (var f in typeof(SoundMgr).GetFields())
				if (f.FieldType == typeof(AudioClip)) f.SetValue(m, new AudioClip { name = f.Name });
			m.Clip_ohayou = Assets("ohayou", 4, () => new AudioClip());
			m.Clip_bye = Assets("bye", 4, () => new AudioClip());
			m.Clip_ohayou_boy = Assets("ohayou_boy", 3, () => new AudioClip());
			m.Clip_bye_boy = Assets("bye_boy", 3, () => new AudioClip());
		});
		// The three throwable props get non-kinematic rigidbodies with gravity (Rigid(g, false,
		// true)), so they fall and roll. They are built as templates for ObjectMgr and are not
		// placed in the world here.
		Add<ObjectMgr>(Obj("ObjectMgr"), m => m.ObjectList = Array.ConvertAll(new[] { "Ball", "Box", "Cone" }, n =>
		{
			GameObject g = Blank(n);
			Shape<BoxCollider>(g, Vector3.one * 0.5f, Vector3.zero);
			Rigid(g, false, true);
			Add<RigidBodyDelete>(g);
			return g;
		}));
		GameObject text = Runtime.Prefab("TextEff");
		Add<TextEffect>(text, t => t.m_textMesh = Add<TextMesh>(text));
		// These three effect objects are built before EffectMgr because its init stores them. The
		// blow and the ice strike are triggers, while the bullet is a solid sphere; each gets the
		// default kinematic, gravity-free rigidbody so that Unity reports their contacts without
		// physics moving them.
		GameObject blow = Runtime.Prefab("BlowCollision"), bullet = Blank("MagmaShot"), ice = Fx("IceStrike", 1f);
		Shape<SphereCollider>(blow, Vector3.one * 0.5f, Vector3.zero, true);
		Rigid(blow);
		Add<BlowCollision>(blow);
		Shape<SphereCollider>(bullet, Vector3.one * 0.2f, Vector3.zero);
		Rigid(bullet);
		Add<PoliceBullet>(bullet);
		Shape<SphereCollider>(ice, Vector3.one * 1.5f, Vector3.zero, true);
		Rigid(ice);
		Add<EnemyDeadCollsion>(ice);
		Add<EffectMgr>(Obj("EffectMgr"), e =>
		{
			e.BloodDead = Fx("BloodDead", 1f);
			e.BloodPool = Blank("BloodPool");
			// Unlike the Fx effects, which get PartilePoolAutoDelete, the blood pool is despawned
			// by AutoDespawn after its deltime of 10.
			Add<AutoDespawn>(e.BloodPool, a => a.deltime = 10f);
			e.BloodSlash = Fx("BloodSlash", 1f);
			e.BloodFire = Fx("BloodFire", 1f);
			e.MagmaShot = bullet;
			e.IceStrike = ice;
			e.BlowCollision = blow;
			e.TextEff = text;
		});

		// ---- camera ----
		GameObject camObj = Obj("Main Camera", null, "MainCamera");
		Camera cam = Add<Camera>(camObj);
		CameraMode camMode = Add<CameraMode>(camObj);
		OrbitCam orbit = Add<OrbitCam>(camObj);
		FadeinShader fade = Add<FadeinShader>(camObj, f => f.m_shader = new Shader());
		SeeThroughSystem seeThrough = Add<SeeThroughSystem>(camObj);
		PlayerVision vision = Add<PlayerVision>(camObj, v => { v.camera = cam; v.visionsystem = seeThrough; });

		// ---- HUD (Canvas_UI): clock, weather, hints, notices, talk panels ----
		GameObject ui = Obj("Canvas_UI");
		// NoticeUI gets a one-element list holding only the "SAVED" notice.
		Add<NoticeUI>(ui, n =>
		{
			GameObject saved = Rect("SavedNotice");
			Add<Text>(saved, t => t.text = "SAVED");
			n.obj = new[] { saved };
		});
		Transform hud = Obj("HUD", ui.transform).transform;
		GameObject clockDisp = Obj("ClockDisp", hud);
		// The hands are children of the Clock object, and the clock display created next is given
		// this Clock.
		Clock clock = Add<Clock>(Obj("Clock", clockDisp.transform), c =>
		{
			c.pointerMinutes = Obj("ClockMinuteHand", c.transform);
			c.pointerHours = Obj("ClockHourHand", c.transform);
		});
		var clockUi = Add<UniStorm_Clock_Disp>(clockDisp, d =>
		{
			d.ClockText = Label("ClockText", clockDisp.transform);
			d.WeatherImage = Add<Image>(Obj("WeatherIcon", clockDisp.transform));
			d.clockObj = clock;
			// The loop fills every public Sprite field on the display with a blank sprite named
			// after the field, the same approach as the SoundMgr clips.
			foreach (var f in typeof(UniStorm_Clock_Disp).GetFields())
				if (f.FieldType == typeof(Sprite)) f.SetValue(d, new Sprite { name = f.Name });
		});
		// TextObj is the label's own GameObject, so turning the hint on or off shows or hides that
		// label.
		Add<HintTextB>(Obj("HintB", hud), h => { h.B_Text = Label("BText", h.transform); h.TextObj = h.B_Text.gameObject; });
		Add<HintTextXButton>(Obj("HintX", hud), h => { h.X_Text = Label("XText", h.transform); h.TextObj = h.X_Text.gameObject; });
		Add<IsPadActive>(Label("PadGuide", hud, "(A) Jump (B) Pick Up (X) Crouch (Y) Talk (R) Vision (L) Dash").gameObject);
		ETCJoystick joystick = Add<ETCJoystick>(Obj("JoystickL", hud));
		// The Share label starts inactive; TPSPlayer receives it as ShareButton.
		GameObject share = Label("ShareButton", hud, "Share").gameObject;
		share.SetActive(false);
		GameObject saveButton = Label("SaveButton", hud, "Save").gameObject;
		// Each row becomes one talk panel, and TalkUI.obj keeps the same order, so row 6 (the one
		// with the 500 and 1000 YEN offers) is obj[6].
		string[][] menus = {
			new[] { "(A) Bye", "(B) Good Morning", "(X) Follow Me", "(Y) Stop" },
			new[] { "(A) Join Club", "(B) Stop" },
			new[] { "(A) Bye", "(B) Stop" },
			new[] { "(A) Kiss", "(B) Good Morning", "(X) Follow Me", "(Y) Stop" },
			new[] { "(A) Insult", "(B) Stop" },
			new[] { "(A) Bye", "(B) Stop" },
			new[] { "(A) Bye", "(B) Stop", "(X) Uniform Gift 500 YEN", "(Y) Perfume 1000 YEN" },
		};
		TalkUI talkUi = Add<TalkUI>(Rect("TalkUI", ui.transform), t => t.obj = Array.ConvertAll(menus, m =>
		{
			GameObject panel = Rect("TalkPanel");
			for (int i = 0; i < m.Length; i++)
			{
				// Buttons are named by their position through "ABXY"[i], and TalkButton.no takes
				// that position, 0 to 3. For example, "(X) Uniform Gift 500 YEN" becomes TalkX
				// with no = 2. A menu with a fifth entry would index past "ABXY" and throw.
				GameObject b = Label("Talk" + "ABXY"[i], panel.transform, m[i]).gameObject;
				Add<Button>(b);
				int no = i;
				Add<TalkButton>(b, tb => tb.no = no);
			}
			return panel;
		}));

		// ---- the phone (ScrollButton) ----
		GameObject phone = Rect("PhoneCanvas");
		// Phone and Content are built with Rect, so their transforms are RectTransforms and the
		// two casts in this block hold.
		Add<ScrollButton>(Rect("Phone", phone.transform), p =>
		{
			Transform t = p.transform;
			GameObject row = Runtime.Prefab("StudentButton");
			Add<Button>(row);
			Add<LayoutElement>(row, l => l.preferredHeight = 40);
			Label("Label", row.transform);
			// btnPref is private, so it is set through reflection. If the field were renamed,
			// GetField would return null and the SetValue call would throw.
			typeof(ScrollButton).GetField("btnPref", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(p, row);
			p.Canvas = phone;
			p.SmartPhoneTrans = (RectTransform)t;
			p.PhoneSchollView = Obj("StudentList", t);
			p.content = (RectTransform)Rect("Content", p.PhoneSchollView.transform).transform;
			// Content stacks the student rows vertically. Each row copies the StudentButton
			// object, whose LayoutElement asks for a height of 40.
			Add<VerticalLayoutGroup>(p.content.gameObject, v => v.spacing = 10);
			p.PhoneButton = Label("PhoneButton", t, "Students").gameObject;
			p.CameraButton = Label("CameraButton", t, "Camera").gameObject;
			p.PoliceButton = Label("PoliceButton", t, "Police").gameObject;
			p.SaveButton = Label("PhoneSaveButton", t, "Save").gameObject;
			p.MoneyText = Add<TextMeshProUGUI>(Obj("MoneyText", t));
			p.StudentImg = Obj("StudentImg", t);
			p.StudentText = Label("StudentText", p.StudentImg.transform);
			p.CallButton = Label("CallButton", t, "Call").gameObject;
			p.CostumeButton = Label("CostumeButton", t, "Costume").gameObject;
			p.WarpButton = Label("WarpButton", t, "Warp").gameObject;
			// The student picture and the per-student buttons start hidden, leaving only the list
			// and the top buttons visible.
			foreach (GameObject g in new[] { p.StudentImg, p.CallButton, p.CostumeButton, p.WarpButton }) g.SetActive(false);
		});

		// ---- pause menu and settings (CanvasScript) ----
		GameObject canvas = Obj("CanvasScript");
		Add<CaptureAndShareImage>(canvas);
		// The pause, game-over and settings panels are built under CanvasScript and then
		// deactivated, so none of them shows at the start.
		EditCanvas edit = Add<EditCanvas>(canvas, e =>
		{
			e.Noticeui = ui.GetComponent<NoticeUI>();
			e.m_CameraMode = camMode;
			e.CameraScript = cam;
			e.ClockDispScript = clockUi;
			e.SaveButton = saveButton;
			e.UICanvasObj = hud.gameObject;
			e.PauseCanvas = Obj("PauseCanvas", canvas.transform);
			Label("PauseTitle", e.PauseCanvas.transform, "PAUSE  (A) Resume  (X) Restart  (B) Title");
			e.PauseCanvas.SetActive(false);
			e.GameOverCanvasObj = Obj("GameOverCanvas", canvas.transform);
			Label("GameOverText", e.GameOverCanvasObj.transform, "GAME OVER  (Y) Continue");
			e.GameOverCanvasObj.SetActive(false);
			e.EditCanvasObj = Obj("EditPanel", canvas.transform);
			Label("EditTitle", e.EditCanvasObj.transform, "SETTINGS");
			// PhoneCanvasPrefub is private and is set through reflection, as btnPref is. It
			// receives the phone canvas built above.
			typeof(EditCanvas).GetField("PhoneCanvasPrefub", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(e, phone);
		});
		// For each name, this creates an object "Toggle" + name and a handler "OnToggle" + name,
		// and stores the object in the public field of the same name. For example, "Blood" gives
		// ToggleBlood, OnToggleBlood and the field ToggleBlood. DistansView and InfiniteJump use
		// the handler names spelt out below.
		foreach (string n in new[] { "Fast", "Blood", "Mute", "Outline", "Shadow", "DistansView", "Hair", "VR", "InfiniteJump", "SuperJump", "TimeFaster" })
		{
			GameObject g = Obj("Toggle" + n, edit.EditCanvasObj.transform);
			string handler = n == "DistansView" ? "OnToggleDistanceView" : n == "InfiniteJump" ? "OnToggleInifinityJump" : "OnToggle" + n;
			// Delegate.CreateDelegate binds the EditCanvas instance method by name. It throws
			// ArgumentException if no parameterless void method has that name. The listener
			// ignores the toggle's bool value and just calls the handler.
			var h = (Action)Delegate.CreateDelegate(typeof(Action), edit, handler);
			Add<Toggle>(g).onValueChanged.AddListener(_ => h());
			typeof(EditCanvas).GetField("Toggle" + n).SetValue(edit, g);
		}
		// The toggles are created while the settings panel is still active; the panel is hidden
		// only after all eleven exist.
		edit.EditCanvasObj.SetActive(false);

		Add<VariableMgr>(Obj("VariableMgr"));
		Add<GameMgr>(Obj("GameMgr"), g =>
		{
			g.EditCanvasObj = edit;
			g.GameOverCanvas = edit.GameOverCanvasObj;
			// The chime speaker stands 4 units above the spawn point.
			g.ChaimuPos = Put("Speaker", s + new Vector3(0, 4, 0)).transform;
			g.Fadein = fade;
		});

		// ---- items: what the player holds (by weapon number) and what drops or lies about ----
		GameObject[] drinkModels = Blanks("Drink", 2), giftModels = Blanks("Gift", 2);
		// A ground item tagged PickUp, carrying its weapon number in ItemWepon.No. It has a 0.4
		// box collider and a falling rigidbody so that it rests on the floor.
		GameObject ItemPrefab(string name, int no)
		{
			GameObject g = Blank(name);
			g.tag = "PickUp";
			Add<ItemWepon>(g, w => w.No = no);
			Shape<BoxCollider>(g, Vector3.one * 0.4f, Vector3.zero);
			Rigid(g, false, true);
			Add<RotationY>(g, r => r.mesh = g.GetComponent<MeshRenderer>());
			return g;
		}
		// For the same index, held[i] is the model the player carries (PlayerWeapon.WeponList),
		// while drop[i] is the pickable version (TPSPlayer.DropWeponList and the template Item
		// copies).
		var held = new GameObject[WeaponCount];
		var drop = new GameObject[WeaponCount];
		for (int i = 0; i < WeaponCount; i++)
		{
			held[i] = Blank("Wepon" + i);
			drop[i] = ItemPrefab("Item" + i, i);
		}
		GameObject juice = ItemPrefab("Juice", (int)PlayerWeapon.EWeaponType.eDrink);
		Add<CreateDrink>(juice);
		// These three objects share the same two drink models, and the two gift objects below
		// share the two gift models.
		foreach (GameObject g in new[] { held[16], drop[16], juice })
			Add<DrinkModel>(Obj("Drink", g.transform), d => d.ModelList = drinkModels);
		foreach (GameObject g in new[] { held[17], drop[17] })
			Add<GiftModel>(Obj("Gift", g.transform), d => d.ModelList = giftModels);
		Add<MopCollision>(held[4]);
		Add<PlayerBike>(held[11], b => { b.PedalL = Obj("PedalL", b.transform); b.PedalR = Obj("PedalR", b.transform); });
		Add<BikeHandle>(Bone("FrontWheel", held[11].transform, 0, 0.35f, 0.8f).gameObject);
		Add<BikePedal>(Bone("Crank", held[11].transform, 0, 0.3f, 0).gameObject);
		Add<LineRenderer>(held[12]);
		Add<PlayerGun>(held[12], g =>
		{
			g.StartPos = Bone("Muzzle", g.transform, 0, 0, 0.6f).gameObject;
			// The mask sets bits 0, 13, 15, 17 and 19: 1 + 8192 + 32768 + 131072 + 524288 =
			// 696321.
			g.layerMask = 1 | (1 << 13) | (1 << 15) | (1 << 17) | (1 << 19);
		});
		// Places a copy of drop[no], made by Instantiate, at pos and renames it. The drop
		// templates themselves stay where they are.
		GameObject Item(string name, int no, Vector3 pos)
		{
			GameObject g = UnityEngine.Object.Instantiate(drop[no], pos, Quaternion.identity);
			g.name = name;
			return g;
		}
		// The items stand 2.5 apart along +x from the spawn point. x = 15 is left free because the
		// dig spot goes there.
		Item("Sword", 1, s + new Vector3(2.5f, 0.3f, 0));
		Item("Shovel", 2, s + new Vector3(5, 0.3f, 0));
		// A copy of drop[16] already has ItemWepon No = 16 but not CreateDrink, which only the
		// juice template has. Adding it here gives the copy the rocket drink number.
		Add<CreateDrink>(Item("RocketDrink", 16, s + new Vector3(7.5f, 0.3f, 0)), c => c.No = (int)PlayerModel.EDrink.eDrink_Rocket);
		Item("Gun", 12, s + new Vector3(10, 0.3f, 0));
		Item("SoccerBall", 8, s + new Vector3(12.5f, 0.3f, 0));
		Item("Bicycle", 11, s + new Vector3(17.5f, 0.3f, 0));
		Add<EmbedObj>(Put("DigSpot", s + new Vector3(15, 0, 0)), e =>
		{
			Shape<BoxCollider>(e.gameObject, new Vector3(2, 1, 2), Vector3.zero, true);
			e.ObjList = new GameObject[3];
			// Only DigState1 starts active; states 0 and 2 are hidden.
			for (int i = 0; i < 3; i++) { e.ObjList[i] = Obj("DigState" + i, e.transform); e.ObjList[i].SetActive(i == 1); }
		});

		// ---- the grounds' edge: walking in is death ----
		GameObject deadZone = Put("DeadZone", s + new Vector3(10, 0, -10));
		// The box is 2 tall and centred at y = 1, so the trigger covers heights 0 to 2 above its
		// position.
		Shape<BoxCollider>(deadZone, new Vector3(4, 2, 4), new Vector3(0, 1, 0), true);
		Add<PlayerDeadCollision>(deadZone);

		// ---- shop corner: vending machine (north), cash register (south), seats and changing spots further south ----
		GameObject machine = Put("VendingMachine", s + new Vector3(0, 0, 4), "VendingMachine");
		// A 180° turn about Y points the machine's forward at -z, toward the spawn point 4 units
		// south of it.
		machine.transform.rotation = Quaternion.Euler(0, 180, 0);
		Shape<BoxCollider>(machine, new Vector3(1, 2, 1), new Vector3(0, 1, 0));
		Add<VendingMachine>(machine, v => v.JuiceObj = juice);
		GameObject register = Put("CashRegister", s + new Vector3(0, 0, -4), "CashRegister");
		Shape<BoxCollider>(register, new Vector3(1, 1, 1), new Vector3(0, 1, 0));
		Add<CashRegister>(register);
		GameObject chair = Put("Chair", s + new Vector3(0, 0, -8), "Chair");
		Shape<BoxCollider>(chair, new Vector3(1, 1, 1), new Vector3(0, 0.5f, 0), true);
		Add<MySeat>(chair, m => m.textmesh = Prompt("SitPrompt", chair.transform, "(Y) Sit"));
		GameObject bed = Put("Bed", s + new Vector3(0, 0, -12), "Bed");
		Shape<BoxCollider>(bed, new Vector3(2, 1, 1), new Vector3(0, 0.5f, 0), true);
		Add<MyBed>(bed, m => { m.mesh = Add<MeshRenderer>(bed); m.textmesh = Prompt("BedPrompt", bed.transform, "(Y) Sleep"); });
		Shape<BoxCollider>(Put("DressChange", s + new Vector3(0, 0, -16), "DressChange"), new Vector3(2, 2, 2), new Vector3(0, 1, 0), true);
		Shape<BoxCollider>(Put("SalonChair", s + new Vector3(0, 0, -20), "Chair"), new Vector3(1, 1, 1), new Vector3(0, 0.5f, 0), true);
		// The salon chair and the hair-change zone share a position, and the 3×2×3 zone encloses
		// the 1×1×1 chair.
		Shape<BoxCollider>(Put("HairChange", s + new Vector3(0, 0, -20), "HairChange"), new Vector3(3, 2, 3), new Vector3(0, 1, 0), true);
		GameObject clerkModel = Runtime.Prefab("ClerkModel");
		// The clerk's SlashTrigger has two events: AnimAttackStart at 0, then AttackAnimation with
		// "start" at 0.3.
		Add<NPCWeapon>(clerkModel, w =>
		{
			w.anim = Add<Animator>(clerkModel, a =>
			{
				a.AddEvent("ohayou", 0.3f, "OhayouAnimation");
				a.AddEvent("byebye", 0.3f, "ByeByeAnimation");
				a.AddEvent("SlashTrigger", 0f, "AnimAttackStart");
				a.AddEvent("SlashTrigger", 0.3f, "AttackAnimation", "start");
			});
			w.EyeTrans = Bone("Head", clerkModel.transform, 0, 1.6f, 0);
			w.RightHandTrans = Bone("RightHand", clerkModel.transform, 0.3f, 1.1f, 0.3f);
		});
		GameObject clerkDoll = Blank("ClerkDoll");
		clerkDoll.tag = "doll";
		Add<DollObj>(clerkDoll);
		GameObject clerk = Put("StoreClerk", s + new Vector3(0, 0, -24), "Enemy");
		clerk.transform.rotation = Quaternion.Euler(0, 180, 0);
		Add<UnityEngine.AI.NavMeshAgent>(clerk);
		Add<AIEngine>(clerk);
		Body(clerk, new[] { clerkModel, clerkModel, clerkModel }, clerkDoll);
		// Unity runs a new component's Awake inside AddComponent on an active object. Because
		// NpcAI is added after Body, its Awake already sees the body, and StoreClerk is set right
		// after that.
		Add<NpcAI>(clerk, n => n.NpcNo = NpcAI.NPCType.StoreClerk);

		// ---- west: doors of each kind, the shower, the incinerator ----
		// Doors and the classroom clock move in OnWillRenderObject: they need a renderer.
		GameObject Leaf(string name, Transform parent, float x, float y, float z)
		{
			// Doors and the classroom clock need this MeshRenderer because of the
			// OnWillRenderObject point above.
			GameObject g = Bone(name, parent, x, y, z).gameObject;
			Add<MeshRenderer>(g);
			return g;
		}
		// The zones run west from the spawn point every 4 units (-4 to -24), with the incinerator
		// at -28.
		GameObject Zone(string name, float dx)
		{
			GameObject g = Put(name, s + new Vector3(dx, 0, 0));
			Shape<BoxCollider>(g, new Vector3(2, 2, 3), new Vector3(0, 1, 0), true);
			return g;
		}
		DoorMove Slide(string name, Transform parent, float dz)
		{
			return Add<DoorMove>(Leaf(name, parent, 0, 1, dz), d =>
			{
				d.EndPosObj = Obj(name + "Open", parent);
				// The open point sits 1.5 further out from the leaf's offset. For dz = 0.5 it is
				// at 2, for dz = -0.5 at -2, and for dz = 0 at 1.5, since 0 < 0 is false.
				d.EndPosObj.transform.localPosition = new Vector3(0, 1, dz + (dz < 0 ? -1.5f : 1.5f));
			});
		}
		DoorRot Swing(string name, Transform parent, float dz)
		{
			return Add<DoorRot>(Leaf(name, parent, 0, 1, dz), d =>
			{
				d.EndRotObj = Obj(name + "Open", parent);
				// The swing door gets two targets, at +90° and -90° about Y. The zones are not
				// rotated, so these world rotations equal their local ones.
				d.EndRotObj.transform.rotation = Quaternion.Euler(0, 90, 0);
				d.EndRotReverseObj = Obj(name + "OpenReverse", parent);
				d.EndRotReverseObj.transform.rotation = Quaternion.Euler(0, -90, 0);
			});
		}
		// door is reassigned for each zone. The lambdas capture the variable, and this works
		// because Add runs each init at once, before the next assignment.
		GameObject door = Zone("SlidingDoor", -4);
		Add<DoorScript>(door, d => d.doormove = Slide("SlidingDoorLeaf", door.transform, 0));
		door = Zone("DoubleDoor", -8);
		Add<DoorScriptDouble>(door, d => { d.doormoveR = Slide("DoubleDoorRight", door.transform, 0.5f); d.doormoveL = Slide("DoubleDoorLeft", door.transform, -0.5f); });
		door = Zone("SwingDoor", -12);
		Add<DoorScriptRotation>(door, d => d.doorrot = Swing("SwingDoorLeaf", door.transform, 0));
		door = Zone("HouseDoor", -16);
		Add<HWDoor>(door, d => { d.doorrotR = Swing("HouseDoorRight", door.transform, 0.5f); d.doorrotL = Swing("HouseDoorLeft", door.transform, -0.5f); });
		door = Zone("HomeDoor", -20);
		Add<HomeDoor>(door);
		Add<Animation>(Bone("HomeDoorLeaf", door.transform, 0, 1, 0).gameObject);
		GameObject shower = Zone("Shower", -24);
		Add<Shawer>(shower, sh => { sh.EffectObj = Obj("ShowerWater", shower.transform); Add<ParticleSystem>(sh.EffectObj); Add<ParticlePause>(sh.EffectObj); sh.EffectObj.SetActive(false); });
		GameObject burner = Put("Incinerator", s + new Vector3(-28, 0, 0), "Incinerator");
		Shape<BoxCollider>(burner, new Vector3(2, 2, 3), new Vector3(0, 1, 0), true);
		Incinerator incinerator = Add<Incinerator>(burner, b =>
		{
			GameObject fire = Obj("FirePlace", burner.transform);
			b.Collision = Shape<BoxCollider>(fire, new Vector3(3, 2, 3), new Vector3(0, 1, 0), true);
			// The fire trigger starts disabled. TPSPlayer receives this Incinerator as its
			// incinerator.
			b.Collision.enabled = false;
			Add<FirePlace>(fire);
			b.doormoveR = Slide("IncineratorDoorRight", burner.transform, 0.5f);
			b.doormoveL = Slide("IncineratorDoorLeft", burner.transform, -0.5f);
			b.ActionText = Prompt("BurnPrompt", burner.transform, "(Y) Burn");
			foreach (string n in new[] { "Fire", "Smoke" })
			{
				var ps = Add<ParticleSystem>(Obj(n, burner.transform));
				var main = ps.main;
				main.playOnAwake = false;
				if (n == "Fire") b.FireParticle = ps; else b.SmokeParticle = ps;
			}
		});
		// With no parent, the leaf's local position is its world position: 3 up and 10 north of
		// the spawn point.
		Add<ClassRoomClock>(Leaf("ClassroomClock", null, s.x, s.y + 3, s.z + 10), c =>
		{
			c.pointerMinutes = Obj("ClassroomMinuteHand", c.transform);
			c.pointerHours = Obj("ClassroomHourHand", c.transform);
		});

		// ---- the player ----
		GameObject player = Put("Player", s, "Player");
		// A radius of 0.3 and a height of 1.4 centred at y = 1 make the capsule span 0.3 to 1.7
		// above the player's origin. LookCollider gets the same shape as a trigger.
		Shape<CapsuleCollider>(player, new Vector3(0.3f, 1.4f, 0), new Vector3(0, 1, 0));
		Rigid(player);
		Add<Pad>(player);
		Add<BigMode>(player);
		GameObject arrow = Runtime.Prefab("TalkArrow");
		Add<TextMesh>(Obj("TalkName", arrow.transform));
		PlayerTalk talk = Add<PlayerTalk>(player, t => t.ArrowObj = arrow);
		// This capsule is added later, inside TPSPlayer's init, which stores it as LookCollider.
		GameObject look = Obj("LookCollider", player.transform, "LookPlayer");
		look.layer = 26;
		camMode.TargetObj = Bone("CameraTarget", player.transform, 0, 1.3f, 0).gameObject;
		GameObject doll = Blank("PlayerDoll");
		Add<playerdoll>(doll);
		GameObject blood = Runtime.Prefab("BloodCollision");
		Shape<SphereCollider>(blood, Vector3.one * 0.1f, Vector3.zero, true);
		Rigid(blood, false, true);
		Add<BloodCollision>(blood, b => b.f1 = new Texture2D(1, 1));
		GameObject shovel = Runtime.Prefab("ShovelCollision");
		shovel.tag = "ShovelCollision";
		Shape<SphereCollider>(shovel, Vector3.one * 0.5f, Vector3.zero, true);
		Rigid(shovel);
		Add<AutoDelete>(shovel, a => a.deltime = 1f);
		// Model is given PlayerParts as its callback, and the resulting PlayerModel is later
		// stored on TPSPlayer. TPSPlayer is added after this call, so its Awake runs with the
		// model already built.
		PlayerModel model = Model(player, go => PlayerParts(go, held, doll));
		Add<TPSPlayer>(player, p =>
		{
			p.LookCollider = Shape<CapsuleCollider>(look, new Vector3(0.3f, 1.4f, 0), new Vector3(0, 1, 0), true);
			p.m_JoyStickL = joystick;
			p.m_OrbitCom = orbit;
			p.ShareButton = share;
			p.m_CameraMode = camMode;
			p.talkui = talkUi;
			p.m_PlayerModel = model;
			p.EffectPoint = Bone("EffectPoint", player.transform, 0, 1.2f, 1).gameObject;
			p.BloodCollision = blood;
			p.ShovelCollision = shovel;
			p.incinerator = incinerator;
			p.vision = vision;
			p.playerTalk = talk;
			p.DropWeponList = drop;
		});
		// The map camera follows the player from 30 units above.
		Add<Blue_CameraControll>(Obj("MapCamera"), b => { b.new_Position = player; b.offset_Vector = new Vector3(0, 30, 0); b.smooth_speed = 1; });

		// This runs last, so the people it adds can find the player and the managers already in
		// the scene.
		People();
	}

	/// <summary>
	/// Places a text prompt 2 units above its parent. The MeshRenderer is returned so that the
	/// seat, bed and incinerator can show or hide the prompt.
	/// </summary>
	static MeshRenderer Prompt(string name, Transform parent, string text)
	{
		GameObject g = Obj(name, parent);
		g.transform.localPosition = new Vector3(0, 2, 0);
		MeshRenderer r = g.AddComponent<MeshRenderer>();
		Add<TextMesh>(g, t => t.text = text);
		return r;
	}

	/// <summary>
	/// What the player's costume models carry beside the parts: the animator's event table (clip events reach the Anim*
	/// handlers through AoiAnimationEvent), head look, IK, the held weapon, the pick-up and attack boxes, the blood target,
	/// the feet and the ragdoll.
	/// </summary>
	static void PlayerParts(GameObject go, GameObject[] held, GameObject doll)
	{
		Animator a = go.GetComponent<Animator>();
		a.Play("idle");
		// Each CrouchTrigger swaps the pose, from idle to crouch or from crouch to idle, depending
		// on the current state.
		a.AddState("CrouchTrigger&state=idle", "crouch");
		a.AddState("CrouchTrigger&state=crouch", "idle");
		a.AddState("bSit=true", "sit");
		a.AddState("bSit=false", "idle");
		a.AddState("bBed=true", "bed");
		a.AddState("bBed=false", "idle");
		a.AddState("bPickUp=false&state=GiftMain", "idle");
		// Pair registers the same handler twice, with "start" at start and "end" at end, which
		// opens and closes a window during the clip.
		void Pair(string key, string method, float start, float end)
		{
			a.AddEvent(key, start, method, "start");
			a.AddEvent(key, end, method, "end");
		}
		Pair("bPickUp=true&WeponNo=0", "AnimPickUp", 0.1f, 0.5f);
		Pair("bSit=true", "AnimationSit", 0.2f, 0.6f);
		Pair("bBed=true", "AnimationBed", 0.2f, 0.6f);
		Pair("NageruTrigger", "AnimNageru", 0.1f, 0.4f);
		string slash = "SlashTrigger&WeponNo=";
		// Weapons 1, 3, 13, 14 and 15 share one AttackAnimation window, from 0.15 to 0.45. Weapons
		// 5 and 6 both call AnimationAttackPK, with the argument "righthand" or "rightfoot"
		// respectively.
		foreach (int n in new[] { 1, 3, 13, 14, 15 }) Pair(slash + n, "AttackAnimation", 0.15f, 0.45f);
		a.AddEvent(slash + 2, 0.3f, "ShovelAnimation");
		a.AddEvent(slash + 4, 0.3f, "MopAnimation");
		a.AddEvent(slash + 5, 0.2f, "AnimationAttackPK", "righthand");
		a.AddEvent(slash + 6, 0.2f, "AnimationAttackPK", "rightfoot");
		a.AddEvent(slash + 7, 0.3f, "AnimMagic", "start");
		a.AddEvent(slash + 8, 0.3f, "SoccerAnimation");
		a.AddEvent(slash + 9, 0.3f, "BasketThrowAnimation");
		a.AddEvent(slash + 10, 0.3f, "ThrowAnimation");
		Pair(slash + 11, "AnimDash", 0f, 1f);
		Pair(slash + 12, "GunAnimation", 0.05f, 0.2f);
		Pair(slash + 16, "AnimDrink", 0.3f, 0.8f);
		Pair(slash + 17, "PresentAnimation", 0.2f, 0.8f);
		string[] greet = { "OhayouAnimation", "ByeByeAnimation", "FollowMeAnimation", "AnimKiss", "StopAnimation" };
		// ActionNo selects the handler from greet by index, and only index 3, AnimKiss, receives
		// "start". For example, ActionNo=1 calls ByeByeAnimation with no argument.
		for (int i = 0; i < greet.Length; i++) a.AddEvent("AisatsuTrigger&ActionNo=" + i, 0.5f, greet[i], i == 3 ? "start" : null);

		Add<AoiAnimationEvent>(go);
		Add<SmoothLookAnim>(go);
		Add<FullBodyBipedIK>(go, ik =>
		{
			ik.solver.rightHandEffector.target = Obj("RightHandIK", go.transform).transform;
			ik.solver.leftHandEffector.target = Obj("LeftHandIK", go.transform).transform;
		});
		Add<PlayerWeapon>(go, w =>
		{
			w.WeponList = held;
			w.RightHandObj = go.FindDeep("RightHand");
			w.HeadObj = go.FindDeep("Head");
			w.RootObj = go.FindDeep("Hips");
			w.LShoulderObj = go.FindDeep("LeftHand");
			w.ModelRender = go.GetComponentsInChildren<SkinnedMeshRenderer>();
			w.PushPoint = Bone("PushPoint", go.transform, 0, 1, 0.8f).gameObject;
		});
		GameObject pick = Obj("PickPoint", go.transform);
		// The box is centred 0.8 ahead with a depth of 1.6, so the pick-up area reaches from the
		// body's centre to 1.6 in front.
		Shape<BoxCollider>(pick, new Vector3(1.2f, 2, 1.6f), new Vector3(0, 1, 0.8f), true);
		Add<PickPoint>(pick, p =>
		{
			p.grabBox = Obj("GrabBox", go.transform);
			Rigid(p.grabBox);
		});
		GameObject attack = Obj("AttackBox", go.transform);
		// The attack box is centred 0.9 ahead with a depth of 1.4, so it covers 0.2 to 1.6 in
		// front of the model.
		Shape<BoxCollider>(attack, new Vector3(1, 1.5f, 1.4f), new Vector3(0, 1, 0.9f), true);
		Add<PlayerAttack>(attack);
		Shape<BoxCollider>(Obj("BloodC", go.transform, "BloodC"), new Vector3(1, 2, 1), new Vector3(0, 1, 0), true);
		foreach (string foot in new[] { "rightFoot_trigger", "leftFoot_trigger" })
		{
			GameObject f = go.FindDeep(foot);
			Shape<SphereCollider>(f, Vector3.one * 0.15f, Vector3.zero, true);
			Add<PlayerFoot>(f);
		}
		// The ragdoll uses the PlayerDoll object built in BuildWorld as its prefab.
		Add<ragdoll>(go, r => r.ragdollPrefab = doll);
	}
}
