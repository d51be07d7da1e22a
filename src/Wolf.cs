/*
 * Wolf enemy that keeps pushing itself along its facing and flips to face the hunahpu object
 * whenever that object is on its other side. It stops animating once the player's movement script
 * reports death. Trigger contacts tagged hit2 to hit5 or deathup kill it: it hides, turns off
 * collision and physics, plays its particles and lowers the Flag's enemy count. Re-enabling
 * restores it at its Awake position.
 */
using UnityEngine;

public class Wolf : MonoBehaviour
{
    public Rigidbody2D rb;
    public PolygonCollider2D polcol;
    public SpriteRenderer spr;
    public Animator anim;
    public float animspeed;
    public float wolfspeed;
    public float force;
    public GameObject hunahpu;
    public bool isFacingLeft;
    public bool ggdead;
    public GGMovement ggscr;
    public ParticleSystem ps;

    public AudioSource source;
    public AudioClip richanie;
    public AudioClip ggdeath;
    public Flag flagscr;

    private Vector2 startpos;


    void Awake()
    {
        animspeed = anim.speed;
        // Only the facing flag is set here; force keeps its inspector sign, and Flip is what
        // negates it later.
        if (hunahpu.transform.position.x < gameObject.transform.position.x)
        {
            isFacingLeft = true;
        }
        startpos = transform.position;
    }
    private void OnEnable()
    {
        source.PlayOneShot(richanie);
        anim.enabled = true;
        spr.enabled = true;
        polcol.enabled = true;
        rb.isKinematic = false;
        ps.Stop();
        transform.position = startpos;
    }
    private void Death()
    {
        Aud.EnemyDamage();
        ps.Play();
        anim.enabled = false;
        rb.isKinematic = true;
        polcol.enabled = false;
        spr.enabled = false;
        flagscr.MinusEnemy();
    }
    void FixedUpdate()
    {
        wolfspeed = rb.velocity.x;
        if (!ggscr.dead)
        {
            // AddRelativeForce follows rotation, not scale, so flipping the sprite alone would not
            // reverse the push; Flip also negates force for that.
            rb.AddRelativeForce(new Vector2(-force, 0));
        }
        // Flips when the target is to the left while the wolf faces right, or the reverse; for
        // example, a wolf at x 5 facing right with the target at x 2 flips to face left.
        if ((hunahpu.transform.position.x < gameObject.transform.position.x && !isFacingLeft) || (hunahpu.transform.position.x > gameObject.transform.position.x && isFacingLeft))
        {
            Flip();
        }
        // The ggdead flag makes this run once, freezing the animation on the first step after the
        // player dies.
        if (ggscr.dead && !ggdead)
        {
            anim.enabled = false;
            ggdead = true;
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "hit2" || col.gameObject.tag == "hit3" ||
            col.gameObject.tag == "hit4" || col.gameObject.tag == "hit5" ||
            col.gameObject.tag == "deathup")
        {
            Death();
        }
    }
    public void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            source.PlayOneShot(ggdeath);
        }
    }
    private void Flip()
    {
        isFacingLeft = !isFacingLeft;
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
        force = force * (-1);
    }
}
