/*
 * A patrolling enemy that walks back and forth in local x between startposX and targetposX, which
 * lies distX away, flipping at each end. It dies to tagged hits or to a rock collision. OnEnable
 * returns it to startPOSIT, chosen in Awake or on enable depending on teleport, and re-enables its
 * visuals and physics. Death hides it, freezes the body, calls flagscr.MinusEnemy and plays normal
 * or fire particles. A trigger tagged "smallIndTrig" moves the start end of the patrol to the
 * current position.
 */
using UnityEngine;

public class SmallIndian : MonoBehaviour
{
    public bool dead;
    public bool deadjump;
    public float distX;
    public float targetposX;
    public float startposX;
    public float speed;
    public bool isFacingLeft;
    public Rigidbody2D rb;
    public Animator anim;
    public Vector2 startPOSIT;
    public CircleCollider2D circcol;
    private float timer;
    public Flag flagscr;
    public bool teleport;

    public ParticleSystem ps;
    public ParticleSystem firePS;

    public SpriteRenderer spr;

    void Awake()
    {
        if (teleport == false)
        {
            startPOSIT = transform.position;
        }
    }

    void OnEnable()
    {
        Aud.Appear();
        if(teleport == true)
        {
            startPOSIT = transform.position;
        }
        transform.position = startPOSIT;
        // This is the start end of the patrol. Start then adds distX for the far end once, after
        // the first OnEnable, so later re-enables move only this end.
        startposX = transform.localPosition.x;
        dead = false;
        anim.enabled = true;
        circcol.enabled = true;
        spr.enabled = true;
        rb.isKinematic = false;
    }

    void Start()
    {
        targetposX = transform.localPosition.x + distX;
    }

    public void FixedUpdate()
    {
        if (!dead)
        {
            // The branch decides which end lies to the left. For negative distX the target is left
            // of the start: for example, start 0 and distX -3 walks left to -3, then right back to
            // 0.
            if(distX < 0)
            {
                if (isFacingLeft)
                {
                    // Only horizontal velocity is overwritten on each physics step; the current
                    // vertical velocity is kept, so gravity still acts.
                    rb.velocity = new Vector2(-speed, rb.velocity.y);
                    if (transform.localPosition.x <= targetposX)
                    {
                        Flip();
                    }
                }
                else
                {
                    rb.velocity = new Vector2(speed, rb.velocity.y);
                    if (transform.localPosition.x >= startposX)
                    {
                        Flip();
                    }
                }
            }
            else
            {
                if (isFacingLeft)
                {
                    rb.velocity = new Vector2(-speed, rb.velocity.y);
                    if (transform.localPosition.x <= startposX)
                    {
                        Flip();
                    }
                }
                else
                {
                    rb.velocity = new Vector2(speed, rb.velocity.y);
                    if (transform.localPosition.x >= targetposX)
                    {
                        Flip();
                    }
                }
            }
        }
    }

    void Death(int x)
    {
        Aud.EnemyDamage();
        dead = true;
        anim.enabled = false;
        circcol.enabled = false;
        flagscr.MinusEnemy();
        Aud.SmallDeath();
        spr.enabled = false;
        rb.isKinematic = true;
        switch (x)
        {
            case 1:
                ps.Play();
                break;
            case 2:
                firePS.Play();
                break;
        }
    }

    private void Flip()
    {
        // Toggles the walking direction and mirrors the sprite by negating localScale.x.
        isFacingLeft = !isFacingLeft;
        Vector3 x = transform.localScale;
        x.x *= -1;
        transform.localScale = x;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "hit1" || col.gameObject.tag == "hit2" || col.gameObject.tag == "hit3" ||
            col.gameObject.tag == "deathup")
        {
            Death(1);
        }
        if (col.gameObject.tag == "hit4" || col.gameObject.tag == "hit5" || col.gameObject.tag == "deathfire")
        {
            Death(2);
        }

        if (col.gameObject.tag == "smallIndTrig")
        {
            // Only the start end moves here; targetposX keeps the value computed in Start.
            startposX = transform.localPosition.x;
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "rock")
        {
                Death(1);
        }
    }
}
