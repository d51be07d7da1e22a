/*
 * A ground saw that falls until it touches layer 8, then sparks, starts its sound and is pushed
 * left each step until timer runs out and it is destroyed. A "hit1" trigger sets invers, which
 * stops the push and the countdown and keeps it from killing the player. A "deathmiddle" contact
 * wrecks it once, and any Player contact while not inverted kills the player.
 */
using UnityEngine;

public class SawMech : MonoBehaviour
{
    public Rigidbody2D rb;
    public ParticleSystem psSparks;
    public ParticleSystem psGears;

    public float speed;
    public float timer;

    public bool grounded;
    public bool invers;
    public bool dead;
    
    public GameObject animpack;
    public GameObject mech;
    public PolygonCollider2D colPol;

    public GGMovement scrGG;

    public AudioSource sor;

    void OnEnable()
    {
        sor.Stop();
    }

    void FixedUpdate()
    {
        if (grounded)
        {
            if (!invers)
            {
                rb.AddForce(new Vector2(-speed, 0));
                // timer counts only while grounded and not inverted, so the lifetime is measured
                // from landing, and an inverted saw is not destroyed by this countdown.
                if (timer <= 0)
                {
                    Destroy(gameObject);
                }
                else
                {
                    timer -= Time.fixedDeltaTime;
                }
            }
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.layer == 8)
        {
            if (!grounded)
            {
                psSparks.Play();
                sor.Play();
                grounded = true;
            }
        }
        if (col.gameObject.tag == "deathmiddle")
        {
            if (!dead)
            {
                rb.isKinematic = true;
                colPol.enabled = false;
                animpack.SetActive(false);
                sor.Stop();
                psGears.Play();
                Aud.BigMeteoCollis(1.2f);
                Destroy(gameObject, 4);
                dead = true;
            }
        }
        if (col.gameObject.tag == "Player")
        {
            if (!invers)
            {
                scrGG.MechanoidDeath();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "hit1")
        {
            invers = true;
            rb.velocity = Vector2.zero;
            gameObject.layer = 0;
            Aud.EnemyDamage();
        }
    }
}
