/*
 * Drives a police character that reacts to the player. SetShitaiPos must run before the first
 * Update: it fetches the Animator, NavMeshAgent and AIEngine, creates the waypoint at the given
 * position and warps the character to the police object. Each Update refreshes ai and starts a
 * chase when the player looks suspicious and passes ai.IsLockPlayer. It drops that lock beyond 64
 * units or when the player dies. Otherwise it heads to the waypoint while policeMgr reports a
 * discovery, or back to the police object, where it removes itself. Start and OnDestroy keep
 * PoliceMgr.PoliceCount paired.
 */
using UnityEngine;

public class KeisatsuAI : MonoBehaviour
{
	public GameObject		DropWepon;
	public Transform		GunTrans;
	public Transform		TransHead;
	public Transform		TransPistol;
	public GameObject		WayPoint;
	private GameObject		ShitaiPosObj;

	HumanAI					ai = new HumanAI();
	Animator				anim;
	UnityEngine.AI.NavMeshAgent nav;
	AIEngine				aiEngine;

	public enum StateTypeKeisatsu
	{
		Normal,				// 通常
		GotoSchool,			// 学校に向かう
		GotoHome,			// 自分の元居た場所に帰る
		Talk,				// 挨拶する
		ByeBye,				// 見送る
		Fight,				// 怒っている
	}

	StateTypeKeisatsu		state;
	bool					LockPlayerFlag;
	Vector3					HomePos;

	public Transform GetTransHead() {
		return TransHead;
	}

	public int GetShitaiNo() {
		return ai.ShitaiNo;
	}

	private void RelaseWeapon() {
		Vector3		pos = GunTrans.position;
		Quaternion	rot = GunTrans.rotation;

		Instantiate(DropWepon, pos, rot);
	}

	private void Exclamation() {
		VariableMgr.makerMgr.Add(0, TransHead,0.5f);
	}

	/// <summary>
	/// Talk, Fight and ByeBye count as reactions that State_GoSchool and State_GoHome will not
	/// override, so these states last until InitFlag or SetAINormal puts state back to Normal.
	/// </summary>
	private bool IsAct() {
		if (state == StateTypeKeisatsu.Talk || 
			state == StateTypeKeisatsu.Fight ||
			state == StateTypeKeisatsu.ByeBye) {
			return true;
		}
		return false;
	}

	private void SetAINormal() {
		LockPlayerFlag = false;
		state = StateTypeKeisatsu.Normal;
	}

	private void State_GoSchool() {
		if (state == StateTypeKeisatsu.GotoSchool || IsAct()) {
            return;
        }
        aiEngine.SetTargetObj(ShitaiPosObj);
		aiEngine.SetSpeed(2.0f);
		aiEngine.SetPosFlag(false);
		aiEngine.SetNode(AIEngine.Node.GotoMove);
		state = StateTypeKeisatsu.GotoSchool;
	}

	private void State_GoHome() {
		if (state == StateTypeKeisatsu.GotoHome || IsAct()) {
			return;
		}
		aiEngine.SetTargetObj(VariableMgr.posmgr.GetPoliceObj());
		aiEngine.SetSpeed(2.0f);
		aiEngine.SetPosFlag(false);
		aiEngine.SetNode(AIEngine.Node.GotoMove);
		state = StateTypeKeisatsu.GotoHome;
	}

	public void State_Talk() {
		if (state == StateTypeKeisatsu.Talk) {
			return;
		}
		aiEngine.SetNode(AIEngine.Node.Reaction);
		state = StateTypeKeisatsu.Talk;
	}

	public void State_FackYou() {
		if (state == StateTypeKeisatsu.Fight) {
			return;
		}
		VariableMgr.policeMgr.OnDiscoveryPolice();
        // These chase values differ from the ones Update passes on its own discovery (3.0 and
        // 1.0), so a chase started here uses 2.0 and 0.5.
        aiEngine.SetAttackDistance(10.0f, 2.0f, 0.5f);
        aiEngine.SetNode(AIEngine.Node.Chase);
		Exclamation();
		LockPlayerFlag = true;
        state = StateTypeKeisatsu.Fight;
	}

	public void State_ByeBye() {
		if (state == StateTypeKeisatsu.ByeBye) {
			return;
		}
		aiEngine.SetNode(AIEngine.Node.Reaction);
		state = StateTypeKeisatsu.ByeBye;
	}

	public void InitFlag() {
		LockPlayerFlag = false;
		state = StateTypeKeisatsu.Normal;
	}

    public void SetShitaiPos(Vector3 pos, int no) {
        // Resetting to Normal lets the next unlocked Update issue a GotoHome or GotoSchool move,
        // since both skip when the state already matches.
        InitFlag();
        aiEngine = GetComponent<AIEngine>();
		anim = GetComponent<Animator>();
		nav = GetComponent<UnityEngine.AI.NavMeshAgent>();



		// The waypoint is spawned at this character's position and then moved to pos; it is the
		// GotoSchool target and is destroyed in OnDestroy.
		ShitaiPosObj = Instantiate(WayPoint, transform.position, Quaternion.identity);
		ShitaiPosObj.transform.position = pos;
		ai.ShitaiNo = no;

        aiEngine.SetAI(anim, nav);
        aiEngine.SetTargetObj(ShitaiPosObj);
        aiEngine.SetNode(AIEngine.Node.Stop);

		HomePos = VariableMgr.posmgr.GetPoliceObj().transform.position;

		// Warp places the agent at HomePos directly, so the character starts at the police object
		// rather than where it was instantiated.
		nav.Warp(HomePos);
	}

