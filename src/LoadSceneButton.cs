using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts a game through the loading screen. The title's button starts a free game (mode 0), the
/// save-slot screen's Start button the slot's game (mode 1). The one on the loading screen
/// (bLoadingScreen) goes on to the world after WaitTime.
/// </summary>
public class LoadSceneButton : MonoBehaviour
{
	public int GameMode;					// SaveData.GameMode this button starts
	public bool bLoadingScreen;
	public float WaitTime = 1f;

	void Start()
	{
		if( bLoadingScreen )
		{
			Invoke( "LoadNextScene", WaitTime );
		}
	}

	public void SetLoadingScene( string loadingScene )
	{
		SaveData.GameMode = GameMode;
		SceneManager.LoadScene( loadingScene );
	}

	void LoadNextScene()
	{
		SceneManager.LoadScene( "world" );
	}
}
