// The school's people in the "world" scene: StudentMgr's girl, boy and teacher prefabs with their models, bodies and
// animator event tables; PositionMgr's markers; the police; the club leaders; the cat; a car and a bike; and hair
// physics on the player's model. Called at the end of the world builder, whose objects it finds by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using MelroNex;
using StandIn;
using UnityEngine;
using UnityEngine.AI;

public static partial class Scenes
{
	const int GirlCostumes = 18, BoyCostumes = 12;

	static partial void People()
	{
		GameObject player = GameObject.FindWithTag("Player");
		GameObject[] drops = player.GetComponent<TPSPlayer>().DropWeponList;
		GameObject girlParts = BoneHead(0), boyParts = BoneHead(1);
		Texture[] faces = Assets<Texture>("NpcFace", Faces, () => new Texture2D(1, 1));
		GameObject bag = Blank("SchoolBag"), phone = Blank("Phone");
		GameObject girlDoll = Doll("GirlDoll", 0, girlParts, faces), boyDoll = Doll("BoyDoll", 1, boyParts, faces);

		GameObject[] girls = new GameObject[GirlCostumes], boys = new GameObject[BoyCostumes];
		for (int i = 0; i < GirlCostumes; i++) girls[i] = NpcCostume("GirlModel" + i, girlParts, faces, bag, phone, false);
		for (int i = 0; i < BoyCostumes; i++) boys[i] = NpcCostume("BoyModel" + i, boyParts, faces, bag, phone, false);
		GameObject[] dropped = { null, Blank("DroppedBag") };
		StudentMgr students = GameObject.Find("StudentMgr").GetComponent<StudentMgr>();
		students.GirlPrefub = Person("Girl", "Enemy", girls, girlDoll, p => Add<GirlAI>(p, g => g.DropWeponList = dropped));
		students.BoyPrefub = Person("Boy", "Enemy", boys, boyDoll, p => Add<GirlAI>(p, g => g.DropWeponList = dropped));
		GameObject teacher = NpcCostume("SenseiModel", boyParts, faces, bag, phone, true);
		students.SenseiPrefub = Person("Sensei", "Sensei", new[] { teacher }, Doll("SenseiDoll", 2, boyParts, faces), p => Add<SenseiAI>(p));

		Places(GameObject.Find("PositionMgr").GetComponent<PositionMgr>());
		for (int k = 0; k < 12; k++)
		{
			GameObject leader = Put("ClubLeader" + k, ClubSpot(k, -2), "Enemy");
			leader.layer = 15;
			leader.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			Body(leader, girls, girlDoll);
			int club = k;
			Add<ClubLeaderAI>(leader, c => { c.ClubNo = club; c.hairno = club * 3; c.haircolor = club; c.faceno = club; c.meganeno = club % 2 * 4; });
		}

		GameObject police = Runtime.Prefab("Police");
		police.tag = "Enemy";
		police.layer = 15;
		Add<Animator>(police, a => { a.AddEvent("SlashTrigger", 0f, "AnimAttackStart"); a.AddEvent("SlashTrigger", 0.5f, "AnimAttack"); });
		Add<NavMeshAgent>(police);
		Add<AIEngine>(police);
		Shape<CapsuleCollider>(police, new Vector3(0.4f, 1.8f, 0f), new Vector3(0f, 0.9f, 0f));
		Add<ragdoll>(police, r => r.ragdollPrefab = boyDoll);
		Transform pistol = Bone("Pistol", police.transform, 0.25f, 1.4f, 0.7f);
		Add<KeisatsuAI>(police, k =>
		{
			k.TransHead = Bone("PoliceHead", police.transform, 0f, 1.6f, 0f);
			k.TransPistol = k.GunTrans = pistol;
			k.DropWepon = drops[(int)PlayerWeapon.EWeaponType.eGun];
			k.WayPoint = Runtime.Prefab("WayPoint");
		});
		PoliceMgr policeMgr = GameObject.Find("PoliceMgr").GetComponent<PoliceMgr>();
		policeMgr.PoliceObjList = new[] { police };
		policeMgr.PositionObj = Spot("PoliceGate", null, -20f, -23f, 0f);

		GameObject cat = Put("Cat", new Vector3(-48.15f, 0.68f, 4.28f), "Neko");
		Add<NavMeshAgent>(cat);
		Add<AIEngine>(cat);
		Shape<CapsuleCollider>(cat, new Vector3(0.2f, 0.4f, 0f), new Vector3(0f, 0.2f, 0f));
		Add<Animator>(Obj("CatModel", cat.transform));
		Add<CatAI>(cat, c => { c.TransHead = Bone("CatHead", cat.transform, 0f, 0.35f, 0.2f); c.HomeObj = Spot("CatHome", null, -48.15f, 4.28f, 0f); });
		Cat.SmoothFollow follow = Add<Cat.SmoothFollow>(Obj("CatCam"));
		foreach (var (field, value) in new (string, object)[] { ("target", cat.transform), ("distance", 3f), ("height", 1.5f), ("rotationDamping", 3f), ("heightDamping", 2f) })
			typeof(Cat.SmoothFollow).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(follow, value);

		Vehicle("Car", 4, -39.2f, 10f, false);
		Vehicle("Bike", 1, -36f, 10f, true);
		UnityEngine.Object.Instantiate(drops[(int)PlayerWeapon.EWeaponType.eMop], new Vector3(-70.4f, 0.98f, 18.6f), Quaternion.identity).name = "Mop";

		HairPhysics(player);
		Add<PhysicalBoneWindZone>(Put("WindZone", new Vector3(-49f, 0.68f, -5.5f)), w => { w.windMode = WindZoneMode.Spherical; w.windMain = 3f; w.radius = 10f; });
	}

