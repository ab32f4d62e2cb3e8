/*
 * Drives one student NPC. Create builds its model, weapon, hair and face, and looks up its seat,
 * home and club anchor objects from the shared VariableMgr managers. Each frame, Update runs a
 * perception check and then a schedule-driven state machine. Each State_ method sets the state
 * enum, resets TaskCount, and reconfigures the AIEngine node, target, speed and Animator
 * parameters; most refuse when already in that state or when IsAct reports an interaction. Arrival
 * is read from AIEngine reaching Goal, with GoalTrigger gating one-shot actions. Create must run
 * before Update, which relies on aiEngine, anim, MyChair and m_Index.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Expects NavMeshAgent, CapsuleCollider and AIEngine on the same GameObject, with NpcModel and
/// StudentWeapon among its children; Create and the Warp methods fetch them with GetComponent and
/// GetComponentInChildren.
/// </summary>
public class GirlAI : MonoBehaviour
{
	/// <summary>
	/// Behaviour modes. The class only compares them for equality. The values listed in IsAct count
	/// as interactions that block schedule-driven moves.
	/// </summary>
	public enum StateType
	{
		Normal,
		GotoClass,
		Club,
		Talk,
		Hello,
		FollowMe,
		Stop,
		ByeBye,
		Kiss,
		Eat,
		GoHome,
		Shock,
		LockPlayer,
		HomeRoom,
		CameraPose,
		Club_Soccer,
		Club_Basket,
		Club_Karate,
		Club_Swim,
		Morning,
		ReportSensei,
		MoveShitai,
		Fight,
		Phone,
		GotGift,
	}

	/// <summary>
	/// Prefabs indexed by weapon number. RelaseWeapon spawns DropWeponList[1] only, so the array
	/// needs at least two entries.
	/// </summary>
	public GameObject[] DropWeponList;

	private CapsuleCollider col;
	private Transform TransHead;
	private Animator anim;
	private NavMeshAgent nav;
	/// <summary>
	/// Perception helper. Update calls Cal every frame, then reads IsLockShitai, IsLockPlayer,
	/// PlayerDistance and the recorded Shitai info from it.
	/// </summary>
	private HumanAI ai=new HumanAI();
	private StateType state;
	/// <summary>
	/// Index into VariableMgr.StudentDataList and into every per-student SaveManager array;
	/// assigned in Create.
	/// </summary>
	private int m_Index;
	/// <summary>
	/// Holds the weapon number across a costume rebuild, so that SetHair can recreate the same item
	/// on the new model.
	/// </summary>
	private int WeaponNoBuf;

	/// <summary>
	/// While true, Update handles only the ReportSensei and MoveShitai follow-ups and then returns,
	/// skipping the schedule. SetAINormal also refuses to run while it is set.
	/// </summary>
	private bool	ShockFlag;
	/// <summary>
	/// Set on spotting an armed player or on entering Fight. Update checks it so the weapon
	/// reaction does not repeat while it stays set.
	/// </summary>
	private bool	LockPlayerFlag;
	private bool	DeadFlag;
	private int		ClubNo;
	/// <summary>
	/// Seconds counted for timeouts: 24 s of lagging in GotoClass and 10 s near the target in
	/// MoveShitai. Every state entry zeroes it.
	/// </summary>
	private float	TaskCount;
	private StudentChair	MyChair;
	private NpcModel	m_NpcModel;
	private StudentWeapon	m_Weapon;
	private GameObject	HomeObj;
	private GameObject	ClubObj;
	private GameObject	SenseiObj;
	private GameObject	GiftObj;

	private Vector3	SeatPos;

	private AIEngine	aiEngine;


	public HumanAI GetAI()
	{
		return( ai );
	}

	public int GetWeaponNo()
	{
		return( m_Weapon.GetNo() );
	}

	public StateType GetState()
	{
		return( state );
	}

	public int GetIndex()
	{
		return( m_Index );
	}

	public Transform GetTransHead()
	{
		return( TransHead );
	}

	public void TalkAnim()
	{
		int num;

		// The int overload excludes the maximum, so TalkNo is 0 to 3.
		num = Random.Range(0,4);
		anim.SetInteger("TalkNo",num);
	}

	public void WarpStartPos()
	{
		// Fetched here because this can run before Create has assigned nav.
		nav = GetComponent<NavMeshAgent>();

		GameObject obj;
		Vector3	tmppos;
		tmppos = new Vector3();

		obj = VariableMgr.posmgr.GetSeatObj(VariableMgr.StudentDataList[m_Index].StudentNo);

		int tmp;
		// Every fifth index (0, 5, 10, ...) starts on a fixed grid instead of at its seat. Example
		// for m_Index 15: x = -47 - 5 = -52, row 1, z = 22 - 2.8 = 19.2, facing 180 degrees.
		tmp = (m_Index%5);
		if( tmp==0 )
		{
			tmppos = new Vector3(-47f,0.68f,22f);
			tmppos.x -= (m_Index % 10)*1f;

			// For index 0 the row would be 0 anyway, so the guard does not change the result.
			if( m_Index>0 )
			{
				int row;
				row = (m_Index / 10);
				tmppos.z -= (row*2.8f);
			}
			transform.rotation = Quaternion.Euler(new Vector3(0f,180f,0f)); 
		}
		else
		{
			tmppos = obj.transform.position;
			transform.rotation = obj.transform.rotation;
		}

		// Warp teleports the agent without pathing, so no walk animation plays.
		nav.Warp(tmppos);

	}

	public void WarpHomePos()
	{
		// Does nothing if Create found no home object.
		if( HomeObj )
		{
			nav = GetComponent<NavMeshAgent>();
			nav.Warp(HomeObj.transform.position);
			transform.rotation = HomeObj.transform.rotation;
			// In game mode 1, clears the flag that Update sets when this student reaches home and
			// is destroyed.
			if( SaveData.GameMode == 1 )
			{
				SaveManager.m_data.bStudentHomeFlag[m_Index] = false;
			}

		}
	}


	public void WarpSavePos()
	{
		nav = GetComponent<NavMeshAgent>();
		// Restores the pose saved for this index. The save arrays must hold an entry at m_Index.
		nav.Warp(SaveManager.m_data.StudentPos[m_Index]);
		transform.rotation = SaveManager.m_data.StudentRot[m_Index];
	}

	public void WarpClubPos()
	{
		if( ClubObj )
		{
			nav = GetComponent<NavMeshAgent>();
			nav.Warp(ClubObj.transform.position);
			transform.rotation = ClubObj.transform.rotation;
		}
	}

	//--------------------------------------
	public void InitFlag()
	{
		// Leaves the Animator and AIEngine as they are. Update uses it before destroying at home
		// and to end a fight.
		ShockFlag		= false;
		LockPlayerFlag	= false;

		state          = StateType.Normal;
	}

	/// <summary>
	/// Reads ClubNo, so it must run after ClubNo is assigned, as Create does.
	/// </summary>
	public void InitAnimation()
	{	anim.SetBool("bFight",false);
		anim.SetBool("shock",false);
		anim.SetBool("sit",false);
		anim.SetBool("bTalk",false);
		anim.SetBool("bClub",false);
		anim.SetInteger("ClubNo",ClubNo);
		anim.SetFloat("speed",0f);
	}

	void OnDestroy()
	{
		// A killed student keeps StudentCreateFlag true. Any other destruction, including the
		// go-home destroy in Update, clears it.
		if( SaveManager.m_data.bKill[m_Index] == false )
		{
			VariableMgr.StudentCreateFlag[m_Index] = false;
		}
	}

	public void ChangeCostume(int no)
	{
		// Returns early when the saved costume for this gender already equals no, so a repeat call
		// does not rebuild the model.
		if( VariableMgr.StudentDataList[m_Index].GenderNo == 0 )
		{
			if( SaveManager.m_data.StudentCostumeFemale[m_Index] == no )
			{
				return;
			}
		}
		else
		{
			if( SaveManager.m_data.StudentCostumeMale[m_Index] == no )
			{
				return;
			}
		}

		// Captured before the rebuild, because SetHair re-fetches m_Weapon from the new children.
		WeaponNoBuf = m_Weapon.GetNo();

		// Both gender branches rebuild the model the same way; they differ only in which save
		// array records the costume.
		m_NpcModel = GetComponentInChildren<NpcModel>();
		if( VariableMgr.StudentDataList[m_Index].GenderNo == 0 )
		{
			m_NpcModel.Create( this.gameObject,no );
			SaveManager.m_data.StudentCostumeFemale[m_Index] = no;
		}
		else
		{
			m_NpcModel.Create(this.gameObject,no);
			SaveManager.m_data.StudentCostumeMale[m_Index] = no;
		}


		// The rebuild replaces the head and Animator, so both are re-read and the AIEngine is
		// rebound to the new Animator. InitAnimation then reapplies the default flags.
		TransHead = m_NpcModel.GetHeadTransform();
		anim = m_NpcModel.GetAnimator();
		aiEngine.SetAI( anim,nav );
		InitAnimation();
		// Hair, face and weapon are applied 0.1 s later by SetHair, which finds them again through
		// GetComponentInChildren.
		Invoke("SetHair",0.1f);
	}

	private void SetHair()
	{
		// Each part is optional here and skipped if absent. The weapon is recreated with the
		// number buffered by ChangeCostume.
		NpcPartsScript script;
		script = GetComponentInChildren<NpcPartsScript>();
		if( script )
		{
			script.SetStyle(VariableMgr.StudentDataList[m_Index].meganeno,VariableMgr.StudentDataList[m_Index].hatno,VariableMgr.StudentDataList[m_Index].bodyno,VariableMgr.StudentDataList[m_Index].HairNo,VariableMgr.StudentDataList[m_Index].HairColor);
			script.Create(VariableMgr.StudentDataList[m_Index].HairNo,VariableMgr.StudentDataList[m_Index].GenderNo);
		}
		NpcFaceTexChange face;
		face = GetComponentInChildren<NpcFaceTexChange>();
		if( face )
		{
			face.SetFace(VariableMgr.StudentDataList[m_Index].FaceNo);
		}
		m_Weapon = GetComponentInChildren<StudentWeapon>();
		if( m_Weapon )
		{
			m_Weapon.CreateItem(this,WeaponNoBuf);
		}
	}

	public void Create(int no,int WeaponNo,int cosNo)
	{
		// Order matters: m_Index must be set before any data lookup, and the model must exist
		// before TransHead, anim and SetAI use it.
		aiEngine = GetComponent<AIEngine>();
		col		= GetComponent<CapsuleCollider>();

		//内部変数
		m_Index = no;
		// OnDestroy clears this flag again unless the student was killed.
		VariableMgr.StudentCreateFlag[m_Index] = true;

		m_NpcModel = GetComponentInChildren<NpcModel>();
		if( VariableMgr.StudentDataList[m_Index].GenderNo == 0 )
		{
			m_NpcModel.Create( this.gameObject,cosNo );
			SaveManager.m_data.StudentCostumeFemale[m_Index] = cosNo;
		}
		else
		{
			m_NpcModel.Create(this.gameObject,cosNo);
			SaveManager.m_data.StudentCostumeMale[m_Index] = cosNo;
		}

		// パーツ
		TransHead = m_NpcModel.GetHeadTransform();
		anim = m_NpcModel.GetAnimator();


		// AI
		nav = GetComponent<UnityEngine.AI.NavMeshAgent>();
		aiEngine.SetAI( anim,nav );
		aiEngine.SetTargetObj( VariableMgr.posmgr.GetSeatObj(VariableMgr.StudentDataList[m_Index].StudentNo) );
		// Starts stopped, aimed at the seat. Update's schedule chooses the first real move.
		aiEngine.SetNode( AIEngine.Node.Stop );
		
		// 武器
		m_Weapon = GetComponentInChildren<StudentWeapon>();
		// Has no null check, so a StudentWeapon child is required.
		m_Weapon.CreateItem(this,WeaponNo);

		// 椅子
		GameObject seat;
		seat = VariableMgr.posmgr.GetSeatObj(VariableMgr.StudentDataList[m_Index].StudentNo);
		// Update reads MyChair at ReturnHome and on arrival in GotoClass and HomeRoom, so the seat
		// object needs a StudentChair.
		MyChair = seat.GetComponent<StudentChair>();

		// ヘアー
		NpcPartsScript script;
		script = GetComponentInChildren<NpcPartsScript>();
		if( script )
		{
			script.SetStyle(VariableMgr.StudentDataList[m_Index].meganeno,VariableMgr.StudentDataList[m_Index].hatno,VariableMgr.StudentDataList[m_Index].bodyno,VariableMgr.StudentDataList[m_Index].HairNo,VariableMgr.StudentDataList[m_Index].HairColor);
			script.Create(VariableMgr.StudentDataList[m_Index].HairNo,VariableMgr.StudentDataList[m_Index].GenderNo);
		}

		// Face
		NpcFaceTexChange face;
		face = GetComponentInChildren<NpcFaceTexChange>();
		if( face )
		{
			face.SetFace(VariableMgr.StudentDataList[m_Index].FaceNo);
		}
		// シャウト位置
		SeatPos = VariableMgr.posmgr.GetSeatObj(VariableMgr.StudentDataList[m_Index].StudentNo).transform.position;

		// ホームポジション
		GameObject home;
		home = VariableMgr.posmgr.AppearObj(m_Index);
		HomeObj = home;

		// クラブ
		ClubNo = VariableMgr.StudentDataList[m_Index].ClubNo;
		// Runs after ClubNo is assigned, so the Animator gets the right ClubNo.
		InitAnimation();

		// A ClubNo outside 0 to 11 leaves ClubObj null, and State_ToClub would then target null.
		switch( ClubNo )
		{
		case 0:
			ClubObj = VariableMgr.posmgr.ClubSwimObj(VariableMgr.StudentDataList[m_Index].ClubIndex);break;
		case 1:
			ClubObj = VariableMgr.posmgr.ClubSoccerObj(VariableMgr.StudentDataList[m_Index].ClubIndex);break;
		case 2:
			ClubObj = VariableMgr.posmgr.ClubVolleyObj(VariableMgr.StudentDataList[m_Index].ClubIndex);break;
		case 3:
			ClubObj = VariableMgr.posmgr.ClubComputerObj(VariableMgr.StudentDataList[m_Index].ClubIndex);break;
		case 4:
			ClubObj = VariableMgr.posmgr.ClubBasketObj(VariableMgr.StudentDataList[m_Index].ClubIndex);break;
		case 5:
			ClubObj = VariableMgr.posmgr.ClubTennisObj(VariableMgr.StudentDataList[m_Index].ClubIndex);break;
		case 6:
			ClubObj = VariableMgr.posmgr.ClubMusicObj(VariableMgr.StudentDataList[m_Index].ClubIndex);break;
		case 7:
			ClubObj = VariableMgr.posmgr.ClubLibraryObj(VariableMgr.StudentDataList[m_Index].ClubIndex);break;
		case 8:
			ClubObj = VariableMgr.posmgr.ClubSienceObj(VariableMgr.StudentDataList[m_Index].ClubIndex);break;
		case 9:
			ClubObj = VariableMgr.posmgr.ClubKendoObj(VariableMgr.StudentDataList[m_Index].ClubIndex);break;
		case 10:
			ClubObj = VariableMgr.posmgr.ClubArtObj(VariableMgr.StudentDataList[m_Index].ClubIndex);break;
		case 11:
			ClubObj = VariableMgr.posmgr.ClubGardenObj(VariableMgr.StudentDataList[m_Index].ClubIndex);break;
		}
	}


	public void TackleAnimation()
	{
		VariableMgr.soundMgr.attack( this.transform.position );
		// Reports a blow from the right foot with 0 as the last argument. AttackAnimation uses the
		// right hand with 1.
		VariableMgr.effectMgr.OnBlowCollision( this.transform.gameObject.name , m_Weapon.RightFootTrans , 0f );
	}

	public void AttackAnimation(string str)
	{
		// Only the "start" event plays the sound and reports the blow; any other string does
		// nothing.
		if( str == "start"  )
		{
			VariableMgr.soundMgr.attack( this.transform.position );
			VariableMgr.effectMgr.OnBlowCollision( this.transform.gameObject.name , m_Weapon.RightHandTrans , 1f );
		}
	}

	public void AnimKiss(string str)
	{
		// On "start", moves the player 0.35 units in front of the student along its forward axis
		// and turns its collider off. Any other string turns the collider back on.
		if( str == "start" )
		{
			Vector3 pos;
			pos = this.transform.position + this.transform.forward * 0.35f;
			VariableMgr.PlayerObj.transform.position = pos;
			col.enabled = false;
		}
		else
		{
			col.enabled = true;
		}
	}

	//-------

	private void RelaseWeapon()
	{
		int no;

		// Only weapon number 1 leaves a dropped copy, spawned at the held item's world position
		// and rotation. The held item is deleted afterwards in every case.
		no = m_Weapon.GetNo();
		if( no == 1 )
		{
			Transform tm;
			tm = m_Weapon.GetTransformObj();
			Vector3 tmppos;
			Quaternion tmprot;

			tmppos = tm.position;
			tmprot = tm.rotation;
			
			Instantiate(DropWeponList[no], tmppos, tmprot); // ナイフ
		}
		if( m_Weapon )
		{
			m_Weapon.DeleteItem();
		}
	}

	// 他のコードから判定できるように
	public bool IsShock()
	{
		return( ShockFlag );
	}

	public bool IsLook()
	{
		// Returns LockPlayerFlag, which State_LockPlayer and State_Fight set.
		return( LockPlayerFlag );
	}

	// 嫌がっているのに話しかける
	private void Exclamation()
	{
		// 感嘆符
		VariableMgr.makerMgr.Add(0,TransHead,0.5f);
	}

	private bool IsAct()
	{
		// Interaction and club-play states. Schedule moves and Fight refuse while this is true.
		// State_ToClub(true) bypasses the check so a club-play state can end.
		if( state == StateType.Talk ||
			state == StateType.ByeBye ||
			state == StateType.Phone ||
			state == StateType.Stop ||
			state == StateType.FollowMe ||
			state == StateType.Kiss ||
			state == StateType.Hello ||
			state == StateType.LockPlayer ||
			state == StateType.CameraPose ||
			state == StateType.Club_Soccer ||
			state == StateType.Club_Basket ||
			state == StateType.Club_Karate ||
			state == StateType.Club_Swim ||
			state == StateType.GotGift )
		{
			return( true );
		}
		return( false );
	}

	private void LoveEffect()
	{
		// ハート
		VariableMgr.makerMgr.Add(2,TransHead,0.5f);
	}

	private void SetAINormal()
	{
		// Called through Invoke by the timed reaction states. It only clears Animator flags and
		// the state; the AIEngine node is left for the next schedule call to replace, which
		// succeeds because Normal is not in IsAct.
		if( state == StateType.Normal ) return;

		// A pending timer therefore cannot end a shock or a fight.
		if( ShockFlag )  return;

		LockPlayerFlag = false;

		anim.SetBool("bFight",false);
		anim.SetBool("bClub",false);
		anim.SetBool("shock",false);
		anim.SetBool("bTalk",false);
		anim.SetBool("sit",false);

		TaskCount	= 	0f;
		state = StateType.Normal;
	}

	public bool State_ToClassRoom()
	{
		// Update calls this every frame during lessons; the same-state guard makes repeat calls
		// no-ops.
		if( state == StateType.GotoClass )	return( false );
		if( IsAct() )				return( false );

		anim.SetBool("bTalk",false);
		anim.SetBool("bClub",false);
		// SitNo is 0 or 1. The sit and position flags make AIEngine seat the student on arrival.
		anim.SetInteger("SitNo",Random.Range(0,2));
		aiEngine.SetSitFlag(true);
		aiEngine.SetPosFlag(true);
		aiEngine.SetTargetObj( VariableMgr.posmgr.GetSeatObj( VariableMgr.StudentDataList[m_Index].StudentNo ) );
		aiEngine.SetSpeed( 1f );
		aiEngine.SetNode( AIEngine.Node.GotoMove );

		TaskCount = 0f;
		state = StateType.GotoClass;

		return( true );
	}

	public bool State_ToClub(bool bActive=false)
	{
		// Update passes true when leaving a Club_ play state. Those states count in IsAct, so the
		// normal guards would block the return.
		if( bActive == false )
		{
			if( state == StateType.Club )	return( false );
			if( IsAct() )				return( false );
		}

		// Only club 3 sits at its spot.
		if( ClubNo == 3 )
		{
			aiEngine.SetSitFlag(true);
		}
		else
		{
			aiEngine.SetSitFlag(false);
		}
		anim.SetBool("bFight",false);
		anim.SetBool("bTalk",false);
		anim.SetBool("bClub",false);
		aiEngine.SetPosFlag(true);
		aiEngine.SetTargetObj(ClubObj);
		anim.SetInteger("ClubNo",ClubNo);
		aiEngine.SetSpeed(4f);
		aiEngine.SetNode(AIEngine.Node.GotoMove);

		TaskCount = 0f;
		state     = StateType.Club;
		return( true );
	}

	public bool State_Talk()
	{
		// Has no IsAct check, so it can interrupt any state but Talk.
		if( state == StateType.Talk )	return( false );

		anim.SetBool("bTalk",false);
		anim.SetBool("bClub",false);
		aiEngine.SetNode( AIEngine.Node.Reaction );

		TaskCount = 0f;
		state     = StateType.Talk;
		return( true );
	}

	public bool State_ToOhayou()
	{
		if( state == StateType.Hello )	return( false );

		aiEngine.SetNode( AIEngine.Node.Reaction );
		// Greeting pose 0. The Invoke returns the student to Normal after 4 s.
		anim.SetTrigger("AisatsuTrigger");
		anim.SetInteger("AisatsuNo",0);
		TaskCount = 0f;
		state     = StateType.Hello;
		Invoke("SetAINormal",4f);
		return( true );
	}

	public bool State_FollowMe()
	{
		if( state == StateType.FollowMe )	return( false );

		anim.SetBool("shock",false);
		anim.SetBool("bTalk",false);
		anim.SetBool("bClub",false);
		ShockFlag      = false;
		LockPlayerFlag = false;
		// Cancelling both timers stops an earlier reaction or shock from pulling the student out
		// of following. With the flags cleared above, this calms a shocked student.
		CancelInvoke("SetAINormal");
		CancelInvoke("ShockRun_Home");
		aiEngine.SetNode( AIEngine.Node.Follow );
		anim.SetTrigger("AisatsuTrigger");
		anim.SetInteger("AisatsuNo",2);
		TaskCount = 0f;
		state     = StateType.FollowMe;
		return( true );
	}

	public bool State_Stop()
	{
		if( state == StateType.Stop )	return( false );

		aiEngine.SetNode( AIEngine.Node.Stop );
		TaskCount = 0f;
		state     = StateType.Stop;
		return( true );
	}

	public bool State_ByeBye()
	{
		if( state == StateType.ByeBye )	return( false );

		aiEngine.SetNode( AIEngine.Node.Reaction );
		anim.SetTrigger("AisatsuTrigger");
		// The student whose index matches the saved LoverNo gets farewell pose 1; everyone else
		// gets 4. Back to Normal after 5 s.
		if( m_Index == SaveManager.m_data.LoverNo )
		{
			anim.SetInteger("AisatsuNo",1);
		}
		else
		{
			anim.SetInteger("AisatsuNo",4);
		}
		TaskCount = 0f;
		state     = StateType.ByeBye;
		Invoke("SetAINormal",5f);
		return( true );
	}
	public void State_ToKiss()
	{
		// Has no return value; the student returns to Normal after 6 s.
		if( state == StateType.Kiss )	return;

		aiEngine.SetNode( AIEngine.Node.Reaction );
		anim.SetTrigger("AisatsuTrigger");
		anim.SetInteger("AisatsuNo",3);
		state     = StateType.Kiss;
		TaskCount = 0f;
		LoveEffect();
		Invoke("SetAINormal",6f);
	}

	public bool State_ToEat()
	{
		if( state == StateType.Eat )	return( false );
		if( IsAct() )				return( false );

		anim.SetBool("bTalk",false);
		anim.SetBool("bClub",false);
		anim.SetInteger("SitNo",Random.Range(0,2));
		aiEngine.SetSitFlag(true);
		aiEngine.SetPosFlag(true);
		// Targets the eating spot for this StudentNo and moves at speed 4.
		aiEngine.SetTargetObj( VariableMgr.posmgr.GetEatObj( VariableMgr.StudentDataList[m_Index].StudentNo ) );
		aiEngine.SetSpeed( 4f );
		aiEngine.SetNode( AIEngine.Node.GotoMove );

		TaskCount = 0f;
		state = StateType.Eat;

		return( true );
	}

	public bool State_ToHome()
	{
		if( state == StateType.GoHome )	return( false );
		if( IsAct() )			return( false );

		anim.SetBool("bTalk",false);
		anim.SetBool("bClub",false);
		aiEngine.SetSitFlag(false);
		// Unlike the seat moves, the position flag is off. When the student arrives home, Update
		// destroys it.
		aiEngine.SetPosFlag(false);
		aiEngine.SetTargetObj( HomeObj );
		aiEngine.SetSpeed( 1f );
		aiEngine.SetNode( AIEngine.Node.GotoMove );

		TaskCount = 0f;
		state = StateType.GoHome;

		return( true );
	}

	/// <summary>
	/// ShockRun_Home runs 4 s later, unless State_FollowMe or State_GotGift calms the student
	/// first. Several code paths can call State_Shock again and queue more Invokes, and
	/// ShockRun_Home's GoHome guard turns the extra calls into no-ops.
	/// </summary>
	public bool State_Shock()
	{
		if( state == StateType.Shock )	return( false );

		LockPlayerFlag  = false;
		// Setting ShockFlag is what makes Update skip the schedule from now on.
		ShockFlag		= true;
		anim.SetBool("bTalk",false);
		anim.SetBool("bClub",false);
		anim.SetBool("shock",true);
		aiEngine.SetSitFlag(false);
		aiEngine.SetPosFlag(false);
		aiEngine.SetTargetObj( HomeObj );
		// Speed 0 and the Stop node keep the student frozen in place until ShockRun_Home fires.
		aiEngine.SetSpeed( 0f );
		aiEngine.SetNode( AIEngine.Node.Stop );

		TaskCount = 0f;
		state = StateType.Shock;

		// The music starts only while the police manager reports no discovery.
		if( VariableMgr.policeMgr.IsDiscovery() == false )
		{
			if( VariableMgr.bgmMgr )
			{
				VariableMgr.bgmMgr.Play("ToTS_Dance with Death_Full");
			}
		}

		Invoke("ShockRun_Home",4f);

		return( true );
	}

	public bool ShockRun_Home()
	{
		// The same-state guard makes any extra delayed calls do nothing.
		if( state == StateType.GoHome )	return( false );	//なにかの影響で処理が多重に

		anim.SetBool("bTalk",false);
		anim.SetBool("bClub",false);
		// ShockFlag stays true during the run, so on reaching home Update reports to the police
		// with the recorded Shitai position and number.
		anim.SetBool("shock",true);
		aiEngine.SetSitFlag(false);
		aiEngine.SetPosFlag(false);
		aiEngine.SetTargetObj( HomeObj );
		aiEngine.SetSpeed( 4f );
		aiEngine.SetNode( AIEngine.Node.GotoMove );

		TaskCount = 0f;
		state = StateType.GoHome;

		return( true );
	}

	public bool State_LockPlayer()
	{
		// Has no IsAct check. The lock flag is cleared by SetAINormal after 8 s, so the weapon
		// reaction can happen again afterwards.
		if( state == StateType.LockPlayer )	return( false );

		anim.SetBool("bTalk",false);
		anim.SetBool("bClub",false);
		aiEngine.SetNode( AIEngine.Node.Reaction );

		TaskCount = 0f;
		state = StateType.LockPlayer;
		Exclamation();

		LockPlayerFlag = true;

		Invoke("SetAINormal",8f);
		return( true );
	}

	public bool State_ToHomeRoom()
	{
		if( state == StateType.HomeRoom )	return( false );
		if( IsAct() )			return( false );

		anim.SetBool("bTalk",false);
		anim.SetBool("bClub",false);
		aiEngine.SetSitFlag(false);
		// Walks to the seat without sitting. On arrival, Update collects the bag and then sends
		// the student home.
		aiEngine.SetPosFlag(true);
		aiEngine.SetTargetObj( VariableMgr.posmgr.GetSeatObj( VariableMgr.StudentDataList[m_Index].StudentNo ) );
		aiEngine.SetSpeed( 1f );
		aiEngine.SetNode( AIEngine.Node.GotoMove );

		TaskCount = 0f;
		state = StateType.HomeRoom;

		return( true );
	}

	public bool State_CameraPose()
	{
		if( state == StateType.CameraPose )	return( false );
		// Refused while following or while shocked or locked on the player. CameraNo is 0 to 6,
		// and the pose ends after 12 s.
		if( state == StateType.FollowMe )	return( false );
		if( ShockFlag == true || LockPlayerFlag == true )	return( false );

		aiEngine.SetNode( AIEngine.Node.Reaction );
		TaskCount = 0f;
		state = StateType.CameraPose;
		anim.SetBool("bTalk",false);
		anim.SetBool("bClub",false);
		anim.SetTrigger("CameraTrigger");
		anim.SetInteger("CameraNo",Random.Range(0,7));
		Invoke("SetAINormal",12f);

		return( true );
	}

	public bool State_ClubSoccer()
	{
		if( state == StateType.Club_Soccer )	return( false );
		if( IsAct() )				return( false );

		anim.SetBool("bTalk",false);
		// Each chase state passes its own three AIEngine distance values: soccer (1, 0.4, 1),
		// basket and Club_Karate (1, 0.6, 1), Fight (1, 0.5, 0.5).
		aiEngine.SetAttackDistance(1f,0.4f,1f);
		aiEngine.SetNode( AIEngine.Node.Chase );
		TaskCount = 0f;
		state = StateType.Club_Soccer;

		return( true );
	}

	public bool State_ClubBasket()
	{
		if( state == StateType.Club_Basket )	return( false );
		if( IsAct() )				return( false );

		anim.SetBool("bTalk",false);
		aiEngine.SetAttackDistance(1f,0.6f,1f);
		aiEngine.SetNode( AIEngine.Node.Chase );
		TaskCount = 0f;
		state = StateType.Club_Basket;

		return( true );
	}

	
	public bool State_ClubKarate()
	{
		if( state == StateType.Club_Karate )	return( false );
		if( IsAct() )				return( false );

		anim.SetBool("bTalk",false);
		aiEngine.SetAttackDistance(1f,0.6f,1f);
		aiEngine.SetNode( AIEngine.Node.Chase );
		TaskCount = 0f;
		state = StateType.Club_Karate;

		return( true );
	}

	public bool State_ClubSwim()
	{
		if( state == StateType.Club_Swim )	return( false );
		if( IsAct() )				return( false );

		anim.SetBool("bTalk",false);
		// Follows rather than chases. Update ends this state when the player's bPoolF becomes
		// false.
		aiEngine.SetNode( AIEngine.Node.Follow );
		TaskCount = 0f;
		state = StateType.Club_Swim;

		return( true );
	}

	public bool State_ToMorning()
	{
		if( state == StateType.Morning )	return( false );
		if( IsAct() )				return( false );

		anim.SetBool("bTalk",false);
		aiEngine.SetSitFlag(false);
		aiEngine.SetPosFlag(true);
		// The morning spot is chosen by ClassNo and AttendNo.
		aiEngine.SetTargetObj( VariableMgr.posmgr.MorningPosObj(
			VariableMgr.StudentDataList[m_Index].ClassNo,
			VariableMgr.StudentDataList[m_Index].AttendNo ) );
		aiEngine.SetSpeed(1f);
		aiEngine.SetNode( AIEngine.Node.GotoMove );

		TaskCount = 0f;
		state = StateType.Morning;

		return( true );
	}

	// 先生に報告する
	public bool State_ToSensei()
	{
		if( state == StateType.ReportSensei )	return( false );

		LockPlayerFlag  = false;
		// ShockFlag is set before the teacher search, so Update's shock branch handles
		// ReportSensei and the schedule is skipped.
		ShockFlag		= true;
		anim.SetBool("shock",true);
		anim.SetBool("bTalk",false);
		anim.SetBool("bClub",false);

		aiEngine.SetSitFlag(false);
		aiEngine.SetPosFlag(false);

		GameObject[] sensei;
		GameObject obj;

		sensei = GameObject.FindGameObjectsWithTag("Sensei");
		obj    = null;

		// With no "Sensei"-tagged object, the student falls back to State_Shock. That succeeds
		// because the state is not yet Shock.
		if( sensei.Length == 0 )
		{
			State_Shock();		// セリフ表示
			return( false );
		}

		int no;
		// Picks one of the tagged objects at random; the maximum is exclusive.
		no = Random.Range(0,sensei.Length);
		obj = sensei[no];
		if( obj == null )
		{
			State_Shock();
			return( false );
		}

		// Remembered so Update can retarget every frame while the teacher moves, and later tell
		// the teacher's SenseiAI.
		SenseiObj = obj;
		aiEngine.SetTargetObj(obj);
		aiEngine.SetSpeed( 4f );
		aiEngine.SetNode( AIEngine.Node.GotoMove );

		TaskCount = 0f;
		state = StateType.ReportSensei;

		return( true );
	}

	public bool State_MoveShitai()
	{
		if( state == StateType.MoveShitai )	return( false );

		anim.SetBool("bTalk",false);
		anim.SetBool("bClub",false);

		aiEngine.SetSitFlag(false);
		aiEngine.SetPosFlag(false);
		// Without a recorded ShitaiObj, the student goes straight to shock instead.
		if( ai.ShitaiObj == null )
		{
			State_Shock();
			return( false );
		}
		aiEngine.SetTargetObj(ai.ShitaiObj);
		aiEngine.SetSpeed( 4f );
		aiEngine.SetNode( AIEngine.Node.GotoMove );

		TaskCount = 0f;
		state = StateType.MoveShitai;

		return( true );
	}

	public bool State_Fight()
	{
		if( state == StateType.Fight )	return( false );
		if( IsAct() )			return( false );

		// Both flags are set. ShockFlag makes Update skip the schedule, and LockPlayerFlag selects
		// Update's fight-exit check. InitFlag clears both when the fight ends.
		ShockFlag      = true;
		LockPlayerFlag = true;

		Exclamation();
		aiEngine.SetAttackDistance(1f,0.5f,0.5f);
		aiEngine.SetNode( AIEngine.Node.Chase );

		anim.SetBool("bTalk",false);
		anim.SetBool("bFight",true);

		state = StateType.Fight;
		TaskCount = 0f;
		return( true );
	}

	// プレイヤーが血に反応
	public bool State_Phone()
	{
		if( state == StateType.Phone )	return( false );

		// Clears both flags so the schedule can resume once SetAINormal fires after 10 s.
		LockPlayerFlag		= false;
		ShockFlag			= false;
		aiEngine.SetNode( AIEngine.Node.Reaction );
		anim.SetTrigger("PhoneTrigger");
		state     = StateType.Phone;
		TaskCount = 0f;
		Invoke("SetAINormal",10f);
		return( true );
	}

	public void GotGiftAnimation()
	{
		// Destroys the held gift, if there is one.
		if( GiftObj )
		{
			Destroy(GiftObj);
		}
	}

	public void SetGiftObj(GameObject obj)
	{
		// Replaces any gift already held. The copy is parented to the right hand, and the prefab's
		// local pose is copied so its authored offset applies relative to the hand.
		if( GiftObj )
		{
			Destroy(GiftObj);
		}
		GiftObj = Instantiate(obj,m_Weapon.RightHandTrans.position,m_Weapon.RightHandTrans.rotation);
		GiftObj.transform.parent = m_Weapon.RightHandTrans;
		GiftObj.transform.localPosition = obj.transform.localPosition;
		GiftObj.transform.localRotation = obj.transform.localRotation;
		GiftObj.transform.localScale    = obj.transform.localScale;
	}

	public bool State_GotGift()
	{
		if( state == StateType.GotGift )	return( false );

		anim.SetBool("shock",false);
		anim.SetBool("bTalk",false);
		anim.SetBool("bClub",false);
		ShockFlag      = false;
		LockPlayerFlag = false;
		// Mirrors State_FollowMe with greeting pose 5 and a heart marker, so a gift also calms a
		// shocked student.
		CancelInvoke("SetAINormal");
		CancelInvoke("ShockRun_Home");
		aiEngine.SetNode( AIEngine.Node.Follow );
		anim.SetTrigger("AisatsuTrigger");
		anim.SetInteger("AisatsuNo",5);
		TaskCount = 0f;
		state     = StateType.GotGift;

		LoveEffect();

		return( true );
	}

	void Update()
	{
		// Runs first so that every perception query below sees this frame's data.
		ai.Cal(this.transform);

		if( state == StateType.GoHome )
		{
			// Home is reached only through ShockRun_Home or State_ToHome. Destroy is deferred to
			// the end of the frame, so the rest of Update still runs this frame.
			if( aiEngine.GetNode() == AIEngine.Node.Goal )
			{
				if( aiEngine.GoalTrigger() == true )
				{
					if( ShockFlag == true )
					{
						VariableMgr.policeMgr.OnPolice(ai.ShitaiPos,ai.ShitaiNo);
					}
					InitFlag();
					SaveManager.m_data.bStudentHomeFlag[m_Index] = true;
					Destroy( this.gameObject );
					Destroy( this );
				}
			}
		}

		// Normal and Report types react by fleeing or reporting. Every other type fights, or
		// phones on seeing blood or a Shitai.
		if( VariableMgr.StudentDataList[m_Index].type == Student.StudentType.Normal || 
			VariableMgr.StudentDataList[m_Index].type == Student.StudentType.Report )
		{
			if( ShockFlag == false )
			{
				// Spotting a Shitai within 16 units records it; then Report types go to a teacher
				// and Normal types go into shock.
				if( ai.IsLockShitai( TransHead , 16f ) == true )
				{
					if( ai.ShitaiObj )
					{
						ai.SetShitaiInfo(ai.ShitaiObj);
					}
					if( VariableMgr.StudentDataList[m_Index].type == Student.StudentType.Report )
					{
						State_ToSensei();
					}
					else
					{
						State_Shock();
					}
				}
				else
				{
					if( VariableMgr.PlayerScript.IsGrabHuman() == true ||
						VariableMgr.PlayerScript.IsGrabGun()==true )
					{
						// A player grabbing a human or a gun, seen within 48 units, is itself
						// recorded as the Shitai info before the shock.
						if( ai.IsLockPlayer( GetTransHead() , 48f ) == true )
						{
							ai.SetShitaiInfo(VariableMgr.PlayerObj);
							State_Shock();
						}
					}
					else
					{
						// A player holding only a weapon triggers State_LockPlayer once until the
						// lock flag clears.
						if( LockPlayerFlag == false && VariableMgr.PlayerScript.IsGrabWepon() == true )
						{
							// 凶器に反応
							if( ai.IsLockPlayer( GetTransHead() , 48f ) == true )
							{
								// 視線の先にプレイヤーを凶器を装備して発見
								State_LockPlayer();
							}
						}
					}
				}
			}
		}
		else
		{
			// 恐怖心
			if( VariableMgr.PlayerScript.IsGrabWepon() == true ||
				VariableMgr.PlayerScript.IsGrabHuman() == true )
			{
				// Fighting types attack an armed or grabbing player seen within 20 units.
				if( IsAct()==false )
				{
					if( ai.IsLockPlayer( GetTransHead() , 20f ) == true )
					{
						State_Fight();
					}
				}
			}
			else
			{
				if( VariableMgr.PlayerScript.IsBlood() == true )
				{
					if( IsAct()==false )
					{
						// Blood is noticed only within 4 units, and only while the police manager
						// reports no appearance for this index.
						if( VariableMgr.policeMgr.IsAppear(m_Index) == false )
						{
							if( ai.IsLockPlayer( GetTransHead() , 4f ) == true )
							{
								// 血を発見
								State_Phone();
							}
						}
					}
				}
			}

			if( LockPlayerFlag == true )
			{
				if( state == StateType.Fight )
				{
					// The fight ends when the player is dead, holds neither weapon nor human, or
					// is more than 24 units away.
					if( VariableMgr.PlayerScript.IsDead() == true || 
						( VariableMgr.PlayerScript.IsGrabWepon() == false && VariableMgr.PlayerScript.IsGrabHuman() == false ) ||
						ai.PlayerDistance > 24f )
					{
						InitFlag();
						anim.SetBool("bFight",false);
					}
				}
			}
			else
			{
				if( IsAct()==false )
				{
					// Outside a lock, a Shitai seen within 48 units also leads to a phone call.
					if( ai.IsLockShitai( GetTransHead() , 48f ) == true )
					{
						if( VariableMgr.policeMgr.IsAppear(m_Index) == false )
						{
							// 血を発見
							State_Phone();
						}
					}
				}
			}

		}


		// Shocked students skip the schedule through the return at the end of this block. Fight
		// ends here too until InitFlag clears the flag.
		if( ShockFlag == true )
		{
			// 先生に通報
			if( state == StateType.ReportSensei )
			{
				if( SenseiObj )
				{
					aiEngine.SetTargetObj( SenseiObj );
				}
				else
				{
					// If the teacher object is gone, the student falls back to a plain shock.
					State_Shock();	// 動揺
				}
				if( aiEngine.GetNode() == AIEngine.Node.Goal )
				{
					if( aiEngine.GoalTrigger() == true )
					{
						// On arrival the student switches to leading toward the Shitai, and the
						// teacher is sent to the same ShitaiObj.
						State_MoveShitai();
						if( SenseiObj )
						{
							SenseiAI saiScript = SenseiObj.GetComponent<SenseiAI>();
							if( saiScript )
							{
								if( ai.ShitaiObj )
								{
									saiScript.State_ShitaiMove(ai.ShitaiObj);
								}
							}
						}
					}
				}
			}
			else if( state == StateType.MoveShitai )
			{
				if( aiEngine.GetNode() == AIEngine.Node.Goal )
				{
					if( aiEngine.GoalTrigger() == true )
					{
						State_Shock();	// 駆け逃げる
					}
				}
				// 死体の前に来たらカウンター
				if( aiEngine.GetTargetDistance() < 10f )
				{
					TaskCount += Time.deltaTime;
					if( TaskCount > 10f )
					{
						State_Shock();	// 駆け逃げる
					}
				}
			}
			return;
		}


		// Every branch below calls a State_ method each frame. The same-state and IsAct guards
		// turn the repeats into no-ops, so a transition happens only once per period.
		GameMgr.State timeState;
		timeState = GameMgr.GetTimeState();

		// 朝
		if( timeState == GameMgr.State.Morning )
		{
			// Students with AttendNo below 6 go to the morning position during Morning and
			// Break1/2/4. Everyone else goes to the seat.
			if( VariableMgr.StudentDataList[m_Index].AttendNo < 6 )
			{
				State_ToMorning();
			}
			else
			{
				State_ToClassRoom();
			}
		}
		// 授業中
		else if( timeState == GameMgr.State.Lesson1 || 
				 timeState == GameMgr.State.Lesson2 ||
				 timeState == GameMgr.State.Lesson3 ||
				 timeState == GameMgr.State.Lesson4 ||
				 timeState == GameMgr.State.Lesson5  )
		{
			State_ToClassRoom();
		}
		// 朝礼
		else if( timeState == GameMgr.State.Attendance )
		{
			State_ToClassRoom();

		}
		// 休み時間
		else if( timeState == GameMgr.State.Break1 || 
				 timeState == GameMgr.State.Break2 ||
				 timeState == GameMgr.State.Break4 )
		{
			if( VariableMgr.StudentDataList[m_Index].AttendNo < 6 )
			{
				State_ToMorning();
			}
			else
			{
				State_ToClassRoom();
			}

		}
		// 昼休み
		else if( timeState == GameMgr.State.Lunch )
		{
			State_ToEat();
		}
		// 部活
		else if( timeState == GameMgr.State.Club )
		{
			State_ToClub();
		}
		// 帰る時間
		else if( timeState == GameMgr.State.ReturnHome )
		{
			// If the bag is still on the chair, the student first goes to the seat to collect it.
			if( MyChair.IsBagDisp() == true )
			{				
				State_ToHomeRoom();
			}
			else
			{
				State_ToHome();
			}
		}




		//-----------------------------------------------------------

		// 朝礼中
		if( state == StateType.Morning )
		{
			// On arrival at the morning spot, the student plays talk pose 0 or 1.
			if( aiEngine.GetNode() == AIEngine.Node.Goal )
			{
				if( aiEngine.GoalTrigger() == true )
				{
					anim.SetInteger("TalkNo",Random.Range(0,2));
					anim.SetBool("bTalk",true);
					anim.SetTrigger("TalkTrigger");
				}
			}
		}
		// 授業中
		else if( state == StateType.GotoClass )
		{
			if( aiEngine.GetNode() == AIEngine.Node.Goal )
			{
				if( aiEngine.GoalTrigger() == true )
				{
					// On arrival at the seat, the bag appears on the chair and the held item is
					// removed.
					if( MyChair.IsBagDisp() == false )
					{
						MyChair.OnBagDisp();
						if( m_Weapon )
						{
							m_Weapon.DeleteItem();
						}
					}
				}
			}
			// 追いついてこない
			if( aiEngine.GetTargetDistance() > 8f )
			{
				TaskCount += Time.deltaTime;
				if( TaskCount > 24f )
				{
					// 小走り
					aiEngine.SetSpeed(4f);
				}
			}
		}
		else if( state == StateType.HomeRoom )
		{
			if( aiEngine.GetNode() == AIEngine.Node.Goal )
			{
				if( aiEngine.GoalTrigger() == true )
				{
					// On arrival, the bag is taken back, weapon item 1 is recreated, and the
					// student heads home. The transition succeeds because HomeRoom is not in
					// IsAct.
					if( MyChair.IsBagDisp() == true )
					{
						MyChair.OffBagDisp();
						if( m_Weapon )
						{
							m_Weapon.CreateItem(this,1);
						}

					}
					State_ToHome();
				}
			}
		}
		else if( state == StateType.Club )
		{
			if( aiEngine.GetNode() == AIEngine.Node.Goal )
			{
				if( aiEngine.GoalTrigger() == true )
				{
					// 部活動演出
					SetClubCostume();
					anim.SetBool("bClub",true);
				}
				switch( ClubNo )
				{
				case 0: // 水泳部

					// The swim club reacts to the player within 8 units, whatever they carry.
					if( ai.IsLockPlayer( GetTransHead() , 8f ) == true )
					{
						State_ClubSwim();
					}
					break;
				case 1: // サッカー部
					if( VariableMgr.PlayerScript.WeponNo == 8 )
					{
						if( ai.IsLockPlayer( GetTransHead() , 8f ) == true )
						{
							State_ClubSoccer();
						}
					}
					break;
				case 2: // バレー部
					break;
				case 3: // パソコン
					break;
				case 4: // バスケットボール
					if( VariableMgr.PlayerScript.WeponNo == 9 )
					{
						if( ai.IsLockPlayer( GetTransHead() , 4f ) == true )
						{
							State_ClubBasket();
						}
					}
					break;
				case 5: // テニス
					break;
				case 6: // 器楽
					break;
				case 7: // 図書
					break;
				case 8: // 理科
					break;
				case 9: // 剣道
					// Club 9 reacts only when the player's saved gender is 0 and female costume is
					// 12, within 4 units.
					if( SaveData.GenderNo == 0 && SaveData.CostumeNo_Female == 12 )
					{
						if( ai.IsLockPlayer( GetTransHead() , 4f ) == true )
						{
							State_ClubKarate();
						}
					}
					break;
				case 10: // 美術部
					break;
				case 11: // 園芸部
					break;
				}
			}
		}
		else if( state == StateType.Club_Soccer )
		{
			// Each club-play state ends when its condition no longer holds, returning through
			// State_ToClub(true) because IsAct would otherwise block it.
			if( ai.PlayerDistance > 9f ||
				VariableMgr.PlayerScript.WeponNo != 8 )
			{
				State_ToClub(true);
			}
		}
		else if( state == StateType.Club_Basket )
		{
			if( ai.PlayerDistance > 4f ||
				VariableMgr.PlayerScript.WeponNo != 9 )
			{
				State_ToClub(true);
			}
		}
		else if( state == StateType.Club_Karate )
		{
			if( ai.PlayerDistance > 4f )
			{
				State_ToClub(true);
			}
		}
		else if( state == StateType.Club_Swim )
		{
			if( VariableMgr.PlayerScript.bPoolF == false )
			{
				State_ToClub(true);
			}
		}
	
	
	}




	//--------------------------------
	public bool OnDead(Vector3 velo)
	{
		// DeadFlag makes the method return true only on the first call. The kill is saved first,
		// which makes OnDestroy keep StudentCreateFlag set.
		if( DeadFlag == false )
		{
			SaveManager.m_data.bKill[m_Index] = true;
			RelaseWeapon();

			ragdoll script;
			script = GetComponentInChildren<ragdoll>();
			if( script )
			{
				GameObject obj;
				// The ragdoll copy receives the launch velocity and this student's scale, then
				// SetDollNo gives it the same appearance data.
				obj = script.GenerateRemake(script.transform,velo,this.transform.localScale);
				DollObj doll;
				doll = obj.GetComponent<DollObj>();
				doll.SetDollNo(
					VariableMgr.StudentDataList[m_Index].StudentNo,
					VariableMgr.StudentDataList[m_Index].meganeno,
					VariableMgr.StudentDataList[m_Index].hatno,
					VariableMgr.StudentDataList[m_Index].bodyno,
					VariableMgr.StudentDataList[m_Index].HairNo,
					VariableMgr.StudentDataList[m_Index].HairColor,
					VariableMgr.StudentDataList[m_Index].FaceNo );
			}
			Destroy(this.gameObject);
			Destroy(this);
			DeadFlag = true;
			return( true );
		}
		return( false );
	}

	public void PhoneAppearAnimation()
	{
		// Drops the current item first, then equips item 2.
		RelaseWeapon();
		m_Weapon.CreateItem(this,2);
	}

	public void AnimationPhone()
	{
		// Calls the police to this student's own position and index, then switches the held item
		// to 0.
		VariableMgr.policeMgr.OnPolice(this.transform.position,m_Index);
		m_Weapon.CreateItem(this,0);
	}

	public void FollowMeAnimation()
	{
	}

	public void OhayouAnimation()
	{
		// Only five StudentNo values have a voice clip; every other student greets silently.
		switch( VariableMgr.StudentDataList[m_Index].StudentNo )
		{
		case 98:	// 相田律
			AudioSource.PlayClipAtPoint( VariableMgr.soundMgr.Clip_ohayou_boy[0] , this.transform.position);
			break;
		case 95:	// 藤原
			AudioSource.PlayClipAtPoint( VariableMgr.soundMgr.Clip_ohayou_boy[2] , this.transform.position);
			break;
		case 86:	// 相良
			AudioSource.PlayClipAtPoint( VariableMgr.soundMgr.Clip_ohayou_boy[1] , this.transform.position);
			break;

		case 99:	// ガリ勉
			AudioSource.PlayClipAtPoint( VariableMgr.soundMgr.Clip_ohayou[1] , this.transform.position);
			break;
		case 88:	// 眼鏡専門
			AudioSource.PlayClipAtPoint( VariableMgr.soundMgr.Clip_ohayou[3] , this.transform.position);
			break;
		}
	}

	public void ByeByeAnimation()
	{
		// Uses the same five StudentNo values and clip indices as OhayouAnimation, but with the
		// farewell clips.
		switch( VariableMgr.StudentDataList[m_Index].StudentNo )
		{
		case 98:	// 相田律
			AudioSource.PlayClipAtPoint( VariableMgr.soundMgr.Clip_bye_boy[0] , this.transform.position);
			break;
		case 95:	// 藤原
			AudioSource.PlayClipAtPoint( VariableMgr.soundMgr.Clip_bye_boy[2] , this.transform.position);	
			break;
		case 86:	// 相良
			AudioSource.PlayClipAtPoint( VariableMgr.soundMgr.Clip_bye_boy[1] , this.transform.position);	
			break;

		case 99:	// ガリ勉
			AudioSource.PlayClipAtPoint( VariableMgr.soundMgr.Clip_bye[1] , this.transform.position);	
			break;
		case 88:	// 眼鏡専門
			AudioSource.PlayClipAtPoint( VariableMgr.soundMgr.Clip_bye[3] , this.transform.position);	
			break;
		}
	}

	//-------------------------------------------------------------
	// Set関数
	private void SetClubCostume()
	{
		int gender;
		gender = VariableMgr.StudentDataList[m_Index].GenderNo;

		// Clubs 3, 6, 7 and 8 fall to default and keep their current costume. ChangeCostume skips
		// the rebuild when the costume already matches.
		switch( ClubNo )
		{
			case 0:	ChangeCostume(5);	// 水泳部
					break;
			case 1:	ChangeCostume(6);	// サッカー部
					break;
			case 2:	ChangeCostume(6);	// バレー部
					break;
			case 4:	ChangeCostume(6);	// バスケットボール
					break;
			case 5:	ChangeCostume(6);	// テニス
					break;
			case 9:	ChangeCostume(11);	// 剣道
					break;
			case 10:ChangeCostume(7);	// 美術部
					break;
			case 11:ChangeCostume(7);	// 園芸部
					break;
			default:
					break;
		}
	}

}
