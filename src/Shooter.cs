/*
 * An enemy that turns to face the player, fires on a randomized timer when the player is closer
 * than dist, and dies to tagged hits. OnEnable moves it back to startPOSIT. Without teleport, that
 * point is fixed once in Awake; with teleport, it is taken from wherever the object sits when
 * enabled. Death hides and freezes the enemy, calls flagscr.MinusEnemy and plays one of two
 * particle systems chosen by the hit type. Firing itself only sets the animator's "shoot" flag.
 */
using UnityEngine;

public class Shooter : MonoBehaviour
{
    public bool dead;
    public bool deadjump;
    public Rigidbody2D rb;
    public Animator anim;
    public float timetoshoot;
    public Vector2 startPOSIT;
    public CircleCollider2D circcol;
    private float timer;
    public Flag flagscr;
    public float timerS = 2.0f;
    public float dist = 35;
    public GameObject player;
    private bool right;
    public bool teleport;

    public ParticleSystem ps;
    public ParticleSystem psFire;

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
        dead = false;
        anim.enabled = true;
        // The first shot comes after a random 1 to 2.5 seconds, so shooters enabled together start
        // out of step.
        timerS = Random.Range(1f, 2.5f);
        circcol.enabled = true;
        spr.enabled = true;
        rb.isKinematic = false;
    }

    void Update()
    {
        if (!dead)
        {
            // Facing is flipped by negating localScale.x when the player crosses to the other
            // side. right starts false, so the first frame with the player to the right flips
            // once.
            if(right)
            {
                if(player.transform.position.x < transform.position.x)
                {
                    Vector3 v = transform.localScale;
                    v.x *= -1;
                    transform.localScale = v;
                    right = false;
                }
            }
            if (!right)
            {
                if (player.transform.position.x > transform.position.x)
                {
                    Vector3 v = transform.localScale;
                    v.x *= -1;
                    transform.localScale = v;
                    right = true;
                }
            }
            if (timerS <= 0)
            {
                Shoot();
                // The next interval is timetoshoot plus or minus 0.2 s; for example, 1.0 gives 0.8
                // to 1.2 s.
                timerS = Random.Range(timetoshoot - 0.2f, timetoshoot + 0.2f);
            }
            else
            {
                timerS -= Time.deltaTime;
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
        // 1 plays ps (hit1 to hit3, deathup, rock), and 2 plays psFire (hit4, hit5, deathfire).
        switch (x)
        {
            case 1:
                ps.Play();
                break;
            case 2:
                psFire.Play();
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "hit1" || col.gameObject.tag == "hit2" || col.gameObject.tag == "hit3" || col.gameObject.tag == "deathup" || col.gameObject.tag == "rock")
        {
            Death(1);
        }
        if(col.gameObject.tag == "hit4" || col.gameObject.tag == "hit5" || col.gameObject.tag == "deathfire")
        {
            Death(2);
        }
    }

    public void Shoot()
    {
        // When the player is out of range, Update still restarts the timer, so the next chance
        // comes one full interval later.
        if(Vector2.Distance(transform.position, player.transform.position)<dist)
        {
            anim.SetBool("shoot", true);
        }
    }
}