	/// <summary>The markers of PositionMgr: lists keyed by StudentNo (seats with their bags, eat spots, teachers' spots at
	/// 101..106), morning spots by ClassNo*6+AttendNo, club spots by ClubIndex, home spots by slot (ten shared), warps and
	/// the police home; and the classroom's walls (layer 17), which block sight.</summary>
	static void Places(PositionMgr pm)
	{
		Transform root = pm.transform;
		pm.SeatList = new GameObject[101];
		pm.EatList = new GameObject[101];
		for (int s = 0; s <= 100; s++)
		{
			int c = Math.Min(s / 20, 4), a = s - c * 20;
			GameObject seat = pm.SeatList[s] = Spot("Seat" + s, root, -44f - c * 5 - a % 5, 14f + a / 5 * 1.2f, 180f);
			GameObject bagOnChair = Obj("Bag" + s, seat.transform);
			bagOnChair.SetActive(false);
			Add<StudentChair>(seat, ch => ch.BagObj = bagOnChair);
			pm.EatList[s] = Spot("Eat" + s, root, -26f - s % 10 * 1.2f, 6f - s / 10 * 1.2f, 0f);
		}
		foreach (var (x, z, w, d) in new[] { (-56f, 12.9f, 27f, 0.2f), (-56f, 20f, 27f, 0.2f), (-42.5f, 16.45f, 0.2f, 7.1f), (-69.5f, 16.45f, 0.2f, 7.1f) })
		{
			GameObject wall = Spot("ClassroomWall", root, x, z, 0f);
			wall.layer = 17;
			Shape<BoxCollider>(wall, new Vector3(w, 3f, d), new Vector3(0f, 1.5f, 0f));
		}
		pm.MorningList = new GameObject[30];
		for (int i = 0; i < 30; i++)
			pm.MorningList[i] = Spot("Morning" + i, root, -38f - i % 3 * 1.2f, 15f + i / 6 * 2.6f + i % 6 / 3 * 1.2f, i % 6 / 3 * 180f);
		var clubs = new GameObject[12][];
		for (int k = 0; k < 12; k++)
		{
			clubs[k] = new GameObject[9];
			for (int j = 0; j < 9; j++)
			{
				Vector3 p = ClubSpot(k, j);
				clubs[k][j] = Spot("Club" + k + "_" + j, root, p.x, p.z, 0f);
			}
		}
		pm.ClubSwimList = clubs[0]; pm.ClubSoccerList = clubs[1]; pm.ClubVolleyList = clubs[2]; pm.ClubComputerList = clubs[3];
		pm.ClubBasketList = clubs[4]; pm.ClubTennisList = clubs[5]; pm.ClubMusicList = clubs[6]; pm.ClubLibraryList = clubs[7];
		pm.ClubSienceList = clubs[8]; pm.ClubKendoList = clubs[9]; pm.ClubArtList = clubs[10]; pm.ClubGardenList = clubs[11];
		pm.SenseiStaffRoomList = new GameObject[107];
		pm.SenseiList = new GameObject[107];
		pm.SenseiEatList = new GameObject[107];
		for (int t = 101; t <= 106; t++)
		{
			int n = t - 101;
			pm.SenseiStaffRoomList[t] = Spot("StaffRoom" + t, root, -24f - n * 1.5f, 14f, 90f);
			pm.SenseiList[t] = Spot("Teach" + t, root, -46f - n % 5 * 5 - n / 5 * 1.5f, 13.3f, 0f);
			pm.SenseiEatList[t] = Spot("SenseiEat" + t, root, -26f - n * 1.5f, 8f, 180f);
		}
		pm.AppearList = new GameObject[107];
		for (int i = 0; i < 107; i++) pm.AppearList[i] = i < 10 ? Spot("Home" + i, root, -40f - i * 0.5f, 10f - i % 2, 180f) : pm.AppearList[i % 10];
		pm.PoliceObj = Spot("PoliceHome", root, -20f, -20f, 0f);
		var warps = new List<GameObject>
		{
			Spot("WarpEntrance", root, -52.15f, 8.28f, 0f), Spot("WarpClassroom", root, -50f, 10f, 0f),
			Spot("WarpStaffRoom", root, -20f, 14f, 270f), Spot("WarpCafeteria", root, -31f, 9f, 180f),
			Spot("WarpClubs", root, -46f, -5.5f, 180f), Spot("WarpGate", root, -42f, 11f, 180f), Spot("WarpPolice", root, -20f, -16f, 180f),
			Spot("WarpHall", root, -39.2f, 14.2f, 0f), Spot("WarpBackRow", root, -68f, 18.4f, 180f), Spot("WarpGarage", root, -37.7f, 10f, 270f),
		};
		Vector3 burner = GameObject.Find("Incinerator").transform.position, shower = GameObject.Find("Shower").transform.position;
		warps.Add(Spot("WarpIncinerator", root, burner.x + 1.7f, burner.z, 270f));
		warps.Add(Spot("WarpShower", root, shower.x, shower.z, 270f));
		pm.WarpList = warps.ToArray();
	}

