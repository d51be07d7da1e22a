/*
 * Public switches for a rock effect: OnPS starts the particles and sound only while the sprite is
 * being rendered by some camera, and OffPS always stops both.
 */
using UnityEngine;

public class RocksParticleActivator : MonoBehaviour
{
    public ParticleSystem ps;
    public AudioSource source;
    public SpriteRenderer spr;

    public void OnPS()
    {
        if (spr.isVisible)
        {
            ps.Play();
            source.Play();
        }
    }

    public void OffPS()
    {
        ps.Stop();
        source.Stop();
    }
}
