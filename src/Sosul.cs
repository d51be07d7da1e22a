/*
 * Shatters when it touches the Player or a layer 8 object. It plays a crack sound, moves the
 * particle system to its own position before playing it, then deactivates itself.
 */
using UnityEngine;

public class Sosul : MonoBehaviour
{
    public ParticleSystem ps;
    public AudioSource source;
    public AudioClip crack;

    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "Player" || col.gameObject.layer == 8)
        {
            source.PlayOneShot(crack, 0.3f);
            ps.transform.position = transform.position;
            ps.Play();
            gameObject.SetActive(false);
        }
    }
}
