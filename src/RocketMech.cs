/*
 * A straight-flying rocket: each enable re-arms it (collider, sprite, flame, non-kinematic body)
 * and gives one push of speed along local x, with the launch sound unless final is set. Its first
 * trigger contact with layer 8, 9 or 11 freezes and hides it, plays the explosion and destroys it
 * two seconds later; dead makes later contacts no-ops.
 */
using UnityEngine;

public class RocketMech : MonoBehaviour
{
    public Rigidbody2D rb;
    public BoxCollider2D boxcol;
    public float speed;
    public ParticleSystem psfire;
    public ParticleSystem psexplode;
    public bool dead;
    public SpriteRenderer spren;
    public AudioSource source;
    public bool final;

    void Awake()
    {

    }

    void OnEnable()
    {
        if (!final)
        {
            source.Play();
        }
        psfire.Play();
        rb.isKinematic = false;
        psexplode.Stop();
        boxcol.enabled = true;
        spren.enabled = true;
        dead = false;
        rb.AddRelativeForce(new Vector2(speed, 0));
    }

    public void Death()
    {

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!dead)
        {
            if (collision.gameObject.layer == 11 || collision.gameObject.layer == 9 || collision.gameObject.layer == 8)
            {
                rb.isKinematic = true;
                psexplode.Play();
                psfire.Stop();
                boxcol.enabled = false;
                spren.enabled = false;
                dead = true;
                Aud.BigMeteoCollis(1.2f);
                Destroy(gameObject, 2);
            }
        }
    }
}
