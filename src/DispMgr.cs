/*
 * Each frame, shows the listed objects within Distance of the player and hides the rest. Hidden
 * objects stay in the list, so they come back when the player gets near again.
 */
using UnityEngine;

/// <summary>
/// 表示の管理
/// </summary>
public class DispMgr : MonoBehaviour 
{
	public GameObject[] ObjectList;
	public GameObject PlayerObj;
	public float Distance = 100.0f;

	// Use this for initialization
	void Start()
	 {
	
	}
	
	/// <summary>
	/// 距離に応じて描画判定する
	/// </summary>
	void Update() 
	{
		for(int i=0;i<ObjectList.Length;i++)
		{
			Vector3 v3 = ObjectList[i].transform.position;
			if(Vector3.Distance(v3,PlayerObj.transform.position) > Distance)
			{
				ObjectList[i].SetActive(false);
			}
			else
			{
				ObjectList[i].SetActive(true);
			}
		}
	}
}
