/*
 * Drives the player character of a Unity scene. Pad, touch and keyboard input read in Update, plus
 * animation events fired by the Animator, feed a set of shared flags such as WeponNo, StateWalk,
 * bTalkF and PickFlag. FixedUpdate turns that state into hand-rolled movement: it writes the
 * transform directly, applies its own jump and gravity terms and snaps to ground found by
 * raycasts. A FullBodyBipedIK solver is re-targeted whenever the held weapon, a grabbed object or
 * a ridden vehicle changes. RefreshComponent must run again after any model rebuild, because IK
 * targets, Animator and weapon references are all fetched from the current children.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Common;
using RootMotion.FinalIK;

public class TPSPlayer : MonoBehaviour
{
	public CapsuleCollider LookCollider;
	public ETCJoystick m_JoyStickL;
	public OrbitCam m_OrbitCom;
	public GameObject ShareButton;
	public CameraMode m_CameraMode;
	public TalkUI talkui;
	public PlayerModel m_PlayerModel;
	public GameObject EffectPoint;
	public GameObject BloodCollision;
	public GameObject ShovelCollision;
	public Incinerator incinerator;
	public PlayerVision vision;
	public PlayerWeapon WeaponData;
	public PlayerTalk playerTalk;
	/// <summary>
	/// Seconds spent with PickFlag set while the pick point is no longer pushing; Update releases
	/// the grab once it passes 0.5.
	/// </summary>
	private float NoPickCount;
	public GameObject[] DropWeponList;
	/// <summary>
	/// Current held-item id. It also indexes DropWeponList when the item is dropped, and 0 means
	/// empty-handed.
	/// </summary>
	public int WeponNo;
	private bool bInfiniteJump;
	private bool bSuperJump;
	private bool bDashF;
	public float g_speed;
	private Vector3 PushPointPos;
	private bool bNageruF;
	private FullBodyBipedIK ik;
	public PickPoint pickpont;
	/// <summary>
	/// Cycles through 1..DropWeponList.Length-1 in OnButtonWepon and never lands on 0.
	/// </summary>
	private int ChengeWepon;
	private bool bGround;
	public Vector3 m_velocity;
	public Animator anim;
	public AnimatorStateInfo animstate;
	private GameObject cameraObject;
	private GameObject camground;
	/// <summary>
	/// Value of StateWalk: 2 while a pickup animation runs (movement speed forced to 0 and B
	/// ignored), 0 otherwise.
	/// </summary>
	private Pad obj_pad;
	private CapsuleCollider m_col;
	private Rigidbody m_rigidbody;
	private bool IsGamePad;
	private bool bDeadFlag;
	private bool IsGamePadBuf;
	private bool AttackFlag;
	/// <summary>
	/// Invulnerability time in seconds. OnDead refuses while it is above zero, and FixedUpdate
	/// counts it down only when the player is not parented.
	/// </summary>
	private float m_MutekiCount;
	private float m_GroundAngle;
	private int StateWalk;
	/// <summary>
	/// Upward step added to the position each physics step. It decays by 0.3 per second of fixed
	/// time and works against m_gravity.
	/// </summary>
	private float m_jump;
	/// <summary>
	/// Downward step that grows by 0.15 per second of fixed time while out of a pool. The ground
	/// raycast resets it to 0.
	/// </summary>
	private float m_gravity;
	public bool bVehicleF;
	public bool bPoolF;
	public bool bSitF;
	public bool bBedF;
	public bool DokidokiF;
	public bool PickFlag;
	public bool DressChangeF;
	public bool HairChangeF;
	public bool IncineratorF;
	public bool VendingMachineF;
	public bool CashRegisterF;
	public bool bTalkF;
	public bool m_bDash;
	public bool bCameraFlag;
	public bool bBloodF;
	private bool m_bBigMode;
	private bool bGrabWeaponFlag;
	private int WeponThrowNo;
	public int LocationNo;
	/// <summary>
	/// Layers the ground raycasts in FixedUpdate can hit, built once in Awake.
	/// </summary>
	private int CollisionLayerMask;
	private Transform PositionHead;
	private Transform RightHand_IK;
	private Transform LeftHand_IK;
	public Transform PositionSit;
	public Transform PositionBed;
	public Transform ShitaiTrans;
	public bool ShitaiLookF;
	public GameObject VendingMachineObj;
	public GameObject CashRegisterObj;
	public GameObject VehicleObj;
	/// <summary>
	/// Last shape applied by CollisionChange. It starts at 0, so the first CollisionChange(0)
	/// returns at once and leaves the capsule as authored.
	/// </summary>
	private int CollisionNo;
	public int DrinkNo;
	public int GiftNo;
	private PoliceCar car;
	private GameObject rightHandObj;
	private GameObject leftHandObj;
	private GameObject rightFootObj;
	private GameObject leftFootObj;
	public float rotateSpeed = 24f;

	/// <summary>
	/// Builds the body from the saved gender and the costume number stored for that gender before
	/// anything else asks for the head transform.
	/// </summary>
	void Awake() {
		if(SaveData.GenderNo == 0) {
			m_PlayerModel.Create(this.gameObject,SaveData.GenderNo,SaveData.CostumeNo_Female);
		}
		else {
			m_PlayerModel.Create(this.gameObject,SaveData.GenderNo,SaveData.CostumeNo_Male);
		}
		this.PositionHead = m_PlayerModel.GetHeadTransform();

		// Collects five fixed layers by name so GetMask can combine them into one bitmask.
		var list = new string[] {
			LayerMask.LayerToName(13),
			LayerMask.LayerToName(17),
			LayerMask.LayerToName(20),
			LayerMask.LayerToName(23),
			LayerMask.LayerToName(15),
		};
		CollisionLayerMask = LayerMask.GetMask(list);
	}
	// Use this for initialization
	void Start() {
		m_col = GetComponent<CapsuleCollider>();
		m_rigidbody = GetComponent<Rigidbody>();

		this.RefreshComponent();

		this.bGround = true;
		this.cameraObject = GameObject.FindWithTag("MainCamera");
		this.obj_pad = GetComponent<Pad>();
		// A saved weapon is restored by presetting the pick point and raising bPickUp. The pickup
		// animation's end event (AnimPickUp_End) then equips it through SetWepon.
		if(SaveData.WeponNo != 0) {
			this.pickpont.SetPickUpNo(SaveData.WeponNo);
			anim.SetBool("bPickUp",true);
		}

		GameObject m_ObjCamera = GameObject.FindGameObjectWithTag("MainCamera");
		var orbitCam = m_ObjCamera.GetComponent<OrbitCam>();
		orbitCam.ForceFollowBehind();


		this.SetOutLine(EditCanvas.bOutline);

		// Starts the body's look-at one unit in front of the head so it does not snap to an
		// arbitrary point on the first frame.
		var anim_body = GetComponentInChildren<SmoothLookAnim>();
		anim_body.SetFocusPosition(this.PositionHead.position+this.PositionHead.forward);
	}
	/// <summary>
	/// Resets every interaction flag, drops any held item backwards and releases any grab, then
	/// re-fetches IK, Animator, weapon and pick-point references from the current children.
	/// ChangeDress, ChangeHair, ChangeHairColor and ChangeFace call it after altering the model,
	/// and Update and FixedUpdate call it while anim is null.
	/// </summary>
	public void RefreshComponent() {
		if(this.bCameraFlag) {
			this.OffShootingMode();
		}

		this.CashRegisterObj = null;
		this.CashRegisterF = false;

		this.m_OrbitCom.FollowBehind = false;
		this.m_OrbitCom.FollowRotationOffset = 0;

		this.VendingMachineObj = null;
		this.VehicleObj = null;
		this.ShitaiLookF = false;

		this.g_speed = 0;
		this.IncineratorF = false;
		this.bDashF = false;
		this.bPoolF = false;
		this.bSitF = false;
		this.bVehicleF = false;
		this.bBedF = false;
		this.DokidokiF = false;
		this.PickFlag = false;

		this.bCameraFlag = false;
		this.bBloodF = false;
		if(this.WeponNo != 0) {
			var velocity = -this.transform.forward;
			this.RelaseWepon(velocity);
		}
		this.OnRelease();
		Debug.Log("RefreshComponent");

		this.PositionHead = this.m_PlayerModel.GetHeadTransform();

		this.ik = GetComponentInChildren<RootMotion.FinalIK.FullBodyBipedIK>();
		// The solver's hand targets at this moment become the player's own hand IK transforms.
		// SetIK and GrabIKPosition restore them after a vehicle has borrowed the solver.
		this.RightHand_IK = this.ik.solver.rightHandEffector.target;
		this.LeftHand_IK = this.ik.solver.leftHandEffector.target;
		this.anim = GetComponentInChildren<Animator>();
		this.WeaponData = GetComponentInChildren<PlayerWeapon>();
		// Remembers the push point's resting local position so Update can put it back after a
		// throw animation has dragged it to the right hand.
		this.PushPointPos = this.WeaponData.PushPoint.transform.localPosition;
		this.pickpont = GetComponentInChildren<PickPoint>();
		this.animstate = this.anim.GetCurrentAnimatorStateInfo(0);

		this.rightHandObj = this.transform.FindDeep("RightHand", false);
		this.leftHandObj = this.transform.FindDeep("LeftHand", false);
		this.rightFootObj = this.transform.FindDeep("rightFoot_trigger", false);
		this.leftFootObj = this.transform.FindDeep("leftFoot_trigger", false);

		this.CollisionChange(0);

		//IK設定
		this.SetIK();

		// Clears the shared stick values so no stale input moves the rebuilt character.
		Pad.m_InputX = 0; 
		Pad.m_InputY = 0; 
		Pad.m_RotationX = 0;
		Pad.m_RotationY = 0; 
	}
	/// <summary>
	/// Captures a screenshot, plays the shutter sound and shows the share button 0.2 s later
	/// through Invoke. Unity writes the capture at the end of the frame.
	/// </summary>
	private void OnScreenShot() {
		UnityEngine.ScreenCapture.CaptureScreenshot(  "image.png" );
		VariableMgr.soundMgr.CameraShot(this.transform.position);
		this.Invoke("OnDispShare",0.2f);
	}
	/// <summary>
	/// Shares the captured image from persistentDataPath. Any exception is swallowed, and the
	/// button is hidden whether sharing worked or not.
	/// </summary>
	public void OnClickShare() {
		try {
			SocialConnector.Share(" #HighSchoolSimulator ", 
				"https://play.google.com/store/apps/dev?id=0000000000000000000",
				UnityEngine.Application.persistentDataPath + "/image.png");
		}
		catch
		{
		}
		ShareButton.SetActive(false);
	}
	public void OnDispShare() {
		ShareButton.SetActive(true);
	}

	/// <summary>
	/// Drops a held item (backwards and up), switches to the student camera and hides weapon
	/// renderers and the head so they do not block the view. OffShootingMode undoes the camera,
	/// render and flag changes.
	/// </summary>
	public void OnShootingMode() {
		if(this.WeponNo != 0) {
			var velocity = -this.transform.forward;
			velocity += this.transform.up;
			this.RelaseWepon(velocity);
		}
		this.m_CameraMode.SetCameraMode((int)CamParam.EType.eCamStudent);
		this.bCameraFlag = true;
		this.SwitchRender(false);
	}
	public void OffShootingMode() {
		this.ShareButton.SetActive(false);
		this.m_CameraMode.SetCameraMode((int)CamParam.EType.eCamNormal);
		this.bCameraFlag = false;
		this.SwitchRender(true);
	}
	/// <summary>
	/// Toggles every weapon renderer and, when a PlayerBoneHead exists under the player, the head
	/// display.
	/// </summary>
	public void SwitchRender(bool flag) {
		var num = this.WeaponData.ModelRender.Length;
		for(int i = 0; i < num; i++) {
			this.WeaponData.ModelRender[i].enabled = flag;
		}
		var bone = GetComponentInChildren<PlayerBoneHead>();
		if(bone) {
			bone.DispSwitch(flag);
		}
	}
	/// <summary>
	/// Any parent counts as being in a vehicle; SetCar parents the player and GetOffCar unparents
	/// it.
	/// </summary>
	public bool IsCar() {
		if( transform.parent) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Mounts a vehicle. The player is made kinematic, parented at the seat point and lowered by a
	/// per-vehicle offset from GetNo(), for example 0.3 for id 0 and 1 for any id not listed. Every
	/// IK weight is set to 1 and the hand and foot effectors are bound to the vehicle's handles and
	/// pedals.
	/// </summary>
	public void SetCar(GameObject obj) {
		this.m_CameraMode.SetCameraMode((int)CamParam.EType.eCamCar);
		this.m_rigidbody.isKinematic = true;
		transform.position = obj.transform.position;
		transform.rotation = obj.transform.rotation;
		transform.parent = obj.transform;

		ik.solver.leftHandEffector.positionWeight = 1;
		ik.solver.rightHandEffector.positionWeight = 1;
		ik.solver.leftHandEffector.rotationWeight = 1;
		ik.solver.rightHandEffector.rotationWeight = 1;

		ik.solver.leftFootEffector.rotationWeight = 1;
		ik.solver.rightFootEffector.rotationWeight = 1;

		ik.solver.leftFootEffector.positionWeight = 1;
		ik.solver.rightFootEffector.positionWeight = 1;
		// Vertical joystick input is turned off while riding and turned back on only for id 11
		// below.
		m_JoyStickL.axisY.enable = false;
		this.car = obj.GetComponent<PoliceCar>();
		var no = car.GetNo();
		this.transform.position = this.car.Pos.transform.position;

		if(no == 0) {//スクーター
			this.transform.position -= this.transform.up*0.3f;
		}
		else if(no == 1) {//自転車
			this.SwitchRender(false);
			this.m_CameraMode.SetCameraMode((int)CamParam.EType.eCamStudent);
			this.transform.position -= this.transform.up*0.5f;
		}
		else if(no == 2) {//原付
			this.transform.position -= this.transform.up*1.15f;
		}
		else if(no == 3 || no == 7) {//バイク
			this.transform.position -= this.transform.up*1.1f;
		}
		else if(no == 10) {//スケートボード
			this.transform.position -= this.transform.up*0.4f;
		}
		else if(no == 11) {//ロボ
			this.m_JoyStickL.axisY.enable = true;
			this.m_CameraMode.SetCameraMode((int)CamParam.EType.eCamRobo);
			this.transform.position -= this.transform.up*0.8f;
		}
		else {
			this.transform.position -= this.transform.up*1;
		}

		if(this.car) {
			this.ik.solver.leftFootEffector.target = this.car.PedalL.transform;
			this.ik.solver.rightFootEffector.target = this.car.PedalR.transform;
			this.ik.solver.leftHandEffector.target = this.car.HandleL;
			this.ik.solver.rightHandEffector.target = this.car.HandleR;
		}

		// The orbit camera trails behind while riding; GetOffCar and RelaseWepon clear this again.
		this.m_OrbitCom.FollowBehind = true;
		this.m_OrbitCom.FollowRotationOffset = 0;

		SwitchFootStep(false);
		if(this.bCameraFlag) {
			this.OffShootingMode();
		}
	}
	/// <summary>
	/// Dismounts: faces the current forward on the level, unparents, steps 0.4 units to the left
	/// and restores the IK targets through SetIK. Footstep triggers come back unless the held item
	/// is the bike type, which keeps them off.
	/// </summary>
	public void GetOffCar() {
		if(this.WeponNo != (int)PlayerWeapon.EWeaponType.eBike) {
			SwitchFootStep(true);
		}
		// Keeping the look target at the player's own height makes LookAt drop any pitch or roll
		// inherited from the vehicle.
		var pos = this.transform.position + this.transform.forward;
		pos.y = this.transform.position.y;
		this.transform.LookAt(pos);
		this.m_CameraMode.SetCameraMode((int)CamParam.EType.eCamNormal);
		this.m_rigidbody.isKinematic = false;
		this.transform.parent = null;
		this.transform.position -= this.transform.right*0.4f;
		this.SetIK();
		this.m_JoyStickL.axisY.enable = true;
		this.m_OrbitCom.FollowBehind = false;
		this.m_OrbitCom.FollowRotationOffset = 0;
		this.SwitchRender(true);
		if(this.bCameraFlag) {
			this.OffShootingMode();
		}
		// The gun keeps the follow-behind camera, so it is re-enabled after the reset above.
		if(this.IsGrabGun()) {
			this.m_OrbitCom.FollowBehind = true;
			this.m_OrbitCom.FollowRotationOffset = 0;
		}
	}
	/// <summary>
	/// Moves to the warp point with index no, releasing any grab first. When riding, the vehicle is
	/// moved instead, 2 units above the point along the player's up.
	/// </summary>
	public void Warp(int no) {
		if(pickpont.IsPush()) {
			OnRelease();
		}
		var obj = VariableMgr.posmgr.WarpObj(no);
		if(this.transform.parent) {
			this.transform.parent.transform.position = 
				obj.transform.position + this.transform.up*2;
			this.transform.parent.transform.rotation = obj.transform.rotation;
		}
		else {
			this.transform.position = obj.transform.position;
			this.transform.rotation = obj.transform.rotation;
		}
	}
	/// <summary>
	/// Steps to the next costume for the current gender and wraps around: female 18 becomes 19 % 19
	/// = 0, male 8 becomes 0. Because the model changes, component references are refreshed and the
	/// outline and IK are reapplied.
	/// </summary>
	public void ChangeDress() {
		if(this.bCameraFlag) {
			this.OffShootingMode();
		}
		if(SaveData.GenderNo == 0) {
			SaveData.CostumeNo_Female++;
			SaveData.CostumeNo_Female %= 19;
			m_PlayerModel.SetCostume(this.gameObject,0,SaveData.CostumeNo_Female);
		}
		else {
			SaveData.CostumeNo_Male++;
			SaveData.CostumeNo_Male %= 9;
			m_PlayerModel.SetCostume(this.gameObject,1,SaveData.CostumeNo_Male);
		}
		Common.Global.PlaySe(0);
		this.RefreshComponent();
		this.SetOutLine(EditCanvas.bOutline);
		this.SetIK();
	}
	public void SetPosition(Vector3 pos) {
		if(transform.parent) {
			transform.parent.transform.position = pos;
		}
		else {
			transform.position = pos;
		}
	}
	/// <summary>
	/// Cycles the hairstyle (female 0..37, male 0..7) and reapplies the stored colour with it.
	/// </summary>
	public void ChangeHair() {
		if(SaveData.GenderNo == 0) {
			SaveData.HairNo_Female++;
			SaveData.HairNo_Female %= 38;
			m_PlayerModel.SetHair(SaveData.HairNo_Female);	
			m_PlayerModel.SetHairColor(SaveData.HairColorNo_Female);
		}
		else {
			SaveData.HairNo_Male++;
			SaveData.HairNo_Male %= 8;
			m_PlayerModel.SetHair(SaveData.HairNo_Male);
			m_PlayerModel.SetHairColor(SaveData.HairColorNo_Male);
		}
		Common.Global.PlaySe(0);
		this.RefreshComponent();
	}
	/// <summary>
	/// Cycles the hair colour through 0..14 for either gender and rebuilds the hair before applying
	/// the colour.
	/// </summary>
	public void ChangeHairColor() {
		if(SaveData.GenderNo == 0) {
			SaveData.HairColorNo_Female++;
			SaveData.HairColorNo_Female %= 15;
			m_PlayerModel.SetHair(SaveData.HairNo_Female);	
			m_PlayerModel.SetHairColor(SaveData.HairColorNo_Female);
		}
		else {
			SaveData.HairColorNo_Male++;
			SaveData.HairColorNo_Male %= 15;
			m_PlayerModel.SetHair(SaveData.HairNo_Male);
			m_PlayerModel.SetHairColor(SaveData.HairColorNo_Male);
		}
		Common.Global.PlaySe(0);
		this.RefreshComponent();
	}
	/// <summary>
	/// Cycles the face through 0..13 for either gender.
	/// </summary>
	public void ChangeFace() {
		if(SaveData.GenderNo == 0) {
			SaveData.FaceNo_Female++;
			SaveData.FaceNo_Female %= 14;
			m_PlayerModel.SetFace(SaveData.FaceNo_Female);
		}
		else {
			SaveData.FaceNo_Male++;
			SaveData.FaceNo_Male %= 14;
			m_PlayerModel.SetFace(SaveData.FaceNo_Male);
		}
		Common.Global.PlaySe(0);
		this.RefreshComponent();
	}
	public bool IsDead() {
		return this.bDeadFlag;
	}
	/// <summary>
	/// Returns true only when the player actually dies. It returns false when already dead or still
	/// invulnerable. When an item is held, the item is knocked away (backwards plus 10 up) and the
	/// call returns false, so a held item absorbs one hit.
	/// </summary>
	public bool OnDead() {
		if(this.bDeadFlag) {
			return false;
		}
		if(m_MutekiCount > 0) {
			return false;
		}
		if(this.IsCar()) {
			GetOffCar();
		}
		if(this.WeponNo != 0) {
			var velocity = -this.transform.forward;
			velocity += this.transform.up*(10);
			this.RelaseWepon(velocity);
			return false;
		}
		// Disabling every child capsule and freezing the rigidbody hands the body over to the
		// ragdoll copy created next.
		CapsuleCollider[] cols = 
			GetComponentsInChildren<CapsuleCollider>();
		if(cols.Length > 0) {
			for(int i = 0; i < cols.Length; i++) {
				cols[i].enabled = false;
			}
		}
		this.m_rigidbody.isKinematic = true;
		ragdoll ragdoll = GetComponentInChildren<ragdoll>();
		if(ragdoll) {
			ragdoll.GenerateRemake(ragdoll.transform,
				new Vector3(0,0,0),
				this.transform.localScale);
		}
		this.OnRelease();
		if(this.WeponNo != 0) {
			var velocity = -this.transform.forward;
			velocity += this.transform.up*1;
			this.RelaseWepon(velocity);
		}
		var num = this.WeaponData.ModelRender.Length;
		for(int i = 0; i < num; i++) {
			this.WeaponData.ModelRender[i].enabled = false;
		}

		VariableMgr.soundMgr.hit(this.transform.position);

		VariableMgr.effectMgr.OnBloodSlash(
				this.transform.position, 
				Quaternion.identity
		);
		this.bDeadFlag = true;
		var bone = GetComponentInChildren<PlayerBoneHead>();
		if(bone) {
			bone.DispSwitch(false);
		}
		SwitchFootStep(false);
		return true;
	}
	/// <summary>
	/// Undoes OnDead: re-enables colliders, renderers, physics, head and footsteps, discards the
	/// weapon model and grants 16 seconds (4.0f*4) of invulnerability. It also asks GameMgr for the
	/// retry task and returns false if the player was not dead.
	/// </summary>
	public bool OnRevive() {
		if(this.bDeadFlag == false) {
			return false;
		}
		this.m_MutekiCount = 4.0f*4;
		CapsuleCollider[] cols = 
			GetComponentsInChildren<CapsuleCollider>();
		if(cols.Length > 0) {
			for(int i = 0; i < cols.Length; i++) {
				cols[i].enabled = true;
			}
		}
		var num = this.WeaponData.ModelRender.Length;
		for(int i = 0; i < num; i++) {
			this.WeaponData.ModelRender[i].enabled = true;
		}
		this.m_rigidbody.isKinematic = false;
		this.WeaponData.Delete();
		this.bDeadFlag = false;

		var bone = GetComponentInChildren<PlayerBoneHead>();
		bone.DispSwitch(true);
		SwitchFootStep(true);
		GameMgr.SetGameTask((int)ETaskResult.eRetry);
		return true;
	}
	/// <summary>
	/// With an item in hand this drops it; otherwise it starts a pickup of the next debug weapon.
	/// Example with a DropWeponList of 5 entries: ChengeWepon 4 becomes 4 % 4 = 0, then 1, so the
	/// sequence is 1, 2, 3, 4, 1.
	/// </summary>
	public void OnButtonWepon() {
		if(this.WeponNo != 0) {
			var velocity = -this.transform.forward*0.5f;
			this.RelaseWepon(velocity);
			return;
		}
		this.ChengeWepon %= (DropWeponList.Length-1);
		this.ChengeWepon++;
		this.StateWalk = 0;
		this.anim.SetBool("bPickUp",true);
		this.pickpont.SetPickUpNo(ChengeWepon);

		this.PlaySe(0);
	}
	/// <summary>
	/// Single place that records the held item in the field, the Animator and SaveData. Id 0 clears
	/// bGrabWeaponFlag and returns before any model or IK change. Other ids build the model, re-run
	/// SetIK and set bGrabWeaponFlag only for ids outside the listed group.
	/// </summary>
	public void SetWepon(int no) {
		this.WeponNo = no;
		this.anim.SetInteger("WeponNo",WeponNo);
		SaveData.WeponNo = WeponNo;
		if(this.WeponNo == 0) {
			this.bGrabWeaponFlag = false;
			return;
		}
		this.WeaponData.Create(WeponNo);
		if(this.WeponNo == (int)PlayerWeapon.EWeaponType.eBike) {
			this.SwitchFootStep(false);
		}
		//IK設定
		this.SetIK();
		if(this.WeponNo == (int)PlayerWeapon.EWeaponType.eSkate ||
			this.WeponNo == (int)PlayerWeapon.EWeaponType.eUmbrella ||
			this.WeponNo == (int)PlayerWeapon.EWeaponType.eBike ||
			this.WeponNo == (int)PlayerWeapon.EWeaponType.eRobot ||
			this.WeponNo == (int)PlayerWeapon.EWeaponType.eMop ||
			this.WeponNo == (int)PlayerWeapon.EWeaponType.eShovel ||
			this.WeponNo == (int)PlayerWeapon.EWeaponType.eGift ||
			this.WeponNo == (int)PlayerWeapon.EWeaponType.eRadio ||
			this.WeponNo == (int)PlayerWeapon.EWeaponType.eSword ||
			this.WeponNo == (int)PlayerModel.EWepon.eNone) {
			this.bGrabWeaponFlag = false;
		}
		else {
			this.bGrabWeaponFlag = true;
		}
	}
	/// <summary>
	/// Resets both hand targets to the player's own IK transforms and zeroes all eight weights. It
	/// then re-enables only what the current state needs: hands for a grab, feet on the bike
	/// pedals, both hands for the shovel, or both hands plus the AR camera for the gun.
	/// </summary>
	private void SetIK() {
		//IK設定
		ik.solver.rightHandEffector.target = this.RightHand_IK;
		ik.solver.leftHandEffector.target = this.LeftHand_IK;
			
		ik.solver.leftFootEffector.positionWeight = 0;
		ik.solver.leftFootEffector.rotationWeight = 0;
		ik.solver.rightFootEffector.positionWeight = 0;
		ik.solver.rightFootEffector.rotationWeight = 0;

		ik.solver.leftHandEffector.positionWeight = 0;
		ik.solver.leftHandEffector.rotationWeight = 0;
		ik.solver.rightHandEffector.positionWeight = 0;
		ik.solver.rightHandEffector.rotationWeight = 0;

		if(this.pickpont.IsPush()) {
			GrabIKPosition();
		}
		if(this.WeponNo == (int)PlayerWeapon.EWeaponType.eBike) {
			ik.solver.leftFootEffector.positionWeight = 1;
			ik.solver.rightFootEffector.positionWeight = 1;

			var bike = GetComponentInChildren<PlayerBike>();
			if(bike) {
				ik.solver.leftFootEffector.target = bike.PedalL.transform;
				ik.solver.rightFootEffector.target = bike.PedalR.transform;
			}
		}
		else if(this.WeponNo == (int)PlayerWeapon.EWeaponType.eShovel) {
			ik.solver.leftHandEffector.positionWeight = 1;
			ik.solver.rightHandEffector.positionWeight = 1;
			ik.solver.leftHandEffector.rotationWeight = 1;
			ik.solver.rightHandEffector.rotationWeight = 1;

			// The hand targets are children of the player, so these local rotations and positions
			// place the hands relative to the body. The gun uses different offsets for each
			// gender.
			ik.solver.rightHandEffector.target.localRotation = 
				Quaternion.Euler(-90,0,-90);
			ik.solver.leftHandEffector.target.localRotation = 
				Quaternion.Euler(-90,0,90);

            if (SaveData.GenderNo == 0) {
                ik.solver.rightHandEffector.target.localPosition = new Vector3(0.3f, 4.5f, 0);
                ik.solver.leftHandEffector.target.localPosition = new Vector3(-0.3f, 4.5f, 0);
            }
			else {
                ik.solver.rightHandEffector.target.localPosition = new Vector3(0.3f, 4.5f, 0);
                ik.solver.leftHandEffector.target.localPosition = new Vector3(-0.3f, 4.5f, 0);
			}
        }
        else if(this.WeponNo == (int)PlayerWeapon.EWeaponType.eGun) {
			ik.solver.rightHandEffector.positionWeight = 1;
			ik.solver.leftHandEffector.positionWeight = 1;
			ik.solver.rightHandEffector.rotationWeight = 0.8f;
			ik.solver.leftHandEffector.rotationWeight = 0.8f;

			ik.solver.rightHandEffector.target.localRotation = 
				Quaternion.Euler(-90,0,-90);
			ik.solver.leftHandEffector.target.localRotation = 
				Quaternion.Euler(-90,0,90);
			if(SaveData.GenderNo == 0) {
				ik.solver.rightHandEffector.target.localPosition = 
					new Vector3(0.22f,   4.67f,   0);
				ik.solver.leftHandEffector.target.localPosition = 
					new Vector3(-0.139f,    4.41f,   0.058f);
			}
			else {
				ik.solver.rightHandEffector.target.localPosition = 
					new Vector3(0.5f,   5.61f,   0);
				ik.solver.leftHandEffector.target.localPosition = 
					new Vector3(0.09f,    5.09f,   -0.27f);
			}
			this.m_CameraMode.SetCameraMode((int)CamParam.EType.eCamAR);
			this.m_OrbitCom.FollowBehind = true;
			this.m_OrbitCom.FollowRotationOffset = 0;
		}
	}
	/// <summary>
	/// Binds both hands to the player's own IK transforms at full weight, 0.5 units to either side,
	/// for grabbing or pushing an object.
	/// </summary>
	private void GrabIKPosition() {
		ik.solver.rightHandEffector.target = this.RightHand_IK;
		ik.solver.leftHandEffector.target = this.LeftHand_IK;

		ik.solver.leftHandEffector.positionWeight = 1;
		ik.solver.rightHandEffector.positionWeight = 1;
		ik.solver.leftHandEffector.rotationWeight = 1;
		ik.solver.rightHandEffector.rotationWeight = 1;

		ik.solver.rightHandEffector.target.localRotation = 
				Quaternion.Euler(0,0,-90);
		ik.solver.leftHandEffector.target.localRotation = 
				Quaternion.Euler(0,0,90);

		ik.solver.rightHandEffector.target.localPosition = 
				new Vector3(0.5f,   0,   0);
		ik.solver.leftHandEffector.target.localPosition = 
				new Vector3(-0.5f,   0,   0);
	}

	public void SetPosition(Vector3 pos, Quaternion rot) {
		this.transform.position = pos;
		this.transform.rotation = rot;
	}

	/// <summary>
	/// Melee hits count only while AttackFlag is set by the attack or gun animation events; bullets
	/// always count. Hits on null or on the player itself are ignored. Each AI component on the
	/// target gets OnDead, and every one that returns true adds a blood effect. A vending machine
	/// adds a juice instead.
	/// </summary>
	public void AttackHit(GameObject obj, Vector3 pos, bool bBullet) {
		if((bBullet == false) && this.AttackFlag == false) {
			return;
		}
		if(obj == null) {
			return;
		}
		if(obj.gameObject == this.gameObject) {
			return;
		}
		var girlai = obj.transform.GetComponent<GirlAI>();
		if(girlai) {
			if(girlai.OnDead(Vector3.zero) == true) {
				OnBloodEffcet(pos);
			}
		}
		var female = obj.transform.GetComponent<SenseiAI>();
		if(female) {
			if(female.OnDead(Vector3.zero) == true) {
				OnBloodEffcet(pos);
			}
		}
		var jyun = obj.transform.GetComponent<KeisatsuAI>();
		if(jyun) {
			if(jyun.OnDead(Vector3.zero) == true) {
				OnBloodEffcet(pos);
			}
		}
		var leaderAI = obj.transform.GetComponent<ClubLeaderAI>();
		if(leaderAI) {
			if(leaderAI.OnDead(Vector3.zero) == true) {
				OnBloodEffcet(pos);
			}
		}
		var npcAI = obj.transform.GetComponent<NpcAI>();
		if(npcAI) {
			if(npcAI.OnDead(Vector3.zero) == true) {
				OnBloodEffcet(pos);
			}
		}
		var vendiang = obj.transform.GetComponent<VendingMachine>();
		if(vendiang) {
			vendiang.AddJuice();
		}
	}
	/// <summary>
	/// Animation event that spawns a blow collider on the named limb. Its scale becomes 5 with
	/// accessory value 3 or in big mode, and an unknown limb name spawns nothing.
	/// </summary>
	public void Anim_AttackPK(string str) {
		VariableMgr.soundMgr.attack(this.transform.position);
		float scale = 1;
		if(this.GetAccNo_Megane() == 3 || this.m_bBigMode) {
			scale *= 5;
		}
		if(str == "righthand") {
			VariableMgr.effectMgr.OnBlowCollision(
				this.transform.name,
				this.rightHandObj.transform,
				scale
			);
		}
		else if(str == "lefthand") {
			VariableMgr.effectMgr.OnBlowCollision(
				this.transform.name,
				this.leftHandObj.transform,
				scale
			);
		}
		else if(str == "rightfoot") {
			VariableMgr.effectMgr.OnBlowCollision(
				this.transform.name,
				this.rightFootObj.transform,
				scale
			);
		}
		else if(str == "leftfoot") {
			VariableMgr.effectMgr.OnBlowCollision(
				this.transform.name,
				this.leftFootObj.transform,
				scale
			);
		}
	}
	public void AnimGun_Start() {
		this.AttackFlag = true;
		VariableMgr.soundMgr.gun(this.transform.position);
		var ar = GetComponentInChildren<PlayerGun>();
		if(ar) {
			ar.OnAttack();
		}
	}
	public void AnimGun_End() {
		this.AttackFlag = false;
	}
	public void AnimDokidoki_Start() {
		this.DokidokiF = true;
	}
	public void AnimDokidoki_End() {
		this.DokidokiF = false;
		this.anim.SetBool("bDokidoki",false);
	}
	public void AnimSit_Start() {
		this.transform.Rotate(0,0,0);
		this.transform.position = this.PositionSit.position;
		this.transform.rotation = this.PositionSit.rotation;
	}
	public void AnimSit_End() {
		VariableMgr.soundMgr.Player_Pick(this.transform.position);
	}
	public void AnimBed_Start() {
		VariableMgr.uniStormScript.dayLength = 1;
		VariableMgr.uniStormScript.nightLength = 0.5f;
		this.transform.position = this.PositionBed.position;
		this.transform.rotation = this.PositionBed.rotation;
		this.transform.Rotate(0,0,0);
	}
	public void AnimBed_End() {
		VariableMgr.soundMgr.Player_Pick(this.transform.position);
	}
	/// <summary>
	/// For the gun, the orbit camera turns behind the player. Example: facing +z gives vec = -z, an
	/// angle of 180 and a zero dot product, so sign is -1 and Rotation = 180 - 180 = 0.
	/// </summary>
	public void AnimPickUp_Start() {
		this.StateWalk = 2;
		if(this.pickpont.GetPickUpNo() == (int)PlayerWeapon.EWeaponType.eGun) {
			var head_pos = this.transform.forward;
			head_pos.y = 0;
			var vec = head_pos*-1;
			var ang = Vector3.Angle(Vector3.forward, vec);
			var dot = Vector3.Dot(vec, Vector3.right);
			var sign = dot > 0 ? 1 : -1;
			this.m_OrbitCom.Rotation = 
				180+sign*ang;
			this.m_OrbitCom.Smoothing = true;
		}
	}
	/// <summary>
	/// Completes a pickup: records a drink or gift variant from the picked item, equips the pick
	/// point's item id through SetWepon and then deletes the world item.
	/// </summary>
	public void AnimPickUp_End() {
		this.StateWalk = 0;
		VariableMgr.soundMgr.Player_Pick(this.transform.position);
		if(this.pickpont.ItemObj) {
			//飲み物
			var drink_model = 
				this.pickpont.ItemObj.gameObject.GetComponentInChildren<DrinkModel>();
			if(drink_model) {
				VariableMgr.PlayerScript.DrinkNo = drink_model.GetNo();
			}
			//プレゼント
			var gift_model = 
				this.pickpont.ItemObj.gameObject.GetComponentInChildren<GiftModel>();
			if(gift_model) {
				VariableMgr.PlayerScript.GiftNo = gift_model.GetNo();
			}
		}
		if(this.pickpont.GetPickUpNo() == (int)PlayerWeapon.EWeaponType.eGun) {
			this.m_OrbitCom.FollowBehind = true;
			this.m_OrbitCom.Smoothing = false;
		}
		this.SetWepon(this.pickpont.GetPickUpNo());
		this.pickpont.DeleteItem();
	}
	/// <summary>
	/// Letting go of hand IK lets the throw animation move the arms. bNageruF makes Update carry
	/// the push point with the right hand until AnimNageru_End.
	/// </summary>
	public void AnimNageru_Start() {
		//IK設定
		ik.solver.leftHandEffector.positionWeight = 0;
		ik.solver.rightHandEffector.positionWeight = 0;
		ik.solver.leftHandEffector.rotationWeight = 0;
		ik.solver.rightHandEffector.rotationWeight = 0;
		this.bNageruF = true;
	}
	/// <summary>
	/// Throws the grabbed object. Every rigidbody under its root gets a velocity change of
	/// (normalized backward + 0.5 up) * 10. Example: facing +z gives (0, 5, -10), or (0, 25, -50)
	/// with the x5 multiplier.
	/// </summary>
	public void AnimNageru_End() {
		GameObject obj = this.pickpont.GetPushObject();
		if(obj) {
			Transform[] list = obj.transform.root.GetComponentsInChildren<Transform>();
			foreach(var elem in list) {
				var rigidbody = elem.GetComponent<Rigidbody>();
				if(rigidbody) {
					var velocity = -this.transform.forward;
					velocity.Normalize();
					velocity.y += 0.5f;
					if(GetAccNo_Megane() == 3 || this.m_bBigMode) {
						velocity *= 5;
					}
					rigidbody.AddForce(velocity*1000*0.01f,ForceMode.VelocityChange);
				}
			}
			VariableMgr.soundMgr.go(this.transform.position);
		}
		this.bNageruF = false;
		this.OnRelease();
	}
	public void AnimDash_Start() {
		VariableMgr.soundMgr.go(this.transform.position);
		this.bDashF = true;
	}
	public void AnimDash_End() {
		this.bDashF = false;
	}
	/// <summary>
	/// Only the rocket drink has an effect here: it toggles big mode. Entering big mode selects the
	/// car camera and leaving it restores the normal camera.
	/// </summary>
	public void AnimDrink_Start() {
		if(this.DrinkNo == (int)PlayerModel.EDrink.eDrink_Rocket) { 
			if(m_bBigMode) {
				m_CameraMode.SetCameraMode((int)CamParam.EType.eCamNormal);
			}
			else {
				m_CameraMode.SetCameraMode((int)CamParam.EType.eCamCar);
			}
			var big_mode = GetComponent<BigMode>();
			if(!m_bBigMode) {
				big_mode.SetBigScale();
				m_bBigMode = true;
			}
			else {
				big_mode.SetNormalScale();
				m_bBigMode = false;
			}
		}
		VariableMgr.soundMgr.Drink(this.transform.position);
	}
	public void AnimDrink_End() {
	}
	public void AnimMop() {
	}
	public void Anim_Present_Start() {
		var student = this.playerTalk.GetTalkingObj();
		if(student) {
			var girlai = student.GetComponent<GirlAI>();
			if(girlai) {
				girlai.State_Talk();
			}
		}
	}
	/// <summary>
	/// Hands the held item to the GirlAI being talked to, records her index as LoverNo and returns
	/// the player to empty-handed.
	/// </summary>
	public void Anim_Present_End() {
		var student = this.playerTalk.GetTalkingObj();
		if(student) {
			var girlai = student.GetComponent<GirlAI>();
			if(girlai) {
				girlai.State_GotGift();
				girlai.SetGiftObj(this.WeaponData.WeaponObj);
				SaveManager.m_data.LoverNo = girlai.GetIndex();
				this.WeaponData.Delete();
				this.anim.SetBool("bPickUp",false);
				this.SetWepon(0);
			}
		}
	}
	public void AnimShovel() {
		Instantiate(this.ShovelCollision,
					this.transform.position + this.transform.forward,
					Quaternion.identity);
	}
	public void AttackAnimation_Start() {
		VariableMgr.soundMgr.attack(this.transform.position);
		var attack = GetComponentInChildren<PlayerAttack>();
		if(attack) {
			attack.OnCollider();
		}
		this.AttackFlag = true;
		this.anim.SetBool("bAttackFlag",false);
	}
	public void AttackAnimation_End() {
		var attack = GetComponentInChildren<PlayerAttack>();
		if(attack) {
			attack.OffCollider();
		}
		this.AttackFlag = false;
	}
	public void AnimMagic() {
		VariableMgr.effectMgr.OnIceStrike(this.EffectPoint.transform.position,
				this.transform.rotation);
		VariableMgr.soundMgr.fire(this.transform.position);
	}
	/// <summary>
	/// Replaces whatever is held with a gift (dropped with zero velocity) and jumps the Animator
	/// straight into the GiftMain state. While that state plays, FixedUpdate turns the player
	/// toward the talking object.
	/// </summary>
	public void OnGift(int No) {
		RelaseWepon(Vector3.zero);
		this.GiftNo = No;
		WeponNo = (int)PlayerModel.EWepon.eGift;			
		SaveData.WeponNo = WeponNo;
		this.WeaponData.Create(WeponNo);
		this.anim.SetInteger("WeponNo",WeponNo);
		this.anim.SetBool("bPickUp",true);
		this.anim.Play("Base Layer.GiftMain");
	}

	/// <summary>
	/// Maps a face button (A=0, B=1, X=2, Y=3) to an action for the open talk UI. An unmapped
	/// button returns false and leaves the UI open. A handled one closes the UI and clears bTalkF.
	/// </summary>
	public bool OnTalk(int no) {
		Vector3 pos = this.transform.position;
		if(this.playerTalk.GetUIIndex() == 0) {
			switch(no) {
				case 0:
					this.anim.SetInteger("ActionNo",(int)PlayerModel.EAnimAisatsu.eByeBye);
					this.anim.SetTrigger("AisatsuTrigger");
					break;
				case 1:
					this.anim.SetInteger("ActionNo",(int)PlayerModel.EAnimAisatsu.eOhayou);
					this.anim.SetTrigger("AisatsuTrigger");
					break;
				case 2:
					this.anim.SetInteger("ActionNo",(int)PlayerModel.EAnimAisatsu.eFollowMe);
					this.anim.SetTrigger("AisatsuTrigger");
					break;
				case 3:
					this.anim.SetInteger("ActionNo",(int)PlayerModel.EAnimAisatsu.eStop);
					this.anim.SetTrigger("AisatsuTrigger");
					break;
				default:
					return false;
			}
		}
		else if(this.playerTalk.GetUIIndex() == 3) {
			switch(no) {
				case 0:
					this.anim.SetInteger("ActionNo",(int)PlayerModel.EAnimAisatsu.eKiss);
					this.anim.SetTrigger("AisatsuTrigger");
					break;
				case 1:
					this.anim.SetInteger("ActionNo",(int)PlayerModel.EAnimAisatsu.eOhayou);
					this.anim.SetTrigger("AisatsuTrigger");
					break;
				case 2:
					this.anim.SetInteger("ActionNo",(int)PlayerModel.EAnimAisatsu.eFollowMe);
					this.anim.SetTrigger("AisatsuTrigger");
					break;
				case 3:
					this.anim.SetInteger("ActionNo",(int)PlayerModel.EAnimAisatsu.eStop);
					this.anim.SetTrigger("AisatsuTrigger");
					break;
				default:
					return false;
			}
		}
		else if(this.playerTalk.GetUIIndex() == 2) {
			switch(no) {
				case 0:
					this.anim.SetInteger("ActionNo",(int)PlayerModel.EAnimAisatsu.eByeBye);
					this.anim.SetTrigger("AisatsuTrigger");
					break;
				case 1:
					this.anim.SetInteger("ActionNo",(int)PlayerModel.EAnimAisatsu.eStop);
					this.anim.SetTrigger("AisatsuTrigger");
					break;
				default:
					return false;
			}
		}		
		else if(this.playerTalk.GetUIIndex() == 5) {
			switch(no) {
				case 0:
					this.anim.SetInteger("ActionNo",(int)PlayerModel.EAnimAisatsu.eByeBye);
					this.anim.SetTrigger("AisatsuTrigger");
					break;
				case 1:
					this.anim.SetInteger("ActionNo",(int)PlayerModel.EAnimAisatsu.eStop);
					this.anim.SetTrigger("AisatsuTrigger");
					break;
				default:
					return false;
			}
		}
		else if(this.playerTalk.GetUIIndex() == 6) {//部長
			if(this.playerTalk.GetTalkingObj()) {
				pos = this.playerTalk.GetTalkingObj().transform.position;
			}
			switch(no) {
				case 0:
					this.anim.SetInteger("ActionNo",(int)PlayerModel.EAnimAisatsu.eByeBye);
					this.anim.SetTrigger("AisatsuTrigger");
					break;
				case 1:
					this.anim.SetInteger("ActionNo",(int)PlayerModel.EAnimAisatsu.eStop);
					this.anim.SetTrigger("AisatsuTrigger");
					break;
				case 2:
					if(VariableMgr.gameMgr.AddMoney(-500)) {
						VariableMgr.effectMgr.OnTextEffect("-500 YEN", pos, 1, 1,1);
						OnGift((int)PlayerWeapon.EGift.eGift_Uniform);
					}
					else {
						VariableMgr.effectMgr.OnTextEffect("NO MONEY", pos, 0.8f, 0,0);
					}
					break;
				case 3:
					if(VariableMgr.gameMgr.AddMoney(-1000)) {
						VariableMgr.effectMgr.OnTextEffect("-1000 YEN", pos, 1, 1,1);
						OnGift((int)PlayerWeapon.EGift.eGift_Perfume);
					}
					else {
						VariableMgr.effectMgr.OnTextEffect("NO MONEY", pos, 0.8f, 0,0);
					}
					break;
				default:
					return false;
			}
		}
		else if(this.playerTalk.GetUIIndex() == 4) {
			switch(no) {
				case 0:
				{
					var obj = this.playerTalk.GetTalkingObj();
					if(obj) {
						var keisatsu = obj.GetComponent<KeisatsuAI>();
						if(keisatsu) {
							keisatsu.State_FackYou();
						}
					}
				}
					break;
				case 1:
					this.anim.SetInteger("ActionNo",(int)PlayerModel.EAnimAisatsu.eStop);
					this.anim.SetTrigger("AisatsuTrigger");
					break;
				default:
					return false;
			}
		}
		else {//部長以外
			switch(no) {
				case 0:
				{
					var obj = this.playerTalk.GetTalkingObj();
					if(obj) {
						var leaderAI = obj.GetComponent<ClubLeaderAI>();
						if(leaderAI) {
							leaderAI.Start_Club();
						}
					}
				}
					break;
				case 1:
					this.anim.SetInteger("ActionNo",(int)PlayerModel.EAnimAisatsu.eStop);
					this.anim.SetTrigger("AisatsuTrigger");
					break;
				default:
					return false;
			}
		}
		if(this.talkui.IsActive()) {
			this.talkui.OffDispUI();
		}
		this.bTalkF = false;
		return true;
	}
	/// <summary>
	/// X works as a priority chain: talk answer, nothing while riding, photo in shooting mode,
	/// blocked during Dokidoki, face change while seated at the hair station, gift attack only
	/// toward a student, attack with any other item, then crouch on the ground or throw a grabbed
	/// object.
	/// </summary>
	public void OnCrouch_X() {
		if(this.bTalkF == true) {
			this.OnTalk(2);
			return;
		}
		if(IsCar()) {
			return;
		}
		if(this.bCameraFlag == true) {
			this.OnScreenShot();
			return;
		}
		if(this.DokidokiF == true) {
			return;
		}
		if(this.HairChangeF == true && this.anim.GetBool("bSit")) {
			this.ChangeFace();
			return;
		}
		if(this.WeponNo == (int)PlayerWeapon.EWeaponType.eGift) {
			if(this.playerTalk.IsStudent()) {
				this.anim.SetTrigger("SlashTrigger");
				this.anim.SetBool("bAttackFlag",true);
				this.StateWalk = 0;
			}
			return;
		}
		else if(this.WeponNo != 0) {
			this.anim.SetTrigger("SlashTrigger");
			this.anim.SetBool("bAttackFlag",true);
			this.StateWalk = 0;
			return;
		}
		if(this.bGround && (this.pickpont.IsPush() == false)) {
			this.anim.SetTrigger("CrouchTrigger");
			this.StateWalk = 0;
		}
		else if(this.pickpont.IsPush()) {
			this.StateWalk = 0;
			this.anim.SetTrigger("NageruTrigger");
		}
	}
	/// <summary>
	/// B works as a priority chain: talk answer, leave vehicle, leave shooting mode, hair colour
	/// while seated, ignored mid-pickup (StateWalk 2), drop the held item. Otherwise it grabs,
	/// starts an item pickup or releases the current grab.
	/// </summary>
	public void OnAttack_B() {
		if(this.bTalkF == true) {
			this.OnTalk(1);
			return;
		}
		if(IsCar() == true) {
			GetOffCar();
			return;
		}
		if(this.bCameraFlag == true) {
			this.OffShootingMode();
			return;
		}
		if(this.DokidokiF == true) {
			return;
		}
		if(this.HairChangeF == true && this.anim.GetBool("bSit")) {
			this.ChangeHairColor();
			return;
		}
		if(this.StateWalk == 2) {
			return;
		}
		this.anim.SetBool("bPickUp",false);
		if(this.WeponNo != 0) {
			var velocity = -this.transform.forward*0.5f;
			this.RelaseWepon(velocity);
			return;
		}
		if(this.pickpont.IsPush() == false) {
			if(OnPush() == true) {
				this.StateWalk = 0;
				GrabIKPosition();
				this.PickFlag = true;
				this.anim.SetBool("bPush",true);
			}
			else if(this.pickpont.IsItemHit()) {
				// A pickup starts only from crouch or idle. From crouch, the crouch trigger is
				// fired as well as bPickUp.
				if(this.animstate.IsName("Base Layer.crouch")) {
					this.anim.SetTrigger("CrouchTrigger");
				}
				if(this.animstate.IsName("Base Layer.crouch") ||
				   this.animstate.IsName("Base Layer.idle")) {
					this.anim.SetBool("bPickUp",true);
				}
				if(pickpont.IsPush()) {
					OnRelease();
					return;
				}
			}
		}
		else {
			OnRelease();
		}
	}
	/// <summary>
	/// Jump strength 0.2, doubled to 0.4 by super jump, hat value 9 or big mode. The listed
	/// conditions set bGround themselves, which allows jumping in mid-air, and those forced jumps
	/// play no sound. The jump animation triggers only with empty hands.
	/// </summary>
	public void OnJump_A() {
		var force_jump = false;
		if(this.bTalkF == true) {
			this.OnTalk(0);
			return;
		}
		if(IsCar() == true) {
			if(this.car) {
				this.car.OnJump();
				VariableMgr.soundMgr.jump(this.transform.position);
			}
			return;
		}
		// Female costume 13 while crouching gets a small 0.25 lift with no animation or sound.
		if(SaveData.GenderNo == 0 && SaveData.CostumeNo_Female == 13 &&
			this.animstate.IsName("Base Layer.crouch")) {
			this.m_gravity = 0;
			this.m_jump = 0.25f;
			return;
		}
		if(this.bInfiniteJump || 
			this.WeponNo == (int)PlayerWeapon.EWeaponType.eDrink ||
			this.GetAccNo_Body() == 22 || 
			this.GetAccNo_Body() == 23) {//ニンジャ,サンタ
			this.bGround = true;
			force_jump = true;
		}

		if(this.bGround == true) {
			this.StateWalk = 0;
			if(this.WeponNo == 0) {
				this.anim.SetTrigger("JumpTrigger");
			}
			this.m_gravity = 0;
			this.m_jump = 0.2f;
			if(this.bSuperJump || 
				this.GetAccNo_Hat() == 9 || 
				this.m_bBigMode) {//リバース
				this.m_jump *= 2;
			}
			if(force_jump == false) {
				VariableMgr.soundMgr.jump(this.transform.position);
			}
		}
	}
	/// <summary>
	/// Y works as a priority chain: board a nearby vehicle, talk answer, then vending machine (100
	/// per juice), cash register, hair change, start a talk (grounded only), incinerator, sit, bed,
	/// and the hat 16 mid-air ragdoll. An incinerator that does not fire lets the chain continue.
	/// </summary>
	public void OnAisatsu_Y() {//挨拶
		if(this.bVehicleF == true && this.VehicleObj) {
			var item = this.VehicleObj.GetComponent<ItemCar>();
			if(item) {
				item.OnCar();
				SwitchRender(true);
				return;
			}
		}
		if(this.bTalkF == true) {
			this.OnTalk(3);
			return;
		}
		if(this.DokidokiF == true) {
			return;
		}
		if(this.bPoolF == true) {
			return;
		}
		if(this.DressChangeF == true) {
			ChangeDress();
			return;
		}
		if(this.VendingMachineF == true && this.VendingMachineObj) {
			var vending = this.VendingMachineObj.transform.GetComponent<VendingMachine>();
			if(vending) {
				if(VariableMgr.gameMgr.AddMoney(-100)) {
					VariableMgr.effectMgr.OnTextEffect("-100 YEN", this.VendingMachineObj.transform.position, 1, 1,1);
					vending.AddJuice();
				}
				else {
					VariableMgr.effectMgr.OnTextEffect("NO MONEY", this.VendingMachineObj.transform.position, 0.8f, 0,0);
				}
				return;
			}
		}
		if(this.CashRegisterF == true && this.CashRegisterObj) {
			var register = this.CashRegisterObj.transform.GetComponent<CashRegister>();
			if(register) {
				register.AddMoney();
			}
			return;
		}
		if(this.HairChangeF == true && this.anim.GetBool("bSit")) {
			this.ChangeHair();
			return;
		}

		// The talk UI opens only if it is not already shown. Opening it cancels crouch and sitting
		// so the greeting animations can play.
		if(this.playerTalk.OnTalk() && this.bGround) {
			this.bTalkF = true;
			if(! this.talkui.IsActive()) {

				PlaySe(1);
				this.playerTalk.DeleteArrow();
				this.talkui.OnDispUI(this.playerTalk.GetUIIndex());
				if(this.animstate.IsName("Base Layer.crouch")) {
					this.anim.SetTrigger("CrouchTrigger");
				}
				if(this.anim.GetBool("bSit")) {
					this.StateWalk = 0;
					this.anim.SetBool("bSit",false);
				}
			}
			return;
		}
		else if(this.IncineratorF == true) {
			if(incinerator.Fire()) {
				return;
			}
		}
		if(this.bSitF == true) {
			if(this.WeponNo != 0) {
				var velocity = -this.transform.forward*0.5f;
				this.RelaseWepon(velocity);
			}
			if(pickpont.IsPush()) {
				OnRelease();
			}
			this.anim.SetBool("bSit",true);
			return;
		}
		if(this.bBedF == true) {
			if(this.WeponNo != 0) {
				var velocity = -this.transform.forward*0.5f;
				this.RelaseWepon(velocity);
			}
			if(pickpont.IsPush()) {
				OnRelease();
			}
			this.anim.SetBool("bBed",true);
			return;
		}

		if(this.GetAccNo_Hat() == 16 && this.bGround == false) {
			ragdoll ragdoll = GetComponentInChildren<ragdoll>();
			if(ragdoll) {
				ragdoll.GenerateRemake(ragdoll.transform,
					new Vector3(0,0,0),
					this.transform.localScale);
			}
			return;
		}
		this.StateWalk = 0;
	}

	/// <summary>
	/// These animation events forward the greeting just played to whichever AI components exist on
	/// the talking object. Types without a matching handler are skipped.
	/// </summary>
	public void AnimFollowMe() {
		VariableMgr.soundMgr.fllowMe(this.transform.position);
		GameObject obj = this.playerTalk.GetTalkingObj();
		if(obj) {
			var girlai = obj.GetComponent<GirlAI>();
			if(girlai) {
				girlai.State_FollowMe();
			}
			var catai = obj.GetComponent<CatAI>();
			if(catai) {
				catai.State_FollowMe();
			}
		}
	}
	public void AnimByeBye() {
		VariableMgr.soundMgr.bye(this.transform.position);
		GameObject obj = this.playerTalk.GetTalkingObj();
		if(obj) {
			var girlai = obj.GetComponent<GirlAI>();
			if(girlai) {
				girlai.State_ByeBye();
			}
			var senseiai = obj.GetComponent<SenseiAI>();
			if(senseiai) {
				senseiai.State_ByeBye();
			}
			var catai = obj.GetComponent<CatAI>();
			if(catai) {
				catai.State_ByeBye();
			}
			var leaderAI = obj.GetComponent<ClubLeaderAI>();
			if(leaderAI) {
				leaderAI.State_ByeBye();
			}
			var keisatsuAI = obj.GetComponent<KeisatsuAI>();
			if(keisatsuAI) {
				keisatsuAI.State_ByeBye();
			}
			var NPCAI = obj.GetComponent<NpcAI>();
			if(NPCAI) {
				NPCAI.State_ByeBye();
			}
		}
	}
	public void AnimOhayou() {
		VariableMgr.soundMgr.ohayou(this.transform.position);
		GameObject obj = this.playerTalk.GetTalkingObj();
		if(obj) {
			var girlai = obj.GetComponent<GirlAI>();
			if(girlai) {
				girlai.State_ToOhayou();
			}
			var senseiai = obj.GetComponent<SenseiAI>();
			if(senseiai) {
				senseiai.State_ToOhayou();
			}
			var catai = obj.GetComponent<CatAI>();
			if(catai) {
				catai.State_ToOhayou();
			}
			var npcAI = obj.GetComponent<NpcAI>();
			if(npcAI) {
				npcAI.State_ToOhayou();
			}
		}
	}
	public void AnimKiss(string str) {
		if(str == "start") {		
			var student = this.playerTalk.GetTalkingObj();
			if(student) {
				var girlai = student.GetComponent<GirlAI>();
				if(student && girlai) {
					girlai.State_ToKiss();
				}
			}
		}
	}
	public void AnimStop() {
		VariableMgr.soundMgr.stop(this.transform.position);
		GameObject obj = this.playerTalk.GetTalkingObj();
		if(obj) {
			var girlai = obj.GetComponent<GirlAI>();
			if(girlai) {
				girlai.State_Stop();
			}
			var catai = obj.GetComponent<CatAI>();
			if(catai) {
				catai.State_Stop();
			}
		}
	}
	public void AnimCall() {
	}
	public void AnimClub() {
	}
	/// <summary>
	/// Queued throw kind (1 volleyball, 2 basketball, 3 soccer ball). The next Update performs the
	/// throw and clears it.
	/// </summary>
	public void SetWeponThrow(int no) {
		this.WeponThrowNo = no;
	}

	private void VolleyBall() {
		VariableMgr.soundMgr.go(this.transform.position);
		var velocity = this.transform.forward*12;
		velocity += this.transform.up*1;
		this.RelaseWepon(velocity);
	}
	private void BasketBall() {
		VariableMgr.soundMgr.go(this.transform.position);
		var velocity = this.transform.forward*3;
		velocity += this.transform.up*7.5f;
		this.RelaseWepon(velocity);
	}
	private void SoccerBall() {
		VariableMgr.soundMgr.hit(this.transform.position);
		var velocity = this.transform.forward*16;
		velocity += this.transform.up*7;
		this.RelaseWepon(velocity);
	}
	/// <summary>
	/// Spawns DropWeponList[WeponNo] at the held model's pose with velocity velo and restores a
	/// drink or gift variant from the player's stored numbers. It then clears the hand through
	/// SetWepon(0) and zeroes all IK weights. If the model is already gone, only WeponNo is
	/// cleared.
	/// </summary>
	public void RelaseWepon(Vector3 velo) {
		if(this.WeponNo == (int)PlayerModel.EWepon.eNone) {
			return;
		}
		if(this.WeaponData.WeaponObj == null) {
			this.WeponNo = (int)PlayerModel.EWepon.eNone;
			return;
		}
		if(this.WeponNo == 
				(int)PlayerWeapon.EWeaponType.eBike) {//バイク
			SwitchFootStep(true);
		}
		// This must run before SetWepon(0), because IsGrabGun reads WeponNo.
		if(this.IsGrabGun()) {
			this.m_CameraMode.SetCameraMode((int)CamParam.EType.eCamNormal);
		}
		this.m_OrbitCom.FollowBehind = false;
		this.m_OrbitCom.FollowRotationOffset = 0;

		var pos = this.WeaponData.WeaponObj.transform.position;
		var rot = this.WeaponData.WeaponObj.transform.rotation;

		var obj = Instantiate(this.DropWeponList[WeponNo],pos,rot);
		var drink = obj.GetComponentInChildren<DrinkModel>();
		if(drink) {
			drink.Create(VariableMgr.PlayerScript.DrinkNo);
		}
		var gift = obj.GetComponentInChildren<GiftModel>();
		if(gift) {
			gift.Create(VariableMgr.PlayerScript.GiftNo);
		}
		this.WeaponData.Delete();			
		var rig = obj.GetComponent<Rigidbody>();
		rig.velocity = velo;
		this.anim.SetBool("bPickUp",false);
		SetWepon(0);

		//IK設定
		ik.solver.leftHandEffector.positionWeight = 0;
		ik.solver.rightHandEffector.positionWeight = 0;
		ik.solver.leftHandEffector.rotationWeight = 0;
		ik.solver.rightHandEffector.rotationWeight = 0;
		ik.solver.leftFootEffector.rotationWeight = 0;
		ik.solver.rightFootEffector.rotationWeight = 0;

		ik.solver.leftFootEffector.positionWeight = 0;
		ik.solver.rightFootEffector.positionWeight = 0;
	}
	private void OnBloodEffcet(Vector3 pos) {
		VariableMgr.effectMgr.OnBloodSlash(
				pos, 
				this.transform.rotation
		);
		VariableMgr.soundMgr.hit(pos);
		if(EditCanvas.Blood) {
			Instantiate(this.BloodCollision,
				pos,
				Quaternion.identity);
		}
	}

	private bool OnPush() {
		if(this.pickpont.OnPush()) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Does nothing while anim is null; RefreshComponent calls it before it fetches anim. Otherwise
	/// it ends any grab or push: clears flags and hand IK, lowers the push and pickup bools, and
	/// tells the pick point to release.
	/// </summary>
	private void OnRelease() {
		if(anim == null) {
			return;
		}
		this.PickFlag = false;
		this.StateWalk = 0;
		//IK設定

		ik.solver.leftHandEffector.positionWeight = 0;
		ik.solver.rightHandEffector.positionWeight = 0;
		ik.solver.leftHandEffector.rotationWeight = 0;
		ik.solver.rightHandEffector.rotationWeight = 0;
		this.anim.SetBool("bPush",false);
		this.anim.SetBool("bPickUp",false);
		this.pickpont.OnRelease();
	}
	public void OnVision() {
		vision.OnVision();
	}
	public void OffVision() {
		vision.OffVision();
	}
	/// <summary>
	/// Accessory lookups read the SaveData slot for the current gender.
	/// </summary>
	private int GetAccNo_Megane() {
		if(SaveData.GenderNo == 0) {
			return SaveData.MeganeNo_Female;
		}
		else {
			return SaveData.MeganeNo_Male;
		}
	}
	private int GetAccNo_Hat() {
		if(SaveData.GenderNo == 0) {
			return SaveData.HatNo_Female;
		}
		else {
			return SaveData.HatNo_Male;
		}
	}
	private int GetAccNo_Body() {
		if(SaveData.GenderNo == 0) {
			return SaveData.BodyNo_Female;
		}
		else {
			return SaveData.BodyNo_Male;
		}
	}
	/// <summary>
	/// Per frame: refresh references if the Animator is missing, mirror the Animator state, set
	/// animation speed (2 with accessory value 1), freeze input when dead, then run the grab
	/// timeout, queued throws, push-point placement and pad input polling.
	/// </summary>
	void Update () {
		if(this.anim == null) {
			this.RefreshComponent();
			return;
		}
		this.animstate = this.anim.GetCurrentAnimatorStateInfo(0);

		if(this.GetAccNo_Megane() == 1) {//ぐるぐる眼鏡
			if(anim.speed != 2) {
				anim.speed = 2;
			}
		}
		else {
			if(anim.speed != 1) {
				anim.speed = 1;
			}
		}
		if(this.IsDead()) {
			Pad.m_InputX = 0; 
			Pad.m_InputY = 0; 
			Pad.m_RotationX = 0;
			Pad.m_RotationY = 0; 
			return;
		}
		if(this.PickFlag) {
			if(! this.pickpont.IsPush()) {
				this.NoPickCount += Time.deltaTime;
				if(this.NoPickCount > 0.5f) {
					OnRelease();
				}
			}
		}
		else {
			this.NoPickCount = 0;
		}
		var obj = this.pickpont.GetPushObject();
		if(this.WeponThrowNo != 0) {
			switch(this.WeponThrowNo) {
				case 1:
					this.VolleyBall();
					break;
				case 2:
					this.BasketBall();
					break;
				case 3:
					this.SoccerBall();
					break;
			}
			this.WeponThrowNo = 0;
		}

		if(obj) {
			var doll = obj.transform.root.gameObject.GetComponent<DollObj>();
			if(doll) {
				doll.OnPick();
			}
		}

		// During a throw the push point follows the right hand; at other times it sits at the
		// local position saved in RefreshComponent.
		if(this.bNageruF) {
			this.WeaponData.PushPoint.transform.position = 
				this.WeaponData.RightHandObj.transform.position;
		}
		else {
			this.WeaponData.PushPoint.transform.localPosition = this.PushPointPos;
		}

		// bBuf holds whether last frame used the pad. A stick inside the 0.1 dead zone zeroes the
		// shared value only in that case, so touch joystick input is not overwritten when the pad
		// is idle.
		var bBuf = this.IsGamePad;
		this.IsGamePad = false;
		// Button and axis names are looked up with a per-platform prefix: android_, ios_ or win_
		// for everything else.
		string prefix = "win_";
		if(Application.platform == RuntimePlatform.Android) {
			prefix = "android_";
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer) {
			prefix = "ios_";
		}
		if(Input.GetButton(prefix+"X")) {
			Pad.bPressX = true;
		}
		if(Input.GetButtonUp(prefix+"X")) {
			Pad.bPressX = false;
		}
		if(Input.GetButton(prefix+"Y")) {
			Pad.bPressY = true;
		}
		if(Input.GetButtonUp(prefix+"Y")) {
			Pad.bPressY = false;
		}
		if(Input.GetButton(prefix+"A")) {
			Pad.bPressA = true;
		}
		if(Input.GetButtonUp(prefix+"A")) {
			Pad.bPressA = false;
		}


		if(Input.GetButtonDown(prefix+"A")) {
			this.OnJump_A();
			this.IsGamePad = true;
		}
		if(Input.GetButtonDown(prefix+"B")) {
			this.OnAttack_B();
			this.IsGamePad = true;
		}
		if(Input.GetButtonDown(prefix+"X")) {
			this.OnCrouch_X();
			this.IsGamePad = true;
		}
		if(Input.GetButtonDown(prefix+"Y")) {
			this.OnAisatsu_Y();
			this.IsGamePad = true;
		}
		if(Input.GetButtonDown(prefix+"R")) {
			this.OnVision();
			this.IsGamePad = true;
		}
		if(Input.GetButtonUp(prefix+"R")) {
			this.OffVision();
			this.IsGamePad = true;
		}
		if(Input.GetButton(prefix+"L")) {
			this.PressDash();
		}
		if(Input.GetButtonUp(prefix+"L")) {
			this.OffDash();
		}

		var x = Input.GetAxis(prefix+"LeftX");
		if(Mathf.Abs(x) > 0.1f) {
			Pad.m_InputX = x;
			this.IsGamePad = true;
		}
		else if(bBuf) {
			Pad.m_InputX = 0;
		}
		var y = Input.GetAxis(prefix+"LeftY");
		if(Mathf.Abs(y) > 0.1f) {
			Pad.m_InputY = y;
			this.IsGamePad = true;
		}
		else if(bBuf) {
			Pad.m_InputY = 0;
		}
		x = Input.GetAxis(prefix+"RightX");
		if(Mathf.Abs(x) > 0.1f) {
			Pad.m_RotationX = x;
			this.IsGamePad = true;
		}
		else if(bBuf) {
			Pad.m_RotationX = 0;
		}
		y = Input.GetAxis(prefix+"RightY");
		if(Mathf.Abs(y) > 0.1f) {
			// The right stick's vertical axis is inverted for camera pitch.
			Pad.m_RotationY = -y;
			this.IsGamePad = true;
		}
		else if(bBuf) {
			Pad.m_RotationY = 0;
		}

		float angle = 0;
		bool bLeft = false;
		bool bRight = false;
		bool bTop = false;
		bool bBottom = false;
		// D-pad directions are turned into a unit vector at a fixed angle, and CalDash halves it
		// unless dashing. Example for bLeft plus bBottom: angle 315 degrees gives InputX = cos =
		// 0.707 and InputY = -sin = 0.707, or 0.354 each when not dashing. bLeft alone uses 1
		// degree, which gives about (0.9998, -0.017).
		x = Input.GetAxis(prefix+"Horizontal");
		if(x > 0.1f) {
			bLeft = true;
			this.IsGamePad = true;
		}
		else if(x < -0.1f) {
			bRight = true;
			this.IsGamePad = true;
		}
		y = Input.GetAxis(prefix+"Vertical");
		if(y > 0.1f) {
			bBottom = true;
			this.IsGamePad = true;
		}
		else if(y < -0.1f) {
			bTop = true;
			this.IsGamePad = true;
		}

		if(bLeft && bBottom) {
			angle = (270+45)*Mathf.Deg2Rad;
			Pad.m_InputX = Mathf.Cos(angle);
			Pad.m_InputY = -Mathf.Sin(angle);
			CalDash();
		}
		else if(bRight && bBottom) {
			angle = (180+45)*Mathf.Deg2Rad;
			Pad.m_InputX = Mathf.Cos(angle);
			Pad.m_InputY = -Mathf.Sin(angle);
			CalDash();
		}
		else if(bRight && bTop) {
			angle = (135)*Mathf.Deg2Rad;
			Pad.m_InputX = Mathf.Cos(angle);
			Pad.m_InputY = -Mathf.Sin(angle);
			CalDash();
		}
		else if(bLeft && bTop) {
			angle = (45)*Mathf.Deg2Rad;
			Pad.m_InputX = Mathf.Cos(angle);
			Pad.m_InputY = -Mathf.Sin(angle);
			CalDash();
		}
		else if(bBottom) {
			angle = (270)*Mathf.Deg2Rad;
			Pad.m_InputX = Mathf.Cos(angle);
			Pad.m_InputY = -Mathf.Sin(angle);
			CalDash();
		}
		else if(bTop) {
			angle = (90)*Mathf.Deg2Rad;
			Pad.m_InputX = Mathf.Cos(angle);
			Pad.m_InputY = -Mathf.Sin(angle);
			CalDash();
		}
		else if(bRight) {
			angle = (180)*Mathf.Deg2Rad;
			Pad.m_InputX = Mathf.Cos(angle);
			Pad.m_InputY = -Mathf.Sin(angle);
			CalDash();
		}
		else if(bLeft) {
			angle = 1*Mathf.Deg2Rad;
			Pad.m_InputX = Mathf.Cos(angle);
			Pad.m_InputY = -Mathf.Sin(angle);
			CalDash();
		}
		// Counts frames in which any pad input was seen.
		this.IsGamePadBuf = this.IsGamePad;
		if(this.IsGamePad) {
			EditCanvas.GamePadInputCount++;
		}
	}
	public void PressDash() {
		this.m_bDash = true;
	}
	public void OffDash() {
		this.m_bDash = false;
	}
	/// <summary>
	/// Halves the current stick values unless the dash button is held.
	/// </summary>
	private void CalDash() {
		if(this.m_bDash) {
			return;
		}
		Pad.m_InputX *= 0.5f;
		Pad.m_InputY *= 0.5f;
	}

	public bool IsGrabHuman() {
		if(this.pickpont.IsPush()) {
			return true;
		}
		return false;
	}

	public bool IsGrabWepon() {
		return this.bGrabWeaponFlag;
	}
	public bool IsGrabGun() {
		if(this.WeponNo == 
			(int)PlayerWeapon.EWeaponType.eGun) {//アサルトライフル
			return true;
		}
		return false;
	}
	public bool IsTalk() {
		return bTalkF;
	}

	/// <summary>
	/// Collisionのチェンジ
	/// </summary>
	/// <param name="no">No.</param>
	private void CollisionChange(int no) {
		if(this.CollisionNo == no) {
			return;
		}
		switch(no) {
			case 0://通常
				this.m_col.center = new Vector3(0,1,0);
				this.m_col.height = 1.4f;
				break;
			case 1://しゃがみ
				this.m_col.center = new Vector3(0,0.7f,0);
				this.m_col.height = 0.5f;
				break;
			case 2://大人
				this.m_col.center = new Vector3(0,1.2f,0);
				this.m_col.height = 0.8f;
				break;
		}
		this.LookCollider.center = this.m_col.center;
		this.LookCollider.height = this.m_col.height;
		this.LookCollider.radius = this.m_col.radius;
		this.CollisionNo = no;
	}

	/// <summary>
	/// Per physics step: while riding, only the animation speed and camera auto-follow are handled.
	/// Otherwise the step counts down invulnerability, applies custom jump and gravity, snaps to
	/// ground, moves relative to the camera yaw, turns toward the motion or the talking object, and
	/// resets the player after falling below -150.
	/// </summary>
	void	FixedUpdate ()
	{
		if(this.anim == null) {
			this.RefreshComponent();
			return;
		}
		if(transform.parent) {
			anim.SetFloat("speed", 0);
			if(Pad.bPressY) {
				this.m_OrbitCom.bAutoFollow = true;
			}
			else {
				this.m_OrbitCom.bAutoFollow = false;
			}
			return;
		}
		if(m_MutekiCount > 0) {
			m_MutekiCount -= Time.deltaTime;
		}
		if(bCameraFlag) {
			StudentLook();
		}
		if(IsDead()) {
			Pad.m_InputX = 0; 
			Pad.m_InputY = 0; 
			Pad.m_RotationX = 0;
			Pad.m_RotationY = 0; 
			if(talkui.IsActive()) {
				talkui.OffDispUI();
			}
			return;
		}

		// Rigidbody velocity is cleared every step because all motion here is done by writing
		// transform.position directly.
		this.m_rigidbody.velocity = Vector3.zero;

		if(m_jump > 0) {
			this.m_jump -= Time.deltaTime*0.3f;
		}
		else {
			this.m_jump = 0;
		}
		if(! bPoolF) {
			this.m_gravity += Time.deltaTime*0.15f;
		}

		float x = Pad.m_InputX;
		float y = Pad.m_InputY;

		// Vertical offset per step, not per second. At a 0.02 s step a fresh 0.2 jump loses 0.006
		// per step while gravity gains 0.003 per step.
		Vector3 jump = new Vector3(0,-m_gravity+m_jump,0);

		RaycastHit hit;
		var pos = this.transform.position;
		// The ray starts 1.1 above the feet and is 1.2 long, so ground up to 0.1 below the feet
		// counts as standing. A hit snaps y to it and resets gravity.
		pos.y += 1.1f;

		if(Physics.Raycast(pos, Vector3.down, out hit, 1.2f, this.CollisionLayerMask))
		{
			var pos2 = this.transform.position;
			pos2.y = hit.point.y;
			this.transform.position = pos2;
			this.m_gravity = 0;
			this.bGround = true;
			
		}
		else {
			this.bGround = false;
		}

		this.transform.position += jump;


		m_velocity = new Vector3(x, 0, y);

		// Local g_speed is the stick magnitude. The Animator receives it before the crouch scaling
		// below is applied.
		float g_speed = Vector3.Magnitude(m_velocity);
		if(this.WeponNo == (int)PlayerModel.EWepon.eShovel) {//シャベル
			g_speed *= 0.4f;
		}
		anim.SetFloat("speed",g_speed);
		if(this.animstate.IsName("Base Layer.crouch")) {
			if(SaveData.GenderNo == 0 && SaveData.CostumeNo_Female == 13) {//戦隊
				g_speed *= 1.5f;
				this.CollisionChange(2);
			}
			else {
				this.CollisionChange(1);
				g_speed *= 0.4f;//しゃがみ速度
			}
		}
		else {
			this.CollisionChange(0);
		}
		anim.SetBool("ground",bGround);
		if(anim.GetBool("bSit") && g_speed > 0.1f) {
			this.StateWalk = 0;
			anim.SetBool("bSit",false);
		}
		if(anim.GetBool("bBed") && g_speed > 0.1f) {
			this.StateWalk = 0;
			anim.SetBool("bBed",false);
		}
		// Move the character relative to the camera rotation

		camground = cameraObject;

		// Only the camera's yaw and roll are kept, so the movement axes stay horizontal when the
		// camera pitches.
		Quaternion qt = Quaternion.Euler(0,
			cameraObject.transform.eulerAngles.y,
			cameraObject.transform.eulerAngles.z);

		camground.transform.rotation = qt;

		Vector3 axis_z = camground.transform.TransformDirection(Vector3.forward);
		Vector3 axis_x = camground.transform.TransformDirection(Vector3.right);

		Vector3 c_velocity = x * axis_x + y * axis_z;

		// Units per second per unit of g_speed. Example: a half-tilted stick gives g_speed 0.5*6 =
		// 3, and c_velocity of length 0.5 scaled by 3 moves 1.5 units/s, because the stick
		// magnitude counts twice.
		var speed_num = 6;
		if(pickpont.IsPush()) {
			speed_num = 5;
			CollisionChange(2);
		}
		if(WeponNo == (int)PlayerModel.EWepon.eBike ||
			this.GetAccNo_Megane() == 1 ||
			this.m_bBigMode) {//バイク
			speed_num = 10;
			if(this.bDashF) {
				speed_num = 16;
			}
		}
		if(this.StateWalk == 2) {
			speed_num = 0;
		}

		this.g_speed = g_speed * speed_num;
		if (c_velocity.magnitude > 0.1) {
			c_velocity *= this.g_speed;
			c_velocity.y = 0;
			transform.position += c_velocity * Time.fixedDeltaTime;
		}

		// While talking or giving a gift, the direction is replaced by the vector to the talking
		// object so the rotation below turns the player to face it. The talk ends if that object
		// no longer exists.
		if(this.bTalkF || this.animstate.IsName("Base Layer.GiftMain")) {
			GameObject obj = this.playerTalk.GetTalkingObj();
			if(obj) {
				c_velocity = obj.transform.position - this.transform.position;
				c_velocity.y = 0;
				c_velocity.Normalize();
				anim.SetFloat("speed",0);
			}
			else {
				if(this.talkui.IsActive()) {
					this.talkui.OffDispUI();
				}
				this.bTalkF = false;
			}
		}
		if(VariableMgr.PlayerScript.IsGrabGun() == false) {
			if (c_velocity.magnitude > 0.1) {
				// Lerp fraction rotateSpeed*deltaTime, for example 24*0.02 = 0.48 of the remaining
				// turn per step.
				Quaternion newRot =Quaternion.LookRotation(c_velocity,Vector3.up);
				Quaternion newRot2 = Quaternion.Lerp(this.transform.rotation, 
					newRot, rotateSpeed * Time.deltaTime);
				this.transform.rotation = newRot2;
			}
		}
		else {//銃の向き
			// With the gun the body does not turn; the aim angle is sent to the Animator. Example:
			// pushing forward with camera yaw 0 gives atan2(1,0) = 90, and 90 + 0 - 90 = 0.
			float angleGun = Mathf.Atan2(c_velocity.z, c_velocity.x)*Mathf.Rad2Deg;
			angleGun += Camera.main.transform.localEulerAngles.y-90; 
			angleGun = Global.WrapAngle(angleGun);
			anim.SetFloat("angle",angleGun);
		}
		// Once grounded and no longer rising, a ray from 1 unit up with length 1.4 keeps the
		// player on ground up to 0.4 below the feet, for example when walking down steps.
		if(bGround && m_jump <= 0.0f) {
			var pos2 = this.transform.position;
			pos2.y += 1;
			if(Physics.Raycast(pos2, Vector3.down, out hit, 1.4f, this.CollisionLayerMask))
			{
				var pos3 = this.transform.position;
				pos3.y = hit.point.y;
				this.transform.position = pos3;
			}
		}
		if( this.transform.position.y <-150) {
			this.m_gravity = 0;
		this.transform.position = new Vector3(-52.15f, 0.68f, 8.28f);
		}
	}

	public Transform GetHeadTransform() {
		return this.PositionHead;
	}
	/// <summary>
	/// In shooting mode a 5-unit ray from the head along the camera's forward makes a hit GirlAI
	/// tagged Enemy pose for the camera.
	/// </summary>
	private void StudentLook() {
		LayerMask mask = VariableMgr.LayerMaskEnemy;

		RaycastHit hit;
		var pos    = GetHeadPosition();
		if(Physics.Raycast(pos,
			Camera.main.transform.forward, out hit, 5.0f, mask)) {

				if(hit.collider.gameObject.CompareTag( "Enemy" )) {
					var girl = hit.collider.gameObject.GetComponent<GirlAI>();
						if(girl) {
							girl.State_CameraPose();
			}
		}
	}

	}

	/// <summary>
	/// Shows or hides both foot trigger objects, skipping any that were not found, and always
	/// returns true.
	/// </summary>
	public bool SwitchFootStep(bool flag) {
		if(this.rightFootObj) {
			this.rightFootObj.SetActive(flag);
		}
		if(this.leftFootObj) {
			this.leftFootObj.SetActive(flag);
		}
		return true;
	}
	public PlayerModel GetPlayerModel() {
		return this.m_PlayerModel;
	}
	private void PlaySe(int no) {
		if(VariableMgr.bgmMgr) {
			VariableMgr.bgmMgr.Se(no);
		}
	}
	public AnimatorStateInfo GetAnimState() {
		return this.animstate;
	}
	public bool IsBlood() {
		return this.bBloodF;
	}
	public Vector3 GetHeadPosition() {
		return this.PositionHead.position;
	}
	/// <summary>
	/// Passes the outline setting to the face texture changer when one exists under the player.
	/// </summary>
	public void SetOutLine(bool bline) {
		var change = GetComponentInChildren<FaceTextureChange>();
		if(change != null) {
			change.SetOutLine(bline);
		}
	}

	public void SetInfiniteJump(bool flag) {
		this.bInfiniteJump = flag;
	}
	public void SetSuperJump(bool flag) {
		this.bSuperJump = flag;
	}
}
