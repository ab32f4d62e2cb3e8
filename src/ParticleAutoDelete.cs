/*
 * Destroys its GameObject in LateUpdate once the assigned particle system is no longer alive.
 */
using UnityEngine;

public class ParticleAutoDelete : MonoBehaviour
{

    public ParticleSystem partcleSystem;


    void LateUpdate() 
    {
        if (partcleSystem.IsAlive() == false)
        {
            Destroy(this.gameObject);
            
        }
    }
}
