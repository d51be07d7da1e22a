/*
 * Runs a spider that charges left at the player and walks back to its start. While both are alive,
 * runForwm turns on when the player is near, low enough and to the left, and the velocity follows
 * it; otherwise the spider heads right until it is within 0.3 of startpos. A bomb contact calls
 * Death, which freezes and hides the body, plays the death effects and reports to flagscr.
 * OnEnable undoes all of this and puts the spider back at its start.
 */
using UnityEngine;

public class SpiderBoss : MonoBehaviour
{
    public PolygonCollider2D polcol;
    public Rigidbody2D rb;
    /// <summary>
    /// Captured from the spawn position in Awake; OnEnable teleports the spider back here, and the
    /// return logic aims for it.
    /// </summary>
    public Vector2 startpos;

    public GameObject indian;
    public GameObject spiderbody;
    public GGMovement ggscript;

    public float dist;
    public float distX;
    public float distY;
    public float speedRun;
    public float speedBack;
    public float forceBackFire;

    public bool onStartPos;
    public bool runForwm;
    public bool dead;
    public Animator anim;
    public ParticleSystem ps;
    public Flag flagscr;

    public AudioSource source;
    public AudioClip clDeath;

    void Awake()
    {
        startpos = transform.position;
    }

    void OnEnable()
    {
        dead = false;
        source.Stop();
        transform.position = startpos;
        rb.isKinematic = false;
        polcol.enabled = true;
        onStartPos = true;
        runForwm = false;
        spiderbody.SetActive(true);
        anim.enabled = true;
        anim.SetBool("run", false);
        anim.SetBool("startpos", true);
        ps.Stop();
    }

    public void Death()
    {
        source.Stop();
        source.PlayOneShot(clDeath);
        ps.Play();
        rb.isKinematic = true;
        polcol.enabled = false;
        anim.enabled = false;
        spiderbody.SetActive(false);
        // The bomb handler's dead check keeps this enemy from being reported twice in one life.
        flagscr.MinusEnemy();
        dead = true;
    }

    /// <summary>
    /// A "bomb" contact calls Death once; a dead spider ignores further bombs.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "bomb" && !dead)
        {
            Death();
        }
    }

    void FixedUpdate()
    {
        if (!ggscript.dead)
        {
            if (!dead)
            {
                if(Vector2.Distance(transform.position, indian.transform.position) < dist)
                {
                    // Only the upward gap is limited: a player any distance below still passes, as
                    // long as it is within dist.
                    if (indian.transform.position.y - transform.position.y < distY)
                    {
                        if (indian.transform.position.x < transform.position.x)
                        {
                            if (!runForwm)
                            {
                                anim.SetBool("run", true);
                                source.Play();
                                runForwm = true;
                            }
                        }
                        else
                        {
                            if (runForwm)
                            {
                                anim.SetBool("run", false);
                                source.Pause();
                                runForwm = false;
                            }
                        }
                    }
                    else
                    {
                        if (runForwm)
                        {
                            anim.SetBool("run", false);
                            source.Pause();
                            runForwm = false;
                        }
                    }
                }
                else
                {
                    if (runForwm)
                    {
                        anim.SetBool("run", false);
                        source.Pause();
                        runForwm = false;
                    }
                }

                // Start-position tracking runs whether or not the spider is charging. onStartPos
                // switches only on a transition, so the velocity reset and the animator call
                // happen once per arrival.
                if (Vector2.Distance(transform.position, startpos) < 0.3f)
                {
                    if (!onStartPos)
                    {
                        rb.velocity = Vector2.zero;
                        anim.SetBool("startpos", true);
                        onStartPos = true;
                    }
                }
                else
                {
                    if (onStartPos)
                    {
                        anim.SetBool("startpos", false);
                        onStartPos = false;
                    }
                }
                // The run velocity overrides the reset above, so a charging spider inside the 0.3
                // circle still moves at -speedRun. The return is only in +x, so it reaches
                // startpos from the left. For example, a spider 5 units left moves right at
                // speedBack until within 0.3, then stops.
                if (runForwm)
                {
                    rb.velocity = new Vector2(-speedRun, 0);
                }
                else
                {
                    if (!onStartPos)
                    {
                        rb.velocity = new Vector2(speedBack, 0);
                    }
                }
            }
            else
            {
                // A dead spider keeps heading home only if it was already away from startpos;
                // onStartPos is not cleared in this branch.
                if (Vector2.Distance(transform.position, startpos) < 0.3f)
                {
                    if (!onStartPos)
                    {
                        rb.velocity = Vector2.zero;
                        anim.SetBool("startpos", true);
                        onStartPos = true;
                    }
                }
                else
                {
                    if (!onStartPos)
                    {
                        rb.velocity = new Vector2(speedBack, 0);
                    }
                }
            }
        }
        else
        {
            // Once the player dies the spider stops deciding to chase and heads home the same way;
            // runForwm and the run animation are left as they were.
            if (Vector2.Distance(transform.position, startpos) < 0.3f)
            {
                if (!onStartPos)
                {
                    rb.velocity = Vector2.zero;
                    anim.SetBool("startpos", true);
                    onStartPos = true;
                }
            }
            else
            {
                if (!onStartPos)
                {
                    rb.velocity = new Vector2(speedBack, 0);
                }
            }
        }
    }

    /// <summary>
    /// FixedUpdate overwrites the velocity on the next step whenever the spider is charging or
    /// returning, so this push lasts only until then.
    /// </summary>
    public void BackJumpFire()
    {
        rb.AddForce(new Vector2(forceBackFire, 0));
    }
}
