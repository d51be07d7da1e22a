/*
 * Flying enemy. Each physics step it turns to face hunahpu and pushes itself toward it with a
 * constant force, until it dies or ggscr reports the player dead. A "hit5" trigger kills it: the
 * collider and physics go off, the body hides, the flag loses one enemy, the explosion plays and
 * the object is destroyed three seconds later. OnEnable restores the start position and the live
 * state.
 */
using UnityEngine;

public class FlyRobotPredator : MonoBehaviour {

    public GameObject body;
    public GameObject hunahpu;
    public GGMovement ggscr;
    public Flag flagscr;
    public Rigidbody2D rb;
    public bool isFacingLeft;
    public bool dead;
    public float force;
    public ParticleSystem psExplode;
    public CircleCollider2D col;

    private Vector2 startpos;

    private void Awake()
    {
        startpos = transform.position;
    }

    private void OnEnable()
    {
        rb.isKinematic = false;
        body.SetActive(true);
        dead = false;
        col.enabled = true;
        transform.position = startpos;
    }

    void Death()
    {
        Aud.BigMeteoCollis(1.2f);
        col.enabled = false;
        rb.isKinematic = true;
        body.SetActive(false);
        dead = true;
        flagscr.MinusEnemy();
        psExplode.Play();
        Destroy(gameObject, 3.0f);
    }

	void FixedUpdate()
    {
        if (hunahpu.transform.position.x > transform.position.x && isFacingLeft == true)
        {
            Flip();
        }
        if (hunahpu.transform.position.x < transform.position.x && isFacingLeft == false)
        {
            Flip();
        }
        if (dead == false && ggscr.dead == false)
        {
            // This vector points from hunahpu to the robot, so negating it pushes toward hunahpu.
            // With the robot at (5,0) and hunahpu at (0,0), the force is (-force, 0).
            Vector2 forceDirection = (Vector2)rb.transform.position - (Vector2)hunahpu.transform.position;
            rb.AddForceAtPosition(-forceDirection.normalized * force, transform.position);
        }
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "hit5")
        {
            Death();
        }
    }

    void Flip()
    {
        isFacingLeft = !isFacingLeft;
        Vector3 dirScale = transform.localScale;
        dirScale.x *= -1;
        transform.localScale = dirScale;
    }

}