	static Vector3 ClubSpot(int club, int j)
	{
		return new Vector3(-48f - club % 4 * 5 - j % 3, 0.68f, -6f - club / 4 * 5 - j / 3);
	}

	static GameObject Spot(string name, Transform parent, float x, float z, float yaw)
	{
		GameObject go = Put(name, new Vector3(x, 0.68f, z), null, parent);
		go.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
		return go;
	}

	/// <summary>A person prefab: walks by NavMeshAgent and AIEngine, is built from its costume list by NpcModel, and leaves a body.</summary>
	static GameObject Person(string name, string tag, GameObject[] costumes, GameObject doll, Action<GameObject> ai)
	{
		GameObject go = Runtime.Prefab(name);
		go.tag = tag;
		go.layer = 15;
		Add<NavMeshAgent>(go);
		Add<AIEngine>(go);
		Body(go, costumes, doll);
		ai(go);
		return go;
	}

	static void Body(GameObject go, GameObject[] costumes, GameObject doll)
	{
		Shape<CapsuleCollider>(go, new Vector3(0.3f, 1.8f, 0f), new Vector3(0f, 0.9f, 0f));
		Add<NpcModel>(go, m => m.ModelList = costumes);
		Add<ragdoll>(go, r => r.ragdollPrefab = doll);
	}

