/*
 * Sliding door that moves between its start position and EndPosObj. OpenDoor and CloseDoor only
 * set a mode. The movement itself runs in OnWillRenderObject, so it advances only while a camera
 * renders the door.
 */
using UnityEngine;

/// <summary>
/// 扉の開けしめ
/// </summary>
public class DoorMove : MonoBehaviour 
{
	public GameObject EndPosObj;		//終了地点
	private Vector3 StrPos;
	private float count = 0.0f;
	bool EndFlag = false;
	private int MoveMode = 0;

	void Start () 
	{
		StrPos = transform.position;
	}

	/// <summary>
	/// 扉を開く
	/// </summary>
	public bool OpenDoor()
	{
		// Opening may interrupt a close and resumes from the current count, but CloseDoor is
		// refused while the door is opening. A full open takes about 1/3 s and a full close takes
		// 1 s.
		if(MoveMode == 0 || MoveMode == 2)
		{
			MoveMode = 1;
			return true;
		}
		return false;
	}

	/// <summary>
	/// 扉を閉じる
	/// </summary>
	public bool CloseDoor()
	{
		if(MoveMode == 0)
		{
			MoveMode = 2;		
			return true;
		}
		return false;
	}

	void OnWillRenderObject()
	{
		if(MoveMode == 0)return;
		switch(MoveMode)
		{
			case 1:
				count+= Time.deltaTime*3;
				if(count > 1.0f)
				{
					count = 1.0f;
					MoveMode = 0;
				}
				transform.position = Vector3.Lerp(StrPos,EndPosObj.transform.position,count);
			break;
			
			case 2:
				count-= Time.deltaTime*1.0f;
				if(count < 0.0f)
				{
					count = 0.0f;
					MoveMode = 0;
				}
				transform.position = Vector3.Lerp(StrPos,EndPosObj.transform.position,count);
			break;
		}
	}

}
