/*
 * Saves on entering the clear screen. Each frame it then maps platform-specific A and B buttons to
 * continue (the main scene) or title, and OnClickApp opens one of two external pages depending on
 * whether the OS string contains Android.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameClear : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SaveData.OnSave ();
	}
	
	// Update is called once per frame
	void Update () {

		if (Application.platform == RuntimePlatform.Android) {
			// On Android the back key quits at once, and button handling is skipped for that
			// frame.
			if( Input.GetKey(KeyCode.Escape) ){
				Application.Quit();
				return;
			}
		}

		// Button names combine a platform prefix with A or B: for example "android_A" on Android,
		// "ios_B" on iOS, and "win_A" on any other platform.
		string part_button = "win_";
		if (Application.platform == RuntimePlatform.Android) {
			part_button = "android_";
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			part_button = "ios_";
		}

		if (Input.GetButtonDown (part_button + "A")) {
			OnClickContinue ();
		}
		if (Input.GetButtonDown (part_button + "B")) {		//"タイトル";
			OnClickTitle ();
		}
	}

	public void OnClickApp()
	{
		if( SystemInfo.operatingSystem.Contains("Android") ){
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		}else{
			Application.OpenURL("https://itunes.apple.com/jp/artist/example-studio/id000000000");	
		}
	}

	public void OnClickContinue()
	{
		SceneManager.LoadScene ("main");	
	}

	public void OnClickTitle()
	{
		SceneManager.LoadScene ("title");
	}
}