	/// <summary>
	/// A student's or teacher's costume model: the Animator with the clip events its controller fires (relayed by
	/// StudentWeapon or SenseiWeapon), the bones, the face and the parts script that puts hair and accessories on.
	/// </summary>
	static GameObject NpcCostume(string name, GameObject parts, Texture[] faces, GameObject bag, GameObject phone, bool teacher)
	{
		GameObject go = Runtime.Prefab(name);
		Animator anim = Add<Animator>(go, a =>
		{
			a.AddEvent("PhoneTrigger", 0.5f, "PhoneAppearAnimation");
			a.AddEvent("PhoneTrigger", 2f, "AnimationPhone");
			a.AddEvent("SlashTrigger", 0f, "AnimAttackStart");
			a.AddEvent(teacher ? "SlashTrigger" : "SlashTrigger&bFight=true", 0.3f, "AttackAnimation", "start");
			a.AddEvent("SlashTrigger&bFight=false", 0.3f, "TackleAnimation");
			a.AddEvent("TalkTrigger", 0.5f, "TalkAnim");
			a.AddEvent(teacher ? "ohayou" : "AisatsuTrigger&AisatsuNo=0", 0.3f, "OhayouAnimation");
			a.AddEvent(teacher ? "byebye" : "AisatsuTrigger&AisatsuNo=4", 0.3f, "ByeByeAnimation");
			a.AddEvent("AisatsuTrigger&AisatsuNo=1", 0.3f, "ByeByeAnimation");
			a.AddEvent("AisatsuTrigger&AisatsuNo=2", 0.3f, "FollowMeAnimation");
			a.AddEvent("AisatsuTrigger&AisatsuNo=3", 0.2f, "AnimKiss", "start");
			a.AddEvent("AisatsuTrigger&AisatsuNo=3", 3f, "AnimKiss", "end");
			a.AddEvent("AisatsuTrigger&AisatsuNo=5", 2f, "GotGiftAnimation");
		});
		Transform spine = Bone("Spine", go.transform, 0f, 1.1f, 0f), head = Bone("Head", spine, 0f, 0.5f, 0f);
		Transform hand = Bone("RightHand", spine, 0.25f, 0f, 0.5f);
		Face(go, faces);
		Add<NpcPartsScript>(go, p => { p.ScriptObj = parts; p.TransHead = head; p.TransBody = spine; p.TransHip = go.transform; });
		if (teacher)
			Add<SenseiWeapon>(go, w => { w.anim = anim; w.WeponList = new[] { null, phone }; w.RightHandTrans = hand; w.EyeTrans = head; });
		else
		{
			Add<SmoothLookAnim>(go);
			Add<StudentWeapon>(go, w =>
			{
				w.anim = anim;
				w.WeponList = new[] { null, bag, phone };
				w.HeadTrans = head;
				w.LeftShoulderTrans = spine;
				w.RightHandTrans = hand;
				w.RightFootTrans = go.transform;
			});
		}
		return go;
	}

	static void Face(GameObject go, Texture[] faces)
	{
		Skin(go);
		Add<NpcFaceTexChange>(go, f => f.TexList = faces);
	}

	/// <summary>
	/// A body: it keeps the pose it was left in (no ragdoll solver here). "Hips" is what the player grabs and lets
	/// fall ("Pushable", a Rigidbody), "Corpse" what people see and the incinerator burns ("LookShitai",
	/// layer 27); the blood stain (a decal in the "Blood" pool, which the mop fades) stays where the person fell.
	/// SetDollNo dresses it with the person's look.
	/// </summary>
	static GameObject Doll(string name, int gender, GameObject parts, Texture[] faces)
	{
		GameObject go = Runtime.Prefab(name);
		go.tag = "doll";
		Add<DollObj>(go, d => d.GenderNo = gender);
		GameObject hips = Obj("Hips", go.transform, "Pushable");
		Rigid(hips, false, true).drag = 3f;
		Shape<BoxCollider>(hips, new Vector3(0.5f, 1.7f, 0.4f), new Vector3(0f, 0.85f, 0f));
		GameObject corpse = Obj("Corpse", hips.transform, "LookShitai");
		corpse.layer = 27;
		Shape<BoxCollider>(corpse, new Vector3(0.5f, 1.7f, 0.4f), new Vector3(0f, 0.85f, 0f));
		Add<Shitai>(corpse, s => s.dollobj = go.GetComponent<DollObj>());
		Transform spine = Bone("Spine", hips.transform, 0f, 1.1f, 0f), head = Bone("Head", spine, 0f, 0.5f, 0f);
		Face(go, faces);
		Add<NpcPartsScript>(go, p => { p.ScriptObj = parts; p.TransHead = head; p.TransBody = spine; p.TransHip = hips.transform; });
		GameObject stain = Obj("BloodStain", go.transform);
		stain.transform.localScale = new Vector3(4f, 4f, 4f);
		Add<Projection>(stain, pr => pr.pool = "Blood");
		return go;
	}

