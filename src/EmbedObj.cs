/*
 * Switches a dig spot between three display states each time a trigger tagged ShovelCollision
 * enters it, and destroys that collider's object. Each switch hides all three objects and shows
 * the next one, in the order 1 → 2 → 0 → 1. State 0 plays soundMgr.Umeru and states 1 and 2 play
 * soundMgr.Horu at the spot.
 */
using UnityEngine;

public class EmbedObj : MonoBehaviour
{
    public GameObject[] ObjList;
    /// <summary>
    /// Starts at 1, so the first hit shows ObjList[2]. ObjList needs at least three entries.
    /// </summary>
    int index = 1;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("ShovelCollision"))
        {
            // Destroying the collider's object stops the same collider from triggering again.
            Destroy(other.gameObject);
            SwitchDisp();
        }
    }

    private void SwitchDisp()
    {
        //すべて非表示
        for (int i = 0; i < 3; i++)
        {
            ObjList[i].SetActive(false);
        }
        index += 1;
        index %= 3;
        ObjList[index].SetActive(true);
        switch (index)
        {
            case 0:
                VariableMgr.soundMgr.Umeru(transform.position);
                break;
            case 1:
                VariableMgr.soundMgr.Horu(transform.position);
                break;
            case 2:
                VariableMgr.soundMgr.Horu(transform.position);
                break;
        }
    }
}
