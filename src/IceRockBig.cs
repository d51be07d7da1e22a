/*
 * A rock that drops once when the player comes near and stops when it hits layer 8. Enabling the
 * object puts it back at the position recorded in Awake.
 */
using UnityEngine;

public class IceRockBig : MonoBehaviour
{
    public Rigidbody2D rb;
    public GameObject pick;
    public GameObject player;
    public ParticleSystem ps;

    public bool shooted;

    public float force;
    public Vector2 startpos;
    public float dist;

    public AudioSource source;
    public AudioClip fire;
    public AudioClip brake;

    void Awake()
    {
        startpos = transform.position;
    }
    void OnEnable()
    {
        transform.position = startpos;
        shooted = false;
        pick.SetActive(true);
        rb.isKinematic = true;
    }

    void Update()
    {
        // This is a signed distance, rock x minus player x, so the rock also drops once the player
        // is past it; shooted limits Fire to a single call.
        float _dist = transform.position.x - player.transform.position.x ;
        if (_dist < dist)
        {
            if (!shooted)
            {
                Fire();
            }
        }
    }


    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.layer == 8)
        {
            rb.velocity = Vector2.zero;
            rb.isKinematic = true;
            pick.SetActive(false);
            ps.Play();
            source.PlayOneShot(brake);
        }
    }
    void Fire()
    {
        rb.isKinematic = false;
        // The force is applied along the body's own down direction.
        rb.AddRelativeForce(Vector2.down * force);
        source.PlayOneShot(fire, 0.75f);
        shooted = true;
    }

}
