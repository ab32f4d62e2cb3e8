using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts a game through the loading screen. The title's button starts a free game (mode 0), the
/// save-slot screen's Start button the slot's game (mode 1). The one on the loading screen
/// (bLoadingScreen) goes on to the world after WaitTime in real time, as the pause menu's Title
/// leaves the time scale at 0.
/// </summary>
public class LoadSceneButton : MonoBehaviour
{
	public int GameMode;					// SaveData.GameMode this button starts
	public bool bLoadingScreen;
	public float WaitTime = 1f;

	float m_StartTime;

	void Start()
	{
		m_StartTime = Time.unscaledTime;
	}

	void Update()
	{
		if( bLoadingScreen && Time.unscaledTime - m_StartTime >= WaitTime )
		{
			bLoadingScreen = false;
			SceneManager.LoadScene( "world" );
		}
	}

	public void SetLoadingScene( string loadingScene )
	{
		SaveData.GameMode = GameMode;
		SceneManager.LoadScene( loadingScene );
	}
}
