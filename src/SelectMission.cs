/*
 * Shows the text of the chosen entry of textList in textdata, plays a sound through a scene object
 * named BgmManager when one exists, and returns to the title scene.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SelectMission : MonoBehaviour
{
	public Text textdata;
	public Text text_Savedata;
	public Text[] textList;

	/// <summary>
	/// Static, so the last choice survives reloading this scene and Start shows it again; it starts
	/// at 1, so textList needs at least two entries.
	/// </summary>
	static int Index = 1;

	// Use this for initialization
	void Start ()
	{
		textdata.text = textList[Index].text;
	}

	void Se1(int no) {
		GameObject obj = GameObject.Find("BgmManager");
		if(obj) {
			BgmManager bgm = obj.GetComponent<BgmManager>();
			bgm.Se(no);
		}
	}

	public void OnSelect(int no) {
		Se1(0);
		Index = no;
		textdata.text = textList[Index].text;
	}

	public void MissionStart() {
		Se1(1);
	}

	public void GotoBack()
	{
		Se1(1);
		UnityEngine.SceneManagement.SceneManager.LoadScene("title");
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
