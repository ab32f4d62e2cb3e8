/*
 * Drives a non-player character. Start builds its model, weapon, clothes and face, records a home
 * point, and hands the animator and NavMeshAgent to AIEngine. A small state machine then moves it
 * between Normal, Talk, Hello, ByeBye, Fight and HomePos, and each State_ method refuses to
 * re-enter its own state. Update starts a fight when the player holds a weapon or a person and
 * HumanAI locks on, and sends the NPC home when that ends. Greetings fall back to Normal through a
 * timed Invoke, and NPCWeapon relays animation events back here.
 */
using UnityEngine;

public class NpcAI : MonoBehaviour {
	/// <summary>
	/// The State_ methods set this state. Its initial value is Default, so the first SetAINormal
	/// call from Start gets past the guard that skips an NPC already in Normal.
	/// </summary>
	public enum StateTypeNPC
	{
		Default = 0,
		Normal,
		MyPosition,
		Talk,
		Hello,
		ByeBye,
		Fight,
		HomePos,
	}
	/// <summary>
	/// The cast value of this type also picks the model prefab in NpcModel.Create and is passed to
	/// NpcPartsScript.Create.
	/// </summary>
	public enum NPCType
	{
		Librarian = 0,
		Nurse,
		StoreClerk,
		HairStylist,
		DragClerk,
		CoffeeShopClerk,
		Director,
		Sukeban,
		Bancho,
		Yakuza,
		Council,
	}
	StateTypeNPC	state;
	Transform	TransHead;
	Animator	anim;
	UnityEngine.AI.NavMeshAgent	nav;
	AIEngine	aiEngine;
	public NPCType	NpcNo;
	/// <summary>
	/// These appearance numbers go to NpcPartsScript.SetStyle and NpcFaceTexChange.SetFace, and on
	/// death to the ragdoll copy.
	/// </summary>
	public int meganeno;
	public	int	hatno = 8;
	public	int	bodyno = 21;
	public int hairno;
	public int haircolor;
	public int faceno;

	NpcModel m_NpcModel;
	NPCWeapon m_Weapon;
	HumanAI ai = new HumanAI();
	/// <summary>
	/// Update sets this flag when a fight starts. SetAINormal clears it, and so does Update when
	/// the fight ends.
	/// </summary>
	bool LockPlayerFlag;
	float	TaskCount;
	/// <summary>
	/// An empty object placed at the spawn pose in Start. It is the target of the walk home and the
	/// reference point for the distance check in SetAINormal.
	/// </summary>
	GameObject	HomeObj;

	/// <summary>
	/// 名前取得
	/// </summary>
	/// <returns></returns>
	public string GetNpcName()
	{
		// A value with no case, such as an out-of-range cast, returns the empty string.
		string str = string.Empty;
		switch ( NpcNo )
		{
		case NPCType.Librarian:
			str = "Yumie Asikawa [Librarian]";
			break;
		case NPCType.Nurse:
			str = "Yushi San [Nurse]";
			break;
		case NPCType.StoreClerk:
			str = "Candy [Store Clerk]";
			break;
		case NPCType.HairStylist:
			str = "Baba [Hair Stylist]";
			break;
		case NPCType.DragClerk:
			str = "Sim [Drag Clerk]";
			break;
		case NPCType.CoffeeShopClerk:
			str = "Cupcake [Coffee Shop Clerk]";
			break;
		case NPCType.Director:
			str = "Sasha Deineka [Director]";
			break;
		case NPCType.Sukeban:
			str = "Mist Moon [Sukeban]";
			break;
		case NPCType.Bancho:
			str = "Bancho";
			break;
		case NPCType.Yakuza:
			str = "Yakuza";
			break;
		case NPCType.Council:
			str = "Miyorii [Student Council]";
			break;
		}
		return str;
	}

	/// <summary>
	/// 見てるかどうか
	/// </summary>
	/// <returns></returns>
	public bool IsLook()
	{
		return LockPlayerFlag;
	}

