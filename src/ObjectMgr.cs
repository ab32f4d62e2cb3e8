/*
 * Spawns prefabs from ObjectList by index at a given position and rotation. GetNum returns the
 * list length, so valid indices run from 0 to GetNum() minus 1.
 */
using UnityEngine;

/// <summary>
/// オブジェクトマネージャ
/// </summary>
public class ObjectMgr : MonoBehaviour {
	public	GameObject[]	ObjectList;

	public GameObject Add(int no,Vector3 pos,Quaternion rot)
	{
		GameObject	obj = GameObject.Instantiate(ObjectList[no],pos ,rot );
		return obj;
	}

	/// <summary>
	/// 総オブジェクト数
	/// </summary>
	/// <returns></returns>
	public int GetNum()
	{
		return ObjectList.Length;
	}

}
