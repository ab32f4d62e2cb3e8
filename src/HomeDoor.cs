/*
■ 自動扉制御
    トリガーのコライダーで扉の制御
*/
using UnityEngine;

/// <summary>
/// Plays the child Animation's open clip when a player, girl, enemy or cat enters the trigger, and
/// the close clip when the last one leaves.
/// </summary>
public class HomeDoor : MonoBehaviour
{
    // アニメーションコンポーネント
    private Animation anim;
    // 開いているか
    bool opened;
    // 中にいる数
    int inside;

    /// <summary>
    /// Start this instance.
    /// GameObject作成時に１度だけ呼び出される
    /// </summary>
    void Start()
    {
        // 子オブジェクトにアニメーション指定
        anim = GetComponentInChildren<Animation>();
        // opened starts false and inside starts at zero, so the first tagged entry plays the open
        // clip.
        opened = false;
    }

    //----------------------------------------------------------------------
    // とりがー
    //----------------------------------------------------------------------
    void OnTriggerEnter(Collider other)
    {
        // プレイヤー、女の子、敵、猫が入ったとき
        if (other.gameObject.CompareTag("Player") ||
            other.gameObject.CompareTag("Girl") ||
            other.gameObject.CompareTag("Enemy") ||
            other.gameObject.CompareTag("Neko"))
        {
            // inside counts tagged colliders in the trigger, so several characters share one
            // opening.
            inside++;
            if (!opened)
            {
                // Only a player entry plays the door sound; another character opening the door
                // does so silently.
                if (other.gameObject.CompareTag("Player"))
                {
                    VariableMgr.soundMgr.door(transform.position);
                }
                // 開く
                if (anim.IsPlaying("DoorClose") == false)
                {
                    anim.Play("DoorOpen");
                }
                else
                {
                    // When DoorClose is still playing, CrossFade blends into DoorOpen instead of
                    // switching at once as Play does.
                    anim.CrossFade("DoorOpen");
                }
                opened = true;
            }
        }
    }

    //----------------------------------------------------------------------
    // とりがー
    //----------------------------------------------------------------------
    void OnTriggerExit(Collider other)
    {
        // プレイヤー、女の子、敵、猫が出たとき
        if (other.gameObject.CompareTag("Player") ||
            other.gameObject.CompareTag("Girl") ||
            other.gameObject.CompareTag("Enemy") ||
            other.gameObject.CompareTag("Neko"))
        {
            inside--;
            // Example: player enters (inside 1, opens), cat enters (2), player leaves (1, stays
            // open), cat leaves (0, closes with no sound, since the last to leave is the cat).
            if (opened && inside == 0)
            {
                if (other.gameObject.CompareTag("Player"))
                {
                    VariableMgr.soundMgr.doorclose(transform.position);
                }

                // 閉じる
                if (anim.IsPlaying("DoorOpen") == false)
                {
                    anim.Play("DoorClose");
                }
                else
                {
                    anim.CrossFade("DoorClose");
                }
                // Clearing opened lets the next tagged entry open the door again.
                opened = false;
            }
        }
    }
}
