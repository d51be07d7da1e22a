/*
 * Plays the assigned particle effect each time the object is enabled.
 */
using UnityEngine;

public class AppearOnEnable : MonoBehaviour
{
    public ParticleSystem particles;
    private void OnEnable()
    {
        particles.Play();
    }
}
