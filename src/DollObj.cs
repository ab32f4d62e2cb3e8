/*
 * Doll that adds itself to the HumanAI count on Start and removes itself in KillObj. KillObj also
 * marks the doll's number as erased in the save data before destroying the object. SetDollNo must
 * run first so that No, the erasure index, is set. Pick timing, push forces and physics on or off
 * all act on every rigidbody under the doll.
 */
using UnityEngine;

/// <summary>
/// 人形処理
/// </summary>
public class DollObj : MonoBehaviour 
{
	private int No;					//人形番号
	public int GenderNo;	//カリカチュア番号
	private float count = 0.0f;		//距離確認用
	private bool flag = false;		//摘みフラグ
	private float DragCount = 0;	//ドラッグのタイム測定

	/// <summary>
	/// No取得
	/// </summary>
	public int GetNo()
	{
		return No;
	}

	void Start () 
	{
		HumanAI.AddDeadCount();
	}

	/// <summary>
	/// オブジェクトをけし、ゲームオーバーチェックをする
	/// </summary>
	public void KillObj()
	{
		//人形を表示しないフラグを立てる
		SaveManager.m_data.bErasure[No] = true;
		Debug.Log("Erasure="+No);

		HumanAI.SubDeadCount();
		Destroy(gameObject);
		Destroy(this);
	}
	
	/// <summary>
	/// 押してみる
	/// </summary>
	/// <param name="velocity">Velocity.</param>
	public void Blowoff(Vector3 velocity)
	{
		Transform[] trans = gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform t in trans)
		{
			Rigidbody rig = t.GetComponent<Rigidbody>();
			if(rig)
			{
				// VelocityChange adds the velocity directly to each body, ignoring its mass.
				rig.AddForce(velocity,ForceMode.VelocityChange);
			}
		}
	}

	/// <summary>
	/// NPCNoを登録する
	/// </summary>
	public void SetDollNo(int n,int meganeno,int hatno,int bodyno,int hairno,int haircolor,int faceno)
	{
		No = n;
		// Numbers above 127 fall back to 0, so 130 becomes doll 0, which keeps the erasure index
		// at 127 or below.
		if(No > 127)No = 0;

		//パーツ作る
		NpcPartsScript np = GetComponentInChildren<NpcPartsScript>();
		if(np)
		{
			np.SetStyle(meganeno,hatno,bodyno,hairno,haircolor);	//メガネ、帽子、男女身長、髪、カラー
			np.Create(No,GenderNo);		//No,GenderNoのため打ち回数のNoではない
		}
		NpcFaceTexChange fc = GetComponentInChildren<NpcFaceTexChange>();
		if(fc)
		{
			fc.SetFace(faceno);
		}
	}
	
	/// <summary>
	/// 人形のボディのコリジョン無効
	/// </summary>
	public bool OffCollision()
	{
		Rigidbody[] body = transform.GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody b in body)
		{
			b.isKinematic = true;
		}
		return true;
	}

	/// <summary>
	/// 人形のボディのコリジョン有効
	/// </summary>
	public bool OnCollision()
	{
		Rigidbody[] body = transform.GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody b in body)
		{
			b.isKinematic = false;
		}
		return true;
	}
	/// <summary>
	/// 掴んだ時の処理
	/// </summary>
	public void OnPick()
	{
		count = 0.0f;
		DragCount = 0.0f;
	}

	/// <summary>
	/// ドラッグ中
	/// </summary>
	public bool IsDrag()
	{
		//0.1秒より小さい、連続ドラッグならドラッグ中
		if(DragCount < 0.1f)
		{
			// DragCount is zeroed by OnPick and grows in Update, so this stays true for 0.1 s
			// after a pick.
			return(true);//ドラッグ中
		}
		return(false);//ドラッグじゃないよ

	}

	void Update()
	{
		DragCount += Time.deltaTime;
	}
}