	public bool IsLook() {
		return LockPlayerFlag;
	}

	// Use this for initialization
	void Start () {
		PoliceMgr.PoliceCount++;
	}

	// 顔を向けるアニメを実行
	void OnAnimatorIK(int layerIndex)
	{
		bool flag = false;

		if (LockPlayerFlag)
		{
			flag = true;
		}
		else
		{
			// Without a lock the head still follows the player's head while ai.PlayerDistance is
			// under 50.
			if (ai.PlayerDistance < 50)
			{
				flag = true;
			}
		}

		// 視線を移動（プレイヤーの頭を見る）
		if (flag == true)
		{
			Vector3 targetPosition = VariableMgr.PlayerScript.GetHeadPosition(); //視線を合わせるターゲットの位置

			// The arguments are overall, body, head, eyes and clamp weights: full look-at, half
			// body turn, no eye weight.
			anim.SetLookAtWeight(1f, 0.5f, 1f, 0f, 0.5f);  // 視線操作の適用度を指定
			anim.SetLookAtPosition(targetPosition);        // ターゲットの位置
		}
	}

	public void AnimAttack()
	{
		VariableMgr.soundMgr.gun(this.transform.position);
		// The effect spawns 0.2 units ahead of the pistol along its forward axis but takes the
		// head's rotation.
		VariableMgr.effectMgr.OnMagmaShot(TransPistol.position + (TransPistol.forward * 0.2f), TransHead.rotation);
	}

	public void AnimAttackStart()
	{
	}


	// Update is called once per frame
	void Update ()
	{
		ai.Cal(transform);

		if (state == StateTypeKeisatsu.GotoHome)
        {
            // Arrival only counts once the node is Goal and GoalTrigger also returns true; the
            // appear flag for ai.ShitaiNo is then cleared before the character removes itself.
            if (aiEngine.GetNode() == AIEngine.Node.Goal)
            {
                if (aiEngine.GoalTrigger())
                {
                    // 自分の家に着いた
                    VariableMgr.policeMgr.SetAppearFlag(ai.ShitaiNo, false);
                    Destroy(this.gameObject);
                    Destroy(this);
                }
            }
        }

		// *怒っていないとき*
		if (VariableMgr.PlayerScript.IsBlood() ||               // プレイヤーに血がついているとき
			VariableMgr.PlayerScript.IsGrabWepon()||            // プレイヤーが武器を持っているとき
			VariableMgr.PlayerScript.IsGrabGun()||              // プレイヤーが銃を持っているとき
			VariableMgr.PlayerScript.IsGrabHuman())             // プレイヤーが人間を持っているとき
		{
			// An existing lock or a Talk, Fight or ByeBye state blocks a new discovery; otherwise
			// 32 and the head transform go to ai.IsLockPlayer.
			if (LockPlayerFlag == false)
			{
				if (IsAct() == false) {
					if(ai.IsLockPlayer(TransHead, 32)) {
						VariableMgr.policeMgr.OnDiscoveryPolice();
						aiEngine.SetAttackDistance(10.0f, 3.0f, 1.0f);
						aiEngine.SetNode(AIEngine.Node.Chase);
					    Exclamation();
						LockPlayerFlag = true;
					}
				}
			}
		}

		if (LockPlayerFlag)
		{
			// For example, at a distance of 65 the lock is dropped; the else branch below is
			// skipped this frame, so movement resumes on the next one.
			if (ai.PlayerDistance > 64.0f || VariableMgr.PlayerScript.IsDead())
			{ // プレイヤーの死が確認できたとき
				InitFlag();
				LockPlayerFlag = false;
			}
		}
		else
		{
		    // With no lock, the policeMgr discovery status picks the destination: the waypoint
		    // while it is set, the police object otherwise.
		    if (VariableMgr.policeMgr.IsDiscovery() == false)
		    { // プレイヤーを見つけていないとき
                State_GoHome();
			}
			else
			{ // プレイヤーを見つけたとき
				State_GoSchool();
			}
		}
	}

    private void OnDestroy()
    {
		Destroy(ShitaiPosObj);
		PoliceMgr.PoliceCount--;
		// The clamp keeps extra OnDestroy calls without a matching Start from pushing the count
		// below zero.
		if (PoliceMgr.PoliceCount < 0)
		{
			PoliceMgr.PoliceCount = 0;
		}
    }

    public bool OnDead(Vector3 velo) {
        ragdoll rag = GetComponentInChildren<ragdoll>();
        // A ragdoll copy is made only when a child ragdoll exists; the weapon drop and cleanup
        // below run either way, and the method always returns true.
        if (rag) {
            GameObject obj = rag.GenerateRemake(rag.transform, velo, this.transform.localScale);
            DollObj	dool = obj.GetComponent<DollObj>();
            dool.SetDollNo(127,0,0,0,0,0,0);
        }

		// 持っていた武器をドロップさせる
		RelaseWeapon();
		VariableMgr.policeMgr.SetAppearFlag(ai.ShitaiNo, false);



		// 自分を消去させる
		Destroy(this.gameObject);
		Destroy(this);

		return true;
	}
}
