using UnityEngine;

/// <summary>
/// On each seat marker. The school bag on the chair shows while its student is seated for class.
/// </summary>
public class StudentChair : MonoBehaviour
{
	public GameObject BagObj;

	public bool IsBagDisp()
	{
		return BagObj.activeSelf;
	}

	public void OnBagDisp()
	{
		BagObj.SetActive( true );
	}

	public void OffBagDisp()
	{
		BagObj.SetActive( false );
	}
}
