/*
 * Bounce pad that pushes a living player who touches it and plays its jump animation and sound.
 */
using UnityEngine;

public class Jumper : MonoBehaviour
{
    public Animator anim;
    public GGMovement ggmove;

    void Start()
    {
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && ggmove.health !=0 && !ggmove.dead)
        {
            Aud.Jumper(1f);

            anim.SetBool("jump", true);

            Rigidbody2D col_rb = col.gameObject.GetComponent<Rigidbody2D>();
            // The force opposes the vertical velocity and scales with it: falling at -5 gives an
            // upward force of 6000.
            col_rb.AddForce(new Vector2(0, -col_rb.velocity.y * 1200));
        }

    }

    public void SetJumpFalse()
    {
        anim.SetBool("jump", false);
    }
}
