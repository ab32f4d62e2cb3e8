/*
 * Plays one-shot clips and destroys its own GameObject once playback stops. isWorking keeps the
 * object alive until the first clip has been started.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class vAudioSurfaceControl : MonoBehaviour {
	AudioSource source;

	bool isWorking;
	public void PlayOneShot (AudioClip clip)
	{
		// The source is fetched lazily, so this works even if it is called before the component
		// has initialised.
		if (!source)
			source = GetComponent<AudioSource>();
		
		source.PlayOneShot(clip);
		isWorking = true;
	}

	public UnityEngine.Audio.AudioMixerGroup outputAudioMixerGroup
	{
		set {
			if (!source)
				source = GetComponent<AudioSource>();
			source.outputAudioMixerGroup = value;
		}
	}

	void Update(){
		if (!isWorking)
			return;
		
		if (!source.isPlaying)
		{
			Destroy(this.gameObject);
		}
	}
}
