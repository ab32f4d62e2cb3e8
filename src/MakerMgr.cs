/*
 * Spawns the prefab at index no of MakerList above a transform and parents it to that transform.
 */
using UnityEngine;

public class MakerMgr : MonoBehaviour 
{
	public GameObject[] MakerList;

	public GameObject Add( int no, Transform trans, float y )
	{
		Vector3 pos = trans.position;
		pos.y += y;

		GameObject obj = Instantiate( MakerList[ no ], pos, trans.rotation );
		obj.transform.parent = trans;
		return obj;
	}
}
