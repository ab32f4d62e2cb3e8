/*
 * Requires a ParticleSystem on the same object and receives its particle collision callbacks.
 */
using UnityEngine;
[RequireComponent(typeof(ParticleSystem))]
public class BloodParticleCollision : MonoBehaviour
{
    void OnParticleCollision(GameObject other)
    {
    }
}
