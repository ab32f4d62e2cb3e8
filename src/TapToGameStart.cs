/*
 * A tap stores this object's gender number and starts loading the "load" scene.
 */
using UnityEngine;

public class TapToGameStart : MonoBehaviour
{
	public LoadSceneButton loadscene;

	public int GenderNo;

	private void OnMouseDown()
	{
		SaveData.GenderNo = GenderNo;
		loadscene.SetLoadingScene("load");
	}
}
