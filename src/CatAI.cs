/*
 * Cat NPC state holder. Start hands its Animator and NavMeshAgent to an AIEngine. Each State_
 * method records the new state and ignores a call that repeats the current one. FollowMe, Stop and
 * ByeBye also play a voice, fire "NakuTrigger" and switch the AIEngine node; Normal, Talk and
 * Hello only change the stored state.
 */
using UnityEngine;
using UnityEngine.AI;    //縺薙・蜀・ｩｺ髢薙ｒ菴ｿ逕ｨ

public class CatAI : MonoBehaviour
{
    public enum StateTypeCat
    {
        Normal,
        Talk,
        Hello,
        FollowMe,
        Stop,
        ByeBye,
    }

    public Transform TransHead;
    public GameObject HomeObj;         //蟄ｦ蝨偵↓繧ゅ←繧句ｮ・鬮倥↑縺ｩ

    private Animator anim;
    private NavMeshAgent nav;
    private AIEngine aiEngine;
    private StateTypeCat state;
    void Start()
    {
        state = StateTypeCat.Normal;
        aiEngine = GetComponent<AIEngine>();
        anim = GetComponentInChildren<Animator>();
        nav = GetComponent<NavMeshAgent>();
        //AI謖・ｮ・
        aiEngine.SetAI(anim, nav);
    }

    public bool OnDead()
    {
        // Always returns true and has no other effect.
        return true;
    }

    public Transform GetTransHead()
    {
        return TransHead;
    }

    //騾壼ｸｸ迥ｶ諷・
    public void State_Normal()
    {
        if (state == StateTypeCat.Normal) return;
        state = StateTypeCat.Normal;
    }

    //临ｬ迥ｶ諷・
    public void State_Talk()
    {
        if (state == StateTypeCat.Talk) return;
        state = StateTypeCat.Talk;
    }

    //蜿区叙縺｣縺滓凾
    public void State_ToOhayou()
    {
        if (state == StateTypeCat.Hello) return;
        state = StateTypeCat.Hello;
    }


    /*
     * AI-ON
     * 閾ｪ蛻・・蠕後ｍ縺ｫ縺､縺・※譚･繧・
     */
    public void State_FollowMe()
    {
        if (state == StateTypeCat.FollowMe) return;
        VariableMgr.soundMgr.CatVoiceFollow(this.transform.position);
        aiEngine.SetNode(AIEngine.Node.Follow);
        // 逶ｮ逧・慍縺ｸ遘ｻ蜍輔☆繧句燕縺ｫ螳壽?
        anim.SetTrigger("NakuTrigger");
        state = StateTypeCat.FollowMe;
    }

    /*
     * AI-OFF
     * 蛛懈ｭ｢
     */
    public void State_Stop()
    {
        if (state == StateTypeCat.Stop) return;
        VariableMgr.soundMgr.CatVoiceStop(this.transform.position);
        anim.SetTrigger("NakuTrigger");
        aiEngine.SetNode(AIEngine.Node.Stop);
        state = StateTypeCat.Stop;
    }

    /*
     * AI:OFF
     * 驕螟門啓蜈･蜿｣縺ｸ遘ｻ蜍・
     */
    public void State_ByeBye()
    {
        if (state == StateTypeCat.ByeBye) return;
        VariableMgr.soundMgr.CatVoiceByebye(this.transform.position);
        anim.SetTrigger("NakuTrigger");
        // ByeBye sets the same Stop node as State_Stop; only the voice and the stored state
        // differ.
        aiEngine.SetNode(AIEngine.Node.Stop);
        state = StateTypeCat.ByeBye;
    }
}
