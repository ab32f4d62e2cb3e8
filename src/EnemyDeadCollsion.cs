/*
 * Kills a character that enters this trigger. Five AI component types are looked up on the
 * entering object, and for each one present its OnDead is called with a zero vector. A true result
 * spawns a blood slash (subject to EditCanvas.Blood) and a hit sound at that object's position.
 */
using UnityEngine;

public class EnemyDeadCollsion : MonoBehaviour
{
    private void OnBloodEffcet(Vector3 pos)
    {
        VariableMgr.effectMgr.OnBloodSlash(pos, transform.rotation);
        VariableMgr.soundMgr.hit(pos);
    }

    void OnTriggerEnter(Collider other)
    {
        // The position is taken before any OnDead call, so the effect appears where the character
        // entered.
        Vector3 targetPos = other.gameObject.transform.position;

        //女生徒
        GirlAI ai = other.gameObject.GetComponent<GirlAI>();
        // The checks are independent: an object that carries several of these components gets
        // OnDead on each, and can spawn more than one effect.
        if (ai)
        {
            if (ai.OnDead(Vector3.zero))
            {
                OnBloodEffcet(targetPos);
            }
        }
        //先生
        SenseiAI sai = other.gameObject.GetComponent<SenseiAI>();
        if (sai)
        {
            if (sai.OnDead(Vector3.zero))
            {
                OnBloodEffcet(targetPos);
            }
        }
        //警察
        KeisatsuAI kai = other.gameObject.GetComponent<KeisatsuAI>();
        if (kai)
        {
            if (kai.OnDead(Vector3.zero))
            {
                OnBloodEffcet(targetPos);
            }
        }
        //クラブリーダー
        ClubLeaderAI cai = other.gameObject.GetComponent<ClubLeaderAI>();
        if (cai)
        {
            if (cai.OnDead(Vector3.zero))
            {
                OnBloodEffcet(targetPos);
            }
        }
        //NPC
        NpcAI ani = other.gameObject.transform.GetComponent<NpcAI>();
        if (ani)
        {
            if (ani.OnDead(Vector3.zero))
            {
                OnBloodEffcet(targetPos);
            }
        }


    }
}
