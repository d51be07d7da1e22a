/*
 * Moves spidersparticles back and forth between its Awake position and the x of target, which is
 * read on each enable. isFacingLeft sets the sign of rb's x velocity while the y velocity is kept.
 * Flip toggles that flag and mirrors the scale when the object passes the bound ahead.
 */
using UnityEngine;

public class SpiderPart : MonoBehaviour
{
    public GameObject spidersparticles;
    public GameObject target;
    public Vector2 startpos;
    public float targetposX;
    public float startposX;
    /// <summary>
    /// Copy of the current x, refreshed each physics step.
    /// </summary>
    public float splocposx;
    public float speed;
    public bool isFacingLeft;
    public Rigidbody2D rb;

    void Awake()
    {
        startpos = spidersparticles.transform.position;
    }

    void OnEnable()
    {
        spidersparticles.transform.position = startpos;
        targetposX = target.transform.position.x;
        startposX = startpos.x;
    }

    private void Flip()
    {
        isFacingLeft = !isFacingLeft;

        Vector3 theScale = spidersparticles.transform.localScale;
        theScale.x *= -1;
        spidersparticles.transform.localScale = theScale;
    }

    void FixedUpdate()
    {
        splocposx = spidersparticles.transform.position.x;
        // The branch depends on which side of target the object is, and each check fires when the
        // bound in the facing direction is passed. For example, with start 10, target 0 and facing
        // left, it moves left until x drops below 0. There the else branch flips it, since x <=
        // 10, and it moves right until x reaches 10, where the first branch flips it back.
        if (spidersparticles.transform.position.x - targetposX > 0)
        {
            if (isFacingLeft)
            {
                rb.velocity = new Vector2(-speed, rb.velocity.y);

                if (spidersparticles.transform.position.x <= targetposX)
                {
                    Flip();
                }
            }
            else
            {
                rb.velocity = new Vector2(speed, rb.velocity.y);
                if (spidersparticles.transform.position.x >= startposX)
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

                if (spidersparticles.transform.position.x <= startposX)
                {
                    Flip();
                }
            }
            else
            {
                rb.velocity = new Vector2(speed, rb.velocity.y);
                if (spidersparticles.transform.position.x >= targetposX)
                {
                    Flip();
                }
            }
        }
    }
}
