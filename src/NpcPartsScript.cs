/*
 * Holds an NPC's style numbers and builds its hair and clothing. SetStyle stores the numbers, then
 * Create instantiates the ScriptObj prefab under this object and passes them with the head, body
 * and hip bones to PlayerBoneHead.CreateHair.
 */
using UnityEngine;

public class NpcPartsScript : MonoBehaviour {
	public GameObject ScriptObj;
	public Transform TransHead;
	public Transform TransBody;
	public Transform TransHip;

	public int hairno;
	public int colorno;

	public int meganeno;
	public int hatno = 8;
	public int bodyno = 21;

	public void SetStyle(int MeganeNo, int HatNo, int BodyNo, int HairNo, int ColorNo)
	{
		meganeno = MeganeNo;
		hatno = HatNo;
		bodyno = BodyNo;
		hairno = HairNo;
		colorno = ColorNo;
	}

	public void Create(int GirlNo,int GenderNo)
	{
		//服を作る
		GameObject obj = Instantiate(ScriptObj, this.transform.position, Quaternion.identity);
		obj.transform.parent = this.transform;
		// The prefab's local position, rotation and scale are copied after parenting so the clone
		// sits relative to this object as the prefab does.
		obj.transform.localPosition = ScriptObj.transform.localPosition;
		obj.transform.localRotation = ScriptObj.transform.localRotation;
		obj.transform.localScale = ScriptObj.transform.localScale;

		PlayerBoneHead	head = obj.GetComponent<PlayerBoneHead>();
		bool	bOutput = false;
		// bOutput is true only at graphics level 2, which the options screen shows as High.
		if ( SaveData.GraphicsNo == 2 )
		{
			bOutput = true;
		}
		head.CreateHair(TransHead, TransBody, TransHip, hairno, colorno, meganeno, hatno, bodyno, bOutput);
	}
}
