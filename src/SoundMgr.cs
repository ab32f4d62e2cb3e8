/*
 * Holds the sound-effect clips assigned in the inspector and gives each one its own public method.
 * Every one of those methods passes its clip and the caller's position to Play, which reads the
 * global SaveData.bSeOffFlag before calling AudioSource.PlayClipAtPoint. PlayClipAtPoint makes a
 * temporary audio object at that position and removes it once the clip ends, so callers need no
 * AudioSource of their own.
 */
using UnityEngine;

/// <summary>
/// 効果音. Each method plays its clip once at a world position; nothing plays while
/// SaveData.bSeOffFlag is set.
/// </summary>
public class SoundMgr : MonoBehaviour
{
	public AudioClip Se_CameraShot;
	public AudioClip Se_hit;
	public AudioClip Se_attack;
	public AudioClip Se_gun;
	public AudioClip Se_Player_Pick;
	public AudioClip Se_go;
	public AudioClip Se_Drink;
	public AudioClip Se_fire;
	public AudioClip Se_jump;
	public AudioClip Se_fllowMe;
	public AudioClip Se_bye;
	public AudioClip Se_ohayou;
	public AudioClip Se_stop;
	public AudioClip Se_door;
	public AudioClip Se_doorclose;
	public AudioClip Se_akeru;
	public AudioClip Se_Horu;
	public AudioClip Se_Umeru;
	public AudioClip Se_Phone;
	public AudioClip Se_chaimu;
	public AudioClip Se_club;
	public AudioClip Se_fireplace;
	public AudioClip Se_CatVoiceFollow;
	public AudioClip Se_CatVoiceStop;
	public AudioClip Se_CatVoiceByebye;

	// 生徒の声 (GirlAI が StudentNo で選ぶ)
	public AudioClip[] Clip_ohayou;
	public AudioClip[] Clip_bye;
	public AudioClip[] Clip_ohayou_boy;
	public AudioClip[] Clip_bye_boy;

	void Play(AudioClip clip, Vector3 pos)
	{
		// The flag is read on every call, so switching it takes effect from the next sound.
		if( SaveData.bSeOffFlag ) return;
		// Each call makes its own one-shot source, so overlapping sounds play together rather than
		// cutting each other off.
		AudioSource.PlayClipAtPoint(clip, pos);
	}

	/// <summary>
	/// Each wrapper carries its clip field's name without the Se_ prefix, so callers name the sound
	/// rather than the clip.
	/// </summary>
	public void CameraShot(Vector3 pos) { Play(Se_CameraShot, pos); }
	public void hit(Vector3 pos) { Play(Se_hit, pos); }
	public void attack(Vector3 pos) { Play(Se_attack, pos); }
	public void gun(Vector3 pos) { Play(Se_gun, pos); }
	public void Player_Pick(Vector3 pos) { Play(Se_Player_Pick, pos); }
	public void go(Vector3 pos) { Play(Se_go, pos); }
	public void Drink(Vector3 pos) { Play(Se_Drink, pos); }
	public void fire(Vector3 pos) { Play(Se_fire, pos); }
	public void jump(Vector3 pos) { Play(Se_jump, pos); }
	public void fllowMe(Vector3 pos) { Play(Se_fllowMe, pos); }
	public void bye(Vector3 pos) { Play(Se_bye, pos); }
	public void ohayou(Vector3 pos) { Play(Se_ohayou, pos); }
	public void stop(Vector3 pos) { Play(Se_stop, pos); }
	public void door(Vector3 pos) { Play(Se_door, pos); }
	public void doorclose(Vector3 pos) { Play(Se_doorclose, pos); }
	public void akeru(Vector3 pos) { Play(Se_akeru, pos); }
	public void Horu(Vector3 pos) { Play(Se_Horu, pos); }
	public void Umeru(Vector3 pos) { Play(Se_Umeru, pos); }
	public void Phone(Vector3 pos) { Play(Se_Phone, pos); }
	public void chaimu(Vector3 pos) { Play(Se_chaimu, pos); }
	public void club(Vector3 pos) { Play(Se_club, pos); }
	public void fireplace(Vector3 pos) { Play(Se_fireplace, pos); }
	public void CatVoiceFollow(Vector3 pos) { Play(Se_CatVoiceFollow, pos); }
	public void CatVoiceStop(Vector3 pos) { Play(Se_CatVoiceStop, pos); }
	public void CatVoiceByebye(Vector3 pos) { Play(Se_CatVoiceByebye, pos); }
}