	/// <summary>
	/// 座るかどうか
	/// </summary>
	/// <returns></returns>
	bool bSitFunction()
	{
		// Only Director, Sukeban, Bancho and Yakuza return true.
		bool flag = false;
		switch ( NpcNo )
		{
		case NPCType.Librarian:
			break;
		case NPCType.Nurse:
			break;
		case NPCType.StoreClerk:
			break;
		case NPCType.HairStylist:
			break;
		case NPCType.DragClerk:
			break;
		case NPCType.CoffeeShopClerk:
			break;
		case NPCType.Director:
			flag = true;
			break;
		case NPCType.Sukeban:
			flag = true;
			break;
		case NPCType.Bancho:
			flag = true;
			break;
		case NPCType.Yakuza:
			flag = true;
			break;
		case NPCType.Council:
			break;
		}
		return flag;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		//モデル作成
		m_NpcModel = this.GetComponentInChildren<NpcModel>();
		// The model must exist before the head transform and animator are read below.
		m_NpcModel.Create(this.gameObject, (int)NpcNo);

		//ヘッドパーツ取得
		TransHead = m_NpcModel.GetHeadTransform();
		//アニメター取得
		anim = m_NpcModel.GetAnimator();
		//ナビ取得
		nav = this.GetComponent<UnityEngine.AI.NavMeshAgent>();	

		//AI取得
		aiEngine = this.GetComponent<AIEngine>();
		// The agent and animator are handed over before any node is set, and the NPC waits in Stop
		// until SetAINormal or a State_ call runs.
		aiEngine.SetAI(anim, nav);			//setAI
		//最初は待機させる
		aiEngine.SetNode(AIEngine.Node.Stop);

		//武器の生成
		m_Weapon = this.GetComponentInChildren<NPCWeapon>();
		// Weapon 0 means no held weapon, but this call still registers this NpcAI so that
		// animation events reaching NPCWeapon are forwarded here.
		m_Weapon.Create(this, 0);

		//服
		var parts = this.GetComponentInChildren<NpcPartsScript>();
		if ( parts )
		{
			parts.SetStyle(meganeno, hatno, bodyno, hairno, haircolor);
			parts.Create((int)NpcNo,0);
		}

		//顔
		var face = this.GetComponentInChildren<NpcFaceTexChange>();
		if ( face )
		{
			face.SetFace(faceno);
		}

		//ホーム座標設定
		string name = this.gameObject.name + "HomePos";
		HomeObj = new GameObject(name);
		HomeObj.transform.position = this.transform.position;
		HomeObj.transform.rotation = this.transform.rotation;

		// This call runs last because it reads the animator and HomeObj set above.
		SetAINormal();
	}

	//頭のトランスフォームの取得
	public Transform GetTransHead()
	{
		return TransHead;
	}

	/// <summary>
	/// 敵に見つかった
	/// </summary>
	void Exclamation()
	{
		VariableMgr.makerMgr.Add(0, TransHead, 0.5f);
	}

