// Stand-in for UnityEngine's audio module (AudioSource, AudioClip, AudioListener, AudioMixerGroup): what would be heard is
// printed ("music: NAME" for a looping track, "sound: NAME" for a sound); a source "plays" for its clip's length, or until
// Stop if it loops.
using System;

namespace UnityEngine
{
	public class AudioClip : Object { public float length; }
	public static class AudioListener { public static float volume = 1f; }
	public class AudioSource : Behaviour
	{
		float m_End;
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		public bool isPlaying => Time.time < m_End;
		public void Play()
		{
			m_End = loop ? float.PositiveInfinity : Time.time + (clip != null ? clip.length : 0f);
			Hear(loop ? "music" : "sound", clip);
		}
		public void Stop() { m_End = 0f; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			m_End = Math.Max(m_End, Time.time + (clip != null ? clip.length : 0f));
			Hear("sound", clip);
		}
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { Hear("sound", clip); }

		static void Hear(string kind, AudioClip clip)
		{
			if (clip != null && AudioListener.volume > 0f) StandIn.Runtime.Output.WriteLine(kind + ": " + clip.name);
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }
}