	/// <summary>
	/// A parked vehicle ("Vehicle", ItemCar) and the ridden one it becomes (PoliceCar with its seat, handles and pedals,
	/// a trigger that runs people over, and the asset's controller); getting off parks it again.
	/// </summary>
	static void Vehicle(string name, int no, float x, float z, bool bike)
	{
		GameObject parked = Runtime.Prefab(name);
		parked.tag = "Vehicle";
		Rigid(parked);
		Shape<BoxCollider>(parked, new Vector3(1.6f, 1.4f, bike ? 2f : 3.6f), new Vector3(0f, 0.7f, 0f), true);

		GameObject ridden = Runtime.Prefab(name + "Ridden");
		Rigid(ridden, false);
		Shape<BoxCollider>(ridden, new Vector3(1.2f, 1.4f, bike ? 2f : 3.6f), new Vector3(0f, 0.7f, 0.4f), true);
		if (bike) Add<RMCRealisticMotorcycleController>(ridden); else Add<SCC_Inputs>(ridden);
		Transform handleL = Bone("HandleL", ridden.transform, -0.3f, 1.1f, 0.6f), handleR = Bone("HandleR", ridden.transform, 0.3f, 1.1f, 0.6f);
		Transform pedalL = Bone("PedalL", ridden.transform, -0.2f, 0.3f, 0f), pedalR = Bone("PedalR", ridden.transform, 0.2f, 0.3f, 0f);
		Add<PoliceCar>(ridden, p =>
		{
			p.CarObj = parked;
			p.No = no;
			p.Pos = Bone("Seat", ridden.transform, 0f, 1.6f, -0.2f);
			p.HandleL = handleL; p.HandleR = handleR; p.PedalL = pedalL; p.PedalR = pedalR;
		});
		Add<ItemCar>(parked, i => i.CarObj = ridden);

		GameObject scene = (GameObject)UnityEngine.Object.Instantiate(parked, new Vector3(x, 0.68f, z), Quaternion.identity);
		scene.name = name;
	}

	/// <summary>
	/// Every bone hair of the player's model gets a ponytail of three spring bones (PhysicalBone under a
	/// PhysicalBoneManager), kept out of a sphere at the player's head; hair physics on (the pause menu) wears them.
	/// </summary>
	static void HairPhysics(GameObject player)
	{
		GameObject head = Bone("HairCollider", player.transform, 0f, 1.6f, 0f).gameObject;
		Add<SphereCollider>(head, c => { c.radius = 0.1f; c.enabled = false; });
		PhysicalBoneCollider collider = Add<PhysicalBoneCollider>(head);
		PlayerModel model = player.GetComponentInChildren<PlayerModel>();
		var done = new HashSet<GameObject>();
		foreach (GameObject[] list in new[] { model.FemaleModel, model.MaleModel })
			foreach (GameObject costume in list)
				foreach (GameObject hair in costume.GetComponent<PlayerPartsScript>().ScriptObj.GetComponent<PlayerBoneHead>().HairList)
				{
					if (!done.Add(hair)) continue;
					Transform t = Bone("HairRoot", hair.transform, 0f, 0.05f, -0.1f);
					PhysicalBone bone = Add<PhysicalBone>(t.gameObject, b => { b.boneAxis = AxisEnum.zReverse; b.radius = 0.02f; });
					foreach (string n in new[] { "HairBone1", "HairBone2", "HairTip" }) t = Bone(n, t, 0f, 0f, -0.15f);
					Add<PhysicalBoneManager>(hair, m => { m.boneRoots.Add(bone); m.globalColliders.Add(collider); });
				}
	}
}
