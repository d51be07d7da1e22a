/*
 * A falling snowball that turns into a static mound with one of eight random sprites when it
 * touches layer 8. A "hit2" or "hit3" trigger then clears the mound. While falling, the circle
 * collider and ball object are active. Landing makes the body kinematic, swaps to the box collider
 * and mount, and plays particles and a sound. OnEnable restores the falling state.
 */
using UnityEngine;

public class SnowBallWinter : MonoBehaviour
{
    public GameObject ball;
    public GameObject mount;
    public SpriteRenderer spren;

    public Sprite  spr1,
                    spr2,
                    spr3,
                    spr4,
                    spr5,
                    spr6,
                    spr7,
                    spr8;

    public CircleCollider2D circcol;
    public BoxCollider2D boxcol;
    public Rigidbody2D rb;
    public ParticleSystem ps;

    void Awake()
    {
    }

    void OnEnable()
    {
        ball.SetActive(true);
        mount.SetActive(false);
        rb.isKinematic = false;
        circcol.enabled = true;
        boxcol.enabled = false;
        Aud.RockSwish(1f);
    }

    void Update()
    {
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.layer == 8)
        {
            gameObject.tag = "Untagged";
            rb.isKinematic = true;
            mount.SetActive(true);
            circcol.enabled = false;
            boxcol.enabled = true;
            // Integer Random.Range excludes its upper bound, so x is 1 to 8 and exactly one case
            // matches.
            int x = Random.Range(1, 9);
            switch (x)
            {
                case 1:
                    spren.sprite = spr1;
                    break;
                case 2:
                    spren.sprite = spr2;
                    break;
                case 3:
                    spren.sprite = spr3;
                    break;
                case 4:
                    spren.sprite = spr4;
                    break;
                case 5:
                    spren.sprite = spr5;
                    break;
                case 6:
                    spren.sprite = spr6;
                    break;
                case 7:
                    spren.sprite = spr7;
                    break;
                case 8:
                    spren.sprite = spr8;
                    break;
            }
            ball.SetActive(false);
            ps.Play();
            Aud.MeteorExp();
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Clearing the mound disables only the box collider and the mount; the body stays
        // kinematic until the next OnEnable.
        if(col.gameObject.tag == "hit2" || col.gameObject.tag == "hit3")
        {
            boxcol.enabled = false;
            mount.SetActive(false);
            ps.Play();
            Aud.Roots(0.5f);
        }
    }
}
