/*
 * Vanishes on a hit. Touching an object tagged Player, hit2, hit3, enemy or deathright, or one on
 * layer 12, turns off the animator, collider and sprite, plays boom and starts the particles.
 * OnEnable turns those three back on, so the object can be reused.
 */
using UnityEngine;

public class PinBall : MonoBehaviour
{
    public CircleCollider2D circcol;
    public Animator anim;
    public ParticleSystem ps;

    public AudioSource source;
    public AudioClip boom;

    public SpriteRenderer spr;
    private void OnEnable()
    {
        anim.enabled = true;
        circcol.enabled = true;
        spr.enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player" || col.gameObject.tag == "hit2" ||
            col.gameObject.tag == "hit3" || col.gameObject.layer == 12 || col.gameObject.tag == "enemy"
                || col.gameObject.tag == "deathright")
        {
            anim.enabled = false;
            circcol.enabled = false;
            spr.enabled = false;
            source.PlayOneShot(boom);
            ps.Play();
            
        }
    }
}
