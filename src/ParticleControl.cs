/*
 * Runs the referenced particle system through a play and stop sequence at startup, ending with a
 * Play call whenever the system does not report playing.
 */
using UnityEngine;

public class ParticleControl : MonoBehaviour
{
    [SerializeField] private ParticleSystem particleSystem;
    
    void Start()
    {
        if (!particleSystem.isPlaying)
        {
            particleSystem.Play(); 
        }

        if (particleSystem.isPlaying)
        {
            particleSystem.Stop();
        }

        if (particleSystem.isPlaying)
        {
            particleSystem.Stop();
        }

        if (!particleSystem.isPlaying)
        {
            particleSystem.Play();
        }
    }
}
