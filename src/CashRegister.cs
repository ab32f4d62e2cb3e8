/*
 * Each AddMoney call pays a random amount through gameMgr, floats the amount as text only when
 * gameMgr accepts it, and plays a hit sound.
 */
using System;
using UnityEngine;
public class CashRegister : MonoBehaviour
{
    private int count = 0;
    /*
     * 蠎ｧ讓呵ｨｭ螳壼宛髯仙ｱ樖?- 0:閾ｪ蜍募・閠・1:縺薙・譎らせ縺ｧ蜈･謇九↑縺『縺ｾ縺・
     */
    public void AddMoney()
    {
        count++;
        // Integer Range excludes 12: roll 0 pays 1000 (1 in 12), rolls 1 to 3 pay 500 (3 in 12),
        // and rolls 4 to 11 pay 100 (8 in 12).
        int num = UnityEngine.Random.Range(0, 12);
        // Past 100 calls on this instance it pays nothing and shows "none", though the hit sound
        // still plays.
        if (count > 100)
        {
            VariableMgr.effectMgr.OnTextEffect("none",this.transform.position, 0.8f, 0.0f, 0.0f);
        }
        else if (num < 1)
        {
            if(VariableMgr.gameMgr.AddMoney(1000))
            VariableMgr.effectMgr.OnTextEffect("+1000 YEN",this.transform.position, 1.0f, 1.0f, 1.0f);
        }else if (num < 4)
        {
            if (VariableMgr.gameMgr.AddMoney(500))
                VariableMgr.effectMgr.OnTextEffect("+500 YEN", this.transform.position, 1.0f, 1.0f, 1.0f);
        }
        else
        {
            if (VariableMgr.gameMgr.AddMoney(100))
                VariableMgr.effectMgr.OnTextEffect("+100 YEN", this.transform.position, 1.0f, 1.0f, 1.0f);
        }
        VariableMgr.soundMgr.hit(this.transform.position);
    }
}
