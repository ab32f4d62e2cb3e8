/*
 * Scales the resolution so the height is at most 1024 pixels, keeping the aspect ratio, then sets
 * a 60 fps target without vsync. It loads the logo scene 0.1 seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResolutionChange : MonoBehaviour
{
	void Awake()
    {
		float scalex = 1024.0f / Screen.height;
		if(scalex > 1.0f) scalex = 1.0f;

		int ww = (int)(Screen.width * scalex);
		int hh = (int)(Screen.height * scalex);
		Screen.SetResolution(ww, hh, true);

		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
        Invoke("LoadScene", 0.1f);
    }

    void LoadScene()
    {
        SceneManager.LoadScene("logo");
    }
}
