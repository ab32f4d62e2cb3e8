using UnityEngine;

/// <summary>
/// 消えないオブジェクト
/// </summary>
public class DontDestory : MonoBehaviour 
{
	void Start () 
	{
		// Only this component is passed, which keeps its whole GameObject across scene loads.
		DontDestroyOnLoad(this);
	}
}
