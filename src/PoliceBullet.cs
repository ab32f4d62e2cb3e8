/*
 * Pooled projectile that flies straight along its forward axis at 3 units per second and returns
 * to the pool after 5 seconds, about 15 units of travel. Any collision also sends it back to the
 * pool: hitting the player kills the player, and a tagged Enemy or Sensei takes a hit at the
 * bullet's position.
 */
using UnityEngine;

public class PoliceBullet : MonoBehaviour {
    private float count;

    // Use this for initialization
    void  OnSpawn () {
        count = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
        transform.position += transform.forward * 3.0f* Time.deltaTime;
        count += Time.deltaTime;
        if (count > 5.0f) {
            PoolManager.Despawn(this.gameObject);
        }

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player")) {
            VariableMgr.PlayerScript.OnDead();
            PoolManager.Despawn(this.gameObject);
        } else if (collision.gameObject.CompareTag("Enemy")|| collision.gameObject.CompareTag("Sensei")) {
            VariableMgr.PlayerScript.AttackHit(collision.gameObject,transform.position,true);
            PoolManager.Despawn(this.gameObject);
        } else {
            PoolManager.Despawn(this.gameObject);
        }
    }

}
