/*
 * Pauses its particle system while the main camera is more than 30 units away and plays it again
 * once the camera is within that distance, checking every frame.
 */
using UnityEngine;

public class ParticlePause : MonoBehaviour
{
    private ParticleSystem particle;

    void Start()
    {
        particle = this.GetComponent<ParticleSystem>();

    }

    void Update()
    {
        float dist = Vector3.Distance(Camera.main.transform.position, this.transform.position);

        if (dist > 30f)
        {
            if (particle.isPlaying == true)
            {
                particle.Pause();

            }

        }
        else
        {

            if (particle.isPlaying == false)
            {
                particle.Play();

            }

        }
    }
}
