/*
 * Every half second after being enabled, checks whether the particle system and its children are
 * alive; once none is, returns the object to PoolManager and ends the check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class PartilePoolAutoDelete : MonoBehaviour
{
    void OnEnable()
    {
        // Started on each enable, so an object reused from the pool begins a fresh check.
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.500f);
            if (!GetComponent<ParticleSystem>().IsAlive(true))
            {
                PoolManager.Despawn(gameObject);                
                break;
            }
        }
    }
}
