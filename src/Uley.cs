/*
 * An object that drops after four bubble hits. Each bubble collision raises state: the first three
 * also light one more particle system and play clBeesOne, and the fourth plays clBeesOne and
 * clFalling and makes the body dynamic. Any collision with a layer-8 object plays the ground clip
 * and particles, starts the looped source, freezes the body, turns the collider into a trigger and
 * hides the sprite. OnEnable restores the position recorded in Awake and undoes all of that.
 */
using UnityEngine;

public class Uley : MonoBehaviour
{
    public Rigidbody2D rb;
    public int state;
    public ParticleSystem ps1, ps2, ps3;
    public ParticleSystem psuley;
    Vector2 startpos;

    public BoxCollider2D boxcol;
    public SpriteRenderer spr;
    public AudioClip clBeesOne, clBeesLoop,clFalling, clGroundCol;
    public AudioSource source;

    private void Awake()
    {
        startpos = transform.position;
    }

    private void OnEnable()
    {
        source.Stop();
        transform.position = startpos;
        rb.isKinematic = true;
        state = 0;
        ps1.Stop();
        ps2.Stop();
        ps3.Stop();
        psuley.Stop();
        boxcol.isTrigger = false;
        spr.enabled = true;
    }


    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "bubble")
        {
            state++;
            // Hits after the fourth still raise state but match no case, so they do nothing more.
            switch(state)
            {
                case 1: ps1.Play(); source.PlayOneShot(clBeesOne); break;
                case 2: ps2.Play(); source.PlayOneShot(clBeesOne); break;
                case 3: ps3.Play(); source.PlayOneShot(clBeesOne); break;
                // Making the body non-kinematic lets physics take over, so it falls.
                case 4: source.PlayOneShot(clBeesOne); source.PlayOneShot(clFalling); rb.isKinematic = false; break;
            }
        }

        // Checked separately from the bubble test and from state. Once the collider becomes a
        // trigger, later contacts stop calling this method.
        if(col.gameObject.layer == 8)
        {
            source.PlayOneShot(clGroundCol);
            psuley.Play();
            source.Play();
            rb.isKinematic = true;
            boxcol.isTrigger = true;
            spr.enabled = false;

        }
    }
}
