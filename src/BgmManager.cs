using UnityEngine;

/// <summary>
/// BGM と UI の効果音. Kept across scenes; a second BgmManager in a later scene removes itself.
/// Play looks the track up by clip name in BgmList. Stop fades out over FadeTime seconds.
/// </summary>
public class BgmManager : MonoBehaviour
{
	public AudioClip[] BgmList;		// 曲（クリップ名で探す）
	public AudioClip[] SeList;		// 0 選択, 1 決定, 2 セーブ
	public float Volume = 1f;
	public float FadeTime = 1f;

	string NowPlaying = "";	// 再生中の曲名（止まっていれば空）

	static BgmManager instance;

	AudioSource m_Audio;			// BGM
	AudioSource m_Se;				// 効果音
	bool bFade = false;

	void Awake()
	{
		if( instance && instance != this )
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		m_Audio = gameObject.AddComponent<AudioSource>();
		m_Audio.loop = true;
		m_Audio.volume = Volume;
		m_Se = gameObject.AddComponent<AudioSource>();
	}

	void Update()
	{
		if( !bFade ) return;
		m_Audio.volume -= Volume * Time.deltaTime / FadeTime;
		if( m_Audio.volume <= 0f )
		{
			StopImmediately();
		}
	}

	public void Play(string track)
	{
		bFade = false;
		m_Audio.volume = Volume;
		// 同じ曲ならそのまま
		if( track == NowPlaying ) return;
		m_Audio.Stop();
		NowPlaying = "";
		if( SaveData.bBgmOffFlag ) return;
		m_Audio.clip = System.Array.Find(BgmList, c => c.name == track);
		m_Audio.Play();
		NowPlaying = track;
	}

	// フェードアウト
	public void Stop()
	{
		if( NowPlaying == "" ) return;
		NowPlaying = "";
		bFade = true;
	}

	public void StopImmediately()
	{
		bFade = false;
		NowPlaying = "";
		m_Audio.Stop();
		m_Audio.volume = Volume;
	}

	public void Se(int no)
	{
		if( SaveData.bSeOffFlag ) return;
		m_Se.PlayOneShot(SeList[no]);
	}
}