	/// <summary>
	/// 行動中フラグ
	/// </summary>
	/// <returns></returns>
	bool IsAct()
	{
		// While Talk, ByeBye or Hello is active, State_Fight and State_ToHomePosition do nothing.
		if ( state == StateTypeNPC.Talk || state == StateTypeNPC.ByeBye || state == StateTypeNPC.Hello )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	///デフォルトに戻る
	/// </summary>
	void SetAINormal()
	{
		if ( state == StateTypeNPC.Normal ) return;

		//デフォルトのステート
		LockPlayerFlag = false;

		anim.SetBool("sit", false);

		//デフォルトステート
		state = StateTypeNPC.Normal;
		//カウントクリア
		TaskCount = 0.0f;

		//家から遠い場合は戻る
		float dis = Vector3.Distance(HomeObj.transform.position, this.transform.position);

		//一定距離以上離れてたら戻る
		if ( dis > 4.0f )
		{
			// Example: an NPC 6 units from home waits 4 seconds and then walks back. An NPC within
			// 4 units stays where it is and sits only if its type allows.
			Invoke("State_ToHomePosition", 4.0f);
		}
		else
		{
			// 座るかどうか、スクリプト取得
			anim.SetBool("sit", bSitFunction());
			// Sitting types get the sit bool and also fire SitTrigger.
			if ( bSitFunction() )
			{
				anim.SetTrigger("SitTrigger");
			}
		}
	}

	//会話モード
	public bool State_Talk()
	{
		// Talk has no timed exit. It lasts until another State_ call or SetAINormal changes the
		// state.
		if (state == StateTypeNPC.Talk) return false;

		//リアクション
		aiEngine.SetNode(AIEngine.Node.Reaction);

		//会話ステート
		state = StateTypeNPC.Talk;
		//カウントクリア
		TaskCount = 0.0f;
		return true;
	}

	/// <summary>
	/// おはようモード
	/// </summary>
	/// <returns></returns>
	public bool State_ToOhayou()
	{
		if ( state == StateTypeNPC.Hello ) return false;

		//リアクション
		aiEngine.SetNode(AIEngine.Node.Reaction);

		//挨拶アニメーション
		anim.SetTrigger("ohayou");

		//おはようステート
		state = StateTypeNPC.Hello;
		//カウントクリア
		TaskCount = 0.0f;

		// After 4 seconds the NPC returns to Normal, and from there it may walk home if it has
		// moved more than 4 units away.
		Invoke("SetAINormal", 4.0f);
		return true;
	}

	/// <summary>
	/// バイバイモード
	/// </summary>
	/// <returns></returns>
	public bool State_ByeBye()
	{
		if ( state == StateTypeNPC.ByeBye ) return false;

		//リアクション
		aiEngine.SetNode(AIEngine.Node.Reaction);

		//バイバイアニメーション
		anim.SetTrigger("byebye");

		//バイバイステート
		state = StateTypeNPC.ByeBye;
		//カウントクリア
		TaskCount = 0.0f;

		Invoke("SetAINormal", 4.0f);
		return true;
	}

	//ファイトモード
	public bool State_Fight()
	{
		//既にファイト中もしくは行動中なら戦わない
		if (state == StateTypeNPC.Fight || IsAct() ) return false;
		//ビックリマーク
		Exclamation();
		//追跡状態に
		aiEngine.SetAttackDistance(1.0f, 0.5f, 0.5f);
		// The attack distances are set before the Chase node starts.
		aiEngine.SetNode(AIEngine.Node.Chase);

		//ファイトステートに
		state = StateTypeNPC.Fight;
		//カウントクリア
		TaskCount = 0.0f;
		return true;
	}

	/// <summary>
	/// ホームポジションに戻る
	/// </summary>
	/// <returns></returns>
	public bool State_ToHomePosition()
	{
		// The call is refused while the NPC is already heading home, while it is acting, or if the
		// home marker no longer exists.
		if ( state == StateTypeNPC.HomePos || IsAct() ) return false;
		if ( !HomeObj ) return false;

		//会話終了
		anim.SetBool("bTalk", false);

		//HPは移動させる
		aiEngine.SetSitFlag(bSitFunction());
		// The sit flag, position flag, target and speed are all set before the GotoMove node is
		// selected.
		aiEngine.SetPosFlag(true);
		aiEngine.SetTargetObj(HomeObj);
		aiEngine.SetSpeed(1.0f);

		aiEngine.SetNode(AIEngine.Node.GotoMove);

		TaskCount = 0.0f;
		state = StateTypeNPC.HomePos;

		return true;
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update()
	{
		// ai.Cal runs before the checks below, which query the same HumanAI instance.
		ai.Cal(this.transform);

		//ファイトモードの処理
		if ( VariableMgr.PlayerScript.IsGrabWepon() || VariableMgr.PlayerScript.IsGrabHuman() )
		{
			//人を掴んでいたら、黒鍵を出してる
			{
				//プレイヤーを捉えたら
				if ( !IsAct() && ai.IsLockPlayer(GetTransHead(), 20.0f) )
				{
					// The lock flag is set even when State_Fight returns false because a fight is
					// already running.
					State_Fight();
					LockPlayerFlag = true;
				}
			}
		}

		//既に狙われてたら動く
		if ( LockPlayerFlag )
		{
			//ファイトモードの処理

			if ( state == StateTypeNPC.Fight )
			{
				//ファイト終了判定
				if ( VariableMgr.PlayerScript.IsDead() || (!VariableMgr.PlayerScript.IsGrabWepon() && !VariableMgr.PlayerScript.IsGrabHuman()) || ai.PlayerDistance > 24.0f )
				{
					// The fight ends if the player dies, lets go of both the weapon and the
					// person, or PlayerDistance goes above 24.
					State_ToHomePosition();
					LockPlayerFlag = false;
				}
			}
		}
	}

	/// <summary>
	/// 死亡処理
	/// </summary>
	/// <param name="velo"></param>
	/// <returns></returns>
	public bool OnDead(Vector3 velo)
	{
		//ラグドールオブジェクト
		var rag = GetComponentInChildren<ragdoll>();
		if ( rag )
		{
			//添付データから復元
			GameObject sample = rag.GenerateRemake(rag.transform, velo, this.transform.localScale);
			DollObj dobj = sample.GetComponent<DollObj>();
			// The ragdoll copy gets this NPC's meganeno, hatno, bodyno, hairno, haircolor and
			// faceno so it matches the living character.
			dobj.SetDollNo(127, meganeno, hatno,bodyno, hairno, haircolor, faceno);
		}
		//自分を削除する
		GameObject.Destroy(this.gameObject);
		// The ragdoll copy is a separate object, so it stays in the scene. The method returns true
		// whether or not a ragdoll was found.
		GameObject.Destroy(this);
		return true;
	}
	//====================================
	//アニメーションイベント
	//====================================
	/// <summary>
	/// 格闘攻撃
	/// </summary>
	/// <param name="str"></param>
	public void AttackAnimation(string str)
	{
		if (str == "start")
		{
			// Only the "start" event plays the attack sound and spawns the blow effect at the
			// weapon's right-hand point. Any other string does nothing.
			VariableMgr.soundMgr.attack(this.transform.position);
			//武器エフェクト
			VariableMgr.effectMgr.OnBlowCollision(transform.gameObject.name, m_Weapon.RightHandTrans, 1.0f);
		}
	}
	/// <summary>
	/// This method and the two below are empty receivers for the events that NPCWeapon forwards.
	/// </summary>
	public void ByeByeAnimation()
	{

	}
	public void OhayouAnimation()
	{

	}
	public void AnimAttackStart()
	{

	}
}
