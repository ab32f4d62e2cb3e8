/*
 * Handles a vehicle the player can enter and leave. Start registers this object with the player,
 * and a collision above a speed threshold sends a launch vector to any character AI it hits. Once
 * the player has been in the car and then leaves, Update replaces this object with a CarObj
 * instance moving at the same velocity.
 */
using UnityEngine;

public class PoliceCar : MonoBehaviour {
	public GameObject CarObj;

	//ペダルとかハンドル
	public Transform PedalL;
	public Transform PedalR;
	public Transform HandleL;
	public Transform HandleR;

	//プレイヤーの位置
	public Transform Pos;
	public int No=0;

	bool flag = false; //一度プレイヤーフラグOnにした時を区別
	Rigidbody m_rid;

	public int GetNo()
	{
		return No;
	}

	void Start () {
		flag = false;
		VariableMgr.PlayerScript.SetCar(gameObject);
		m_rid = GetComponent<Rigidbody> ();
	}
	public void OnJump()
	{
		SCC_Inputs scc = GetComponent<SCC_Inputs> ();
		if (scc)
			scc.OnJump ();
		RMCRealisticMotorcycleController rmc = GetComponent<RMCRealisticMotorcycleController> ();
		if (rmc)
			rmc.OnJump ();
	}
	void OnTriggerEnter( Collider other ){
		float currentSpeed = m_rid.velocity.magnitude;
		if( currentSpeed > 8.0f ) {
			Debug.Log ("speed" + currentSpeed);
			// The launch vector is the car's velocity raised by one unit and scaled by 1.2, so
			// (10, 0, 0) becomes (12, 1.2, 0).
			Vector3 tobi = m_rid.velocity;
			tobi.y += 1.0f;
			tobi *= 1.2f;
			if (other.gameObject.CompareTag ("Enemy") || other.gameObject.CompareTag("Sensei") ) {
				GirlAI ai = other.gameObject.GetComponent<GirlAI> ();
				if (ai)
					ai.OnDead (tobi);

				SenseiAI sensei = other.gameObject.transform.GetComponent<SenseiAI> ();
				if (sensei)
					sensei.OnDead (tobi);
				
				KeisatsuAI kei = other.gameObject.transform.GetComponent<KeisatsuAI> ();
				if (kei)
					kei.OnDead (tobi);
				
				ClubLeaderAI club = other.gameObject.transform.GetComponent<ClubLeaderAI> ();
				if (club)
					club.OnDead (tobi);
				
				NpcAI normal = other.gameObject.transform.GetComponent<NpcAI> ();
				if (normal)
					normal.OnDead (tobi);
			}
		}
	}
	void Update () {
		//解除したら元の車に戻す
		if (flag==true && VariableMgr.PlayerScript.IsCar () == false) {
			Vector3 speed = m_rid.velocity;
			// Destroy takes effect at the end of the frame, so the transform is still readable for
			// Instantiate; the velocity is read before any of this.
			Destroy (this.gameObject);
			Destroy (this);
			GameObject obj = Instantiate (CarObj, this.transform.position, this.transform.rotation);

			Rigidbody kosinogi_rid = obj.GetComponent<Rigidbody> ();
			if (kosinogi_rid)
				kosinogi_rid.velocity = speed;
		}

		if (VariableMgr.PlayerScript.IsCar () == true) {
			flag = true;
		}
	}





}
