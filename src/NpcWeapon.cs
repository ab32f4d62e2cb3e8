/*
 * Holds an NPC's weapon model in the right hand and relays animation events to its owning NpcAI.
 * Create records the owner and then either clears the weapon for number 0 or replaces it with
 * WeponList[WeaponNo]. The event methods do nothing until an owner is set.
 */
using UnityEngine;

/// <summary>装備武器
/// Npcウェポン
/// </summary>
public class NPCWeapon : MonoBehaviour {
	public	Animator	anim;							//アニメター
	public	GameObject[]	WeponList;		//武器の配列
	public	GameObject		WeaponObj;		//生成武器
	public	Transform		EyeTrans;	//目座標
	public Transform RightHandTrans;			//右手座標
	NpcAI	ai;

	public void Delete()
	{
		if ( WeaponObj )
		{
			GameObject.Destroy(WeaponObj);
		}
	}

	/// <summary>
	/// 生成
	/// </summary>
	/// <param name="test"></param>
	/// <param name="WeaponNo"></param>
	public void Create(NpcAI test,int WeaponNo)
	{
		// The owner is stored before the number check, so event forwarding works even with weapon
		// 0.
		ai = test;

		//番号
		if ( WeaponNo == 0 )
		{
			//なし
			if ( WeaponObj )
			{
				GameObject.Destroy(WeaponObj);
			}
			return;
		}

		//右手に持たせる
		Transform	trans = RightHandTrans;

		//武器の生成
		if ( WeaponObj )
		{
			GameObject.Destroy(WeaponObj);
		}

		WeaponObj = GameObject.Instantiate(WeponList[WeaponNo], trans.position, trans.rotation);
		WeaponObj.transform.parent = trans;
		// After the weapon is parented to the hand, its local position, rotation and scale are
		// taken from the prefab.
		WeaponObj.transform.localPosition = WeponList[WeaponNo].transform.localPosition;
		WeaponObj.transform.localRotation = WeponList[WeaponNo].transform.localRotation;
		WeaponObj.transform.localScale = WeponList[WeaponNo].transform.localScale;
	}

	/// <summary>
	/// アニメーションイベント
	/// </summary>
	public void AttackAnimation(string str)
	{
		//ウェポン
		if ( ai )
		{
			ai.AttackAnimation(str);
		}
	}
	public void ByeByeAnimation()
	{
		//ウェポン
		if ( ai )
		{
			ai.ByeByeAnimation();
		}
	}
	public void OhayouAnimation()
	{
		//ウェポン
		if ( ai )
		{
			ai.OhayouAnimation();
		}
	}
	public void AnimAttackStart()
	{
		//ウェポン
		if ( ai )
		{
			ai.AnimAttackStart();
		}
	}
}
