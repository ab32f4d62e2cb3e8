/*
 * Hinged door that slerps from its start rotation toward EndRotObj in modes 1 and 2, or toward
 * EndRotReverseObj in modes 3 and 4. Opening restarts count from 0, and closing runs it back from
 * wherever it is. The steps run in OnWillRenderObject, so they advance only while the door is
 * rendered.
 */
using UnityEngine;

/// <summary>
/// 扉の開けしめ回転式
/// </summary>
public class DoorRot : MonoBehaviour 
{
	public GameObject EndRotObj;		//終了地点
	public GameObject EndRotReverseObj;		//終了地点
	private Quaternion StrRot;
	private float count = 0.0f;
	bool EndFlag = false;
	private int MoveMode = 0;

	public bool IsOpen()
	{
		// Counts as open while opening, when stopped fully open, or when the rotation's y
		// component equals that of either end target.
		if(MoveMode == 1 || MoveMode == 3)
		{
			return(true);
		}
		if(count == 1.0f)
		{
			return(true);
		}
		if(transform.rotation.y == EndRotObj.transform.rotation.y)
		{
			return(true);
		}
		if(transform.rotation.y == EndRotReverseObj.transform.rotation.y)
		{
			return(true);
		}
		return(false);
	}

	void Start () 
	{
		StrRot = transform.rotation;
	}
	
	/// <summary>
	/// 扉を開く
	/// </summary>
	public void OpenDoor()
	{
		count = 0.0f;
		MoveMode = 1;
	}

	public void CloseDoor()
	{
		// Closing does not check the mode, so it turns back an opening in progress from the
		// current count.
		MoveMode = 2;
	}

	/// <summary>
	/// 扉を開く
	/// </summary>
	public void OpenDoorReverse()
	{
		count = 0.0f;
		MoveMode = 3;
	}
	
	public void CloseDoorReverse()
	{
		MoveMode = 4;
	}

	void OnWillRenderObject()
	{
		if(MoveMode == 0)return;
		switch(MoveMode)
		{
			case 1:
				// At speed 4 a full open takes 0.25 s, and a close at speed 2 takes 0.5 s from
				// fully open.
				count+= Time.deltaTime*4;
				if(count > 1.0f)
				{
					count = 1.0f;
					MoveMode = 0;
				}
				transform.rotation = Quaternion.Slerp(StrRot,EndRotObj.transform.rotation,count);
			break;
			
			case 2:
				count-= Time.deltaTime*2.0f;
				if(count < 0.0f)
				{
					count = 0.0f;
					MoveMode = 0;
				}
				transform.rotation = Quaternion.Slerp(StrRot,EndRotObj.transform.rotation,count);
			break;

			case 3:
				count+= Time.deltaTime*4;
				if(count > 1.0f)
				{
					count = 1.0f;
					MoveMode = 0;
				}
				transform.rotation = Quaternion.Slerp(StrRot,EndRotReverseObj.transform.rotation,count);
			break;
			
			case 4:
				count-= Time.deltaTime*2.0f;
				if(count < 0.0f)
				{
					count = 0.0f;
					MoveMode = 0;
				}
				transform.rotation = Quaternion.Slerp(StrRot,EndRotReverseObj.transform.rotation,count);
			break;
		}
	}

}
