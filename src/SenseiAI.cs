/*
 * Drives one NPC whose data sits at m_Index in VariableMgr.StudentDataList. Create must run before
 * anything else, because it wires up the model, animator, NavMeshAgent and AIEngine and sets the
 * creation flag. Each frame, Update lets a threatening player start a chase, lets a target found
 * by IsLockShitai start a move toward it, and otherwise picks a destination from the GameMgr time
 * state. Each State_ method sets the AIEngine target, speed and node and records the new state.
 * Timed reactions return to Normal through Invoke of SetAINormal, and animation events forwarded
 * by SenseiWeapon swap the held item and call the police manager.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class SenseiAI : MonoBehaviour {

	public enum StateTypeSensei {
		Normal,
		GotoStaffRoom,
		GotoClassRoom,
		GoHome,
		Eat,
		Talk,
		Hello,
		ByeBye,
		Fight,
		Phone,
		ShitaiMove,
	};

	private StateTypeSensei state = StateTypeSensei.Normal;
	private AIEngine aiEngine;

	private Transform TransHead;
	private Animator anim;
	private NavMeshAgent nav;
	private NpcModel m_NpcModel;
	private SenseiWeapon m_Weapon;
	/// <summary>
	/// Holds the tracked target object and PlayerDistance, which ai.Cal refreshes at the start of
	/// each Update.
	/// </summary>
	private HumanAI ai = new HumanAI();

	private GameObject HomeObj;

	private int m_Index;

	private bool LockPlayerFlag = false;

	/// <summary>
	/// Seconds counter, reset on every state change and advanced only while moving to the
	/// ShitaiMove target.
	/// </summary>
	private float TaskCount = 0;

	public int GetIndex() {
		return m_Index;
	}

	public void InitFlag() {
		LockPlayerFlag = false;
		state = StateTypeSensei.Normal;
	}

	public void InitAnimation() {
		anim.SetBool ("sit", false);
		anim.SetFloat ("speed", 0.0f);
	}

	public void WarpStartPos() {
		// Fetched again here so the warp methods also work when Create has not run yet.
		nav = GetComponent<NavMeshAgent>();
		Vector3 pos = VariableMgr.posmgr.GetSenseiStaffRoomObj(VariableMgr.StudentDataList[m_Index].StudentNo).transform.position;
		nav.Warp (pos);
		this.transform.rotation = Quaternion.Euler(new Vector3(0.0f,180.0f,0.0f));
	}

	public void WarpHomePos() {
		nav = GetComponent<NavMeshAgent>();
		nav.Warp (HomeObj.transform.position);
		this.transform.rotation = HomeObj.transform.rotation;
	}

	public void WarpSavePos() {
		nav = GetComponent<NavMeshAgent>();
		// Save arrays are indexed by m_Index, the same slot as StudentDataList.
		nav.Warp (SaveManager.m_data.StudentPos[m_Index]);
		this.transform.rotation = SaveManager.m_data.StudentRot[m_Index];
	}

	void OnDestroy() {
		// A killed NPC keeps its creation flag; only other destruction, such as arriving home,
		// clears it.
		if(!SaveManager.m_data.bKill[m_Index]) {
			VariableMgr.StudentCreateFlag[m_Index] = false;
		}
	}

	public Transform GetTransHead() {
		return TransHead;
	}

	public void Create(int no) {
		aiEngine = GetComponent<AIEngine>();
		m_Index = no;
		VariableMgr.StudentCreateFlag[m_Index] = true;
		// NpcModel.Create must run before the head transform and animator are read from it.
		m_NpcModel = GetComponentInChildren<NpcModel>();
		m_NpcModel.Create(this.gameObject,0);
		TransHead = m_NpcModel.GetHeadTransform();
		anim = m_NpcModel.GetAnimator();

		nav = GetComponent<NavMeshAgent>();
		aiEngine.SetAI(anim,nav);
		aiEngine.SetTargetObj(VariableMgr.posmgr.GetSenseiStaffRoomObj(VariableMgr.StudentDataList[m_Index].StudentNo));
		aiEngine.SetNode(AIEngine.Node.Stop);

		m_Weapon = GetComponentInChildren<SenseiWeapon>();
		m_Weapon.Create(this,0);

		NpcPartsScript parts = GetComponentInChildren<NpcPartsScript>();
		if(parts) {
			parts.SetStyle(
				VariableMgr.StudentDataList[m_Index].meganeno,
				VariableMgr.StudentDataList[m_Index].hatno,
				VariableMgr.StudentDataList[m_Index].bodyno,
				VariableMgr.StudentDataList[m_Index].HairNo,
				VariableMgr.StudentDataList[m_Index].HairColor
			);
			parts.Create(
				VariableMgr.StudentDataList[m_Index].HairNo,
				VariableMgr.StudentDataList[m_Index].GenderNo
			);
		}
		NpcFaceTexChange face = GetComponentInChildren<NpcFaceTexChange>();
		if(face) {
			face.SetFace(VariableMgr.StudentDataList[m_Index].FaceNo);
		}
		// In game mode 1, the at-home flag is cleared as the NPC is created.
		if(SaveData.GameMode == 1) {
			SaveManager.m_data.bStudentHomeFlag[m_Index] = false;
		}

		GameObject obj = VariableMgr.posmgr.AppearObj(m_Index);
		// Later the GoHome target and the pose used by WarpHomePos.
		HomeObj = obj;
	}
	private void Exclamation() {
		VariableMgr.makerMgr.Add(0,TransHead,0.5f);
	}
	/// <summary>
	/// These five states are actions; movement states and Fight refuse to start while one of them
	/// holds.
	/// </summary>
	private bool IsAct() {
		if(
			state == StateTypeSensei.Talk ||
			state == StateTypeSensei.ByeBye ||
			state == StateTypeSensei.Hello ||
			state == StateTypeSensei.Phone ||
			state == StateTypeSensei.Fight
		) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Invoke calls this by name after a delay, so it resets whatever state holds at that moment,
	/// unless that state is already Normal.
	/// </summary>
	private void SetAINormal() {
		if(state == StateTypeSensei.Normal) {
			return;
		}
		LockPlayerFlag = false;
		anim.SetBool ("sit", false);
		state = StateTypeSensei.Normal;
		TaskCount = 0.0f;
	}
	/// <summary>
	/// Returns false when already in this state or acting, so Update can call it every frame and
	/// the engine is only set up once per transition.
	/// </summary>
	private bool State_GoStaffRoom() {
		if(state == StateTypeSensei.GotoStaffRoom || IsAct() == true) {
			return false;
		}
		aiEngine.SetSpeed(4.0f);
		aiEngine.SetSitFlag(true);
		aiEngine.SetPosFlag(true);
		aiEngine.SetTargetObj(VariableMgr.posmgr.GetSenseiStaffRoomObj(VariableMgr.StudentDataList[m_Index].StudentNo));
		aiEngine.SetNode(AIEngine.Node.GotoMove);
		state = StateTypeSensei.GotoStaffRoom;
		TaskCount = 0.0f;
		return true;
	}
	private bool State_GoClassRoom() {
		if(state == StateTypeSensei.GotoClassRoom || IsAct() == true) {
			return false;
		}
		aiEngine.SetSpeed(4.0f);
		aiEngine.SetSitFlag(false);
		aiEngine.SetPosFlag(true);
		aiEngine.SetTargetObj(VariableMgr.posmgr.GetSenseiObj(VariableMgr.StudentDataList[m_Index].StudentNo));
		aiEngine.SetNode(AIEngine.Node.GotoMove);
		state = StateTypeSensei.GotoClassRoom;
		TaskCount = 0.0f;
		return true;
	}
	/// <summary>
	/// Position flag off and target HomeObj; Update destroys the NPC once this goal is reached.
	/// </summary>
	private bool State_GoHome() {
		if(state == StateTypeSensei.GoHome || IsAct() == true) {
			return false;
		}
		aiEngine.SetSpeed(4.0f);
		aiEngine.SetSitFlag(false);
		aiEngine.SetPosFlag(false);
		aiEngine.SetTargetObj(HomeObj);
		aiEngine.SetNode(AIEngine.Node.GotoMove);
		state = StateTypeSensei.GoHome;
		TaskCount = 0.0f;
		return true;
	}
	private bool State_GoEat() {
		if(state == StateTypeSensei.Eat || IsAct() == true) {
			return false;
		}
		aiEngine.SetSpeed(4.0f);
		aiEngine.SetPosFlag(true);
		aiEngine.SetSitFlag(true);
		aiEngine.SetTargetObj(VariableMgr.posmgr.GetSenseiEatObj(VariableMgr.StudentDataList[m_Index].StudentNo));
		aiEngine.SetNode(AIEngine.Node.GotoMove);
		state = StateTypeSensei.Eat;
		TaskCount = 0.0f;
		return true;
	}

	/// <summary>
	/// With no argument, the object already stored in ai.ShitaiObj is used; the method returns
	/// false when neither gives one.
	/// </summary>
	public bool State_ShitaiMove(GameObject obj=null) {
		if(state == StateTypeSensei.ShitaiMove || IsAct() == true) {
			return false;
		}
		if(obj) {
			ai.ShitaiObj = obj;
		}
		if(!ai.ShitaiObj) {
			return false;
		}
		aiEngine.SetSitFlag(false);
		aiEngine.SetPosFlag(false);
		aiEngine.SetSpeed(4.0f);
		aiEngine.SetTargetObj(ai.ShitaiObj);
		aiEngine.SetNode(AIEngine.Node.GotoMove);
		state = StateTypeSensei.ShitaiMove;
		TaskCount = 0.0f;
		return true;
	}
	/// <summary>
	/// Not blocked by IsAct and has no timed return, so it stays until another state replaces it.
	/// </summary>
	public bool State_Talk() {
		if(state == StateTypeSensei.Talk) {
			return false;
		}
		aiEngine.SetNode(AIEngine.Node.Reaction);
		state = StateTypeSensei.Talk;
		TaskCount = 0.0f;
		return true;
	}
	public bool State_ToOhayou() {
		if(state == StateTypeSensei.Hello) {
			return false;
		}
		aiEngine.SetNode(AIEngine.Node.Reaction);
		anim.SetTrigger("ohayou");
		state = StateTypeSensei.Hello;
		TaskCount = 0.0f;
		// Four seconds later SetAINormal returns the NPC to Normal.
		this.Invoke("SetAINormal",4.0f);
		return true;
	}
	public bool State_ByeBye() {
		if(state == StateTypeSensei.ByeBye) {
			return false;
		}
		aiEngine.SetNode(AIEngine.Node.Reaction);
		anim.SetTrigger("byebye");
		state = StateTypeSensei.ByeBye;
		TaskCount = 0.0f;
		this.Invoke("SetAINormal",4.0f);
		return true;
	}
	public bool State_Fight() {
		if(state == StateTypeSensei.Fight || IsAct() == true) {
			return false;
		}
		Exclamation();
		// Sets the attack distances before the engine switches to chasing.
		aiEngine.SetAttackDistance(1.0f,0.5f,0.5f);
		aiEngine.SetNode(AIEngine.Node.Chase);
		state = StateTypeSensei.Fight;
		TaskCount = 0.0f;
		return true;
	}
	public bool State_Phone() {
		if(state == StateTypeSensei.Phone) {
			return false;
		}
		aiEngine.SetNode(AIEngine.Node.Reaction);
		anim.SetTrigger("PhoneTrigger");
		state = StateTypeSensei.Phone;
		TaskCount = 0.0f;
		// The phone reaction lasts ten seconds, longer than the greetings.
		this.Invoke("SetAINormal",10.0f);
		return true;
	}

	public bool IsLook() {
		return LockPlayerFlag;
	}

	void Update () {
		ai.Cal(transform);

		// At the home goal the at-home flag is saved and the NPC removed; OnDestroy then clears
		// its creation flag because it was not killed.
		if(state == StateTypeSensei.GoHome) {
			if(aiEngine.GetNode() == AIEngine.Node.Goal &&
				aiEngine.GoalTrigger() == true
				) {
				SaveManager.m_data.bStudentHomeFlag[m_Index] = true;
				Destroy(this.gameObject);
				Destroy(this);
			}
		} else if(state == StateTypeSensei.ShitaiMove) {
			// A vanished target ends the move, but the checks below still run in this frame.
			if(!ai.ShitaiObj) {
				SetAINormal();
			}
			// The timer only counts while within 10 units; after more than 10 such seconds the NPC
			// gives up, for example about 600 frames at 60 fps.
			if(aiEngine.GetTargetDistance() < 10.0f) {
				TaskCount += Time.deltaTime;
				if(TaskCount > 10.0f) {
					SetAINormal();
				}
			}
			if(aiEngine.GetNode() == AIEngine.Node.Goal &&
				aiEngine.GoalTrigger() == true
				) {
				// The police manager is called by phone only if it has not appeared for this index
				// yet; otherwise only an animation plays.
				if(VariableMgr.policeMgr.IsAppear(m_Index) == false) {
					State_Phone();
				} else {
					anim.SetTrigger("ShitaiTrigger");
				}
			}
		}

		// Any of four player conditions, together with the player being locked within 32 units
		// while not acting, starts a chase and locks onto the player.
		if(	VariableMgr.PlayerScript.IsBlood() == true ||
			VariableMgr.PlayerScript.IsGrabGun() == true ||
			VariableMgr.PlayerScript.IsGrabWepon() == true ||
			VariableMgr.PlayerScript.IsGrabHuman() == true ) {
			if(IsAct() == false && ai.IsLockPlayer(GetTransHead(),32.0f) == true) {
				State_Fight();
				LockPlayerFlag = true;
			}
		}
		if(LockPlayerFlag == true) {
			if(state == StateTypeSensei.Fight) {
				// Losing the player beyond 64 units turns the chase into a phone call; a dead
				// player ends it. If both are true in one frame, SetAINormal runs last and wins.
				if(ai.PlayerDistance > 64.0f) {
					State_Phone();
					LockPlayerFlag = false;
				}
				if(VariableMgr.PlayerScript.IsDead() == true) {
					SetAINormal();
					LockPlayerFlag = false;
				}
			}
		} else {
			// A target is only looked for within 48 units, and only while not locked onto the
			// player.
			if(ai.IsLockShitai(GetTransHead(),48.0f) == true) {
				State_ShitaiMove();
			}
		}
		// Schedule: Morning and Club lead to the staff room, Attendance and Lesson1 to Lesson5 to
		// the classroom, Lunch to eating, ReturnHome to home; other time states keep the current
		// state.
		if(LockPlayerFlag == false && state != StateTypeSensei.ShitaiMove) {
			GameMgr.State st = GameMgr.GetTimeState();
			if(st == GameMgr.State.Morning) {
				State_GoStaffRoom();
			} else if(st == GameMgr.State.Attendance) {
				State_GoClassRoom();
			} else if(
				st == GameMgr.State.Lesson1 ||
				st == GameMgr.State.Lesson2 ||
				st == GameMgr.State.Lesson3 ||
				st == GameMgr.State.Lesson4 ||
				st == GameMgr.State.Lesson5 ) {
				State_GoClassRoom();
			} else if(st == GameMgr.State.Lunch) {
				State_GoEat();
			} else if(st == GameMgr.State.Club) {
				State_GoStaffRoom();
			} else if(st == GameMgr.State.ReturnHome) {
				State_GoHome();
			}
		}
	}
	public void PhoneAppearAnimation() {
		// Animation event: puts item 1 into the hand.
		m_Weapon.Create(this,1);
	}
	public void AnimationPhone() {
		// Calls the police to this position, then empties the hand.
		VariableMgr.policeMgr.OnPolice(this.transform.position,m_Index);
		m_Weapon.Create(this,0);
	}
	public void AttackAnimation(string str) {
		// Only the "start" event acts: it plays the attack sound and opens a blow collision at the
		// right hand, tagged with this object's name.
		if(str == "start") {
			VariableMgr.soundMgr.attack(this.transform.position);
			VariableMgr.effectMgr.OnBlowCollision(transform.gameObject.name,m_Weapon.RightHandTrans,1.0f);
		}
	}
	public void ByeByeAnimation() {
	}
	public void OhayouAnimation() {
	}

	public void AnimAttackStart() {
	}

	public bool OnDead(Vector3 velo) {
		// Set before destruction so OnDestroy keeps the creation flag; a ragdoll copy carrying the
		// appearance data is spawned when a ragdoll exists.
		SaveManager.m_data.bKill[m_Index] = true;
		ragdoll rag = GetComponentInChildren<ragdoll>();
		if(rag) {
			GameObject go = rag.GenerateRemake(rag.transform, velo, this.transform.localScale);
			DollObj doll = go.GetComponent<DollObj>();
			doll.SetDollNo(m_Index,
				VariableMgr.StudentDataList[m_Index].meganeno,
				VariableMgr.StudentDataList[m_Index].hatno,
				VariableMgr.StudentDataList[m_Index].bodyno,
				VariableMgr.StudentDataList[m_Index].HairNo,
				VariableMgr.StudentDataList[m_Index].HairColor,
				VariableMgr.StudentDataList[m_Index].FaceNo
			);
		}
		Destroy(this.gameObject);
		Destroy(this);
		return true;
	}
}
