/*
 * Pooled hit volume that lasts 0.4 seconds. SetUp can bind it to a transform it follows, give it a
 * name to ignore and give it a power. On trigger contact it kills or disarms the player, reports
 * hits on Enemy or Sensei objects, and knocks "LookShitai" bodies away. OnSpawn resets the follow
 * target, timer and name on each reuse, but pow keeps its last value.
 */
using System;
using UnityEngine;
public class BlowCollision : MonoBehaviour
{
    private string m_name;
    private float m_count;
    private Transform trans;
    private float pow = 1;
    void OnSpawn()
    {
        trans = null;
        m_count = 0;
        m_name = "none";
    }
    /*
     * t蠎ｧ讓吶↓霑ｽ蟆ｾ縺吶ｋ蝣ｴ蜷医・t繧偵そ繝・ヨ
     * name縺ｧ閾ｪ蛻・・(謨ｵ)蜻ｳ譁ｹ逧・ｮ溯｡後ｒ蛻､螳壹＠縺堺ｽ懊▲縺溯｣・＃迚ｩ
     * p縺ｯ蟇ｾ險隱ｭ縺ｿ縺ｮ蜑ｯ菴懃畑蛻､螳壹ｒ霑ｽ蜉縺吶ｋ蝣ｴ蜷医↓謖・ｮ・
     */
    public void SetUp(Transform t, string name, float p = 1)
    {
        trans = t;
        m_name = name;
        pow = p;
    }
    void Update()
    {
        if (trans)
        {
            this.transform.position = trans.position;
        }
        m_count += Time.deltaTime;
        if (m_count > 0.4f) PoolManager.Despawn(this.gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if (!other.gameObject) return;
        // Colliders whose name equals m_name are skipped; after OnSpawn and before SetUp that name
        // is "none".
        if (other.gameObject.name == m_name) return;       //閾ｪ蛻・・orPlayer
        if (other.gameObject.CompareTag("Player"))
        {
            // Positive pow kills the player. Zero or negative pow instead knocks the weapon away
            // along the normalized offset with y raised by 1, times 4: a sideways (1,0,0) offset
            // becomes (4,4,0).
            if (pow > 0)
            {
                VariableMgr.PlayerScript.OnDead();
            }
            else
            {
                Vector3 ray = other.gameObject.transform.position - this.transform.position;
                ray.Normalize();
                ray.y += 1;
                ray *= 4;
                VariableMgr.PlayerScript.RelaseWepon(ray);
            }
        }
        else if (other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Sensei"))
        {
            if (pow > 0)
            {
                VariableMgr.PlayerScript.AttackHit(other.gameObject, this.transform.position, true);
            }
        }
        // This check runs separately from the tag branches above. Its push is multiplied by pow,
        // so pow 0 gives no force and a negative pow pulls the body toward the hit.
        if (other.gameObject.CompareTag("LookShitai"))
        {
            Vector3 ray = other.gameObject.transform.position - this.transform.position;
            ray.Normalize();
            ray.y += 1;
            ray *= 4 * pow;
            Shitai model = other.gameObject.GetComponent<Shitai>();
            if (model)
            {
                model.dollobj.Blowoff(ray);
            }
        }
    }
}
