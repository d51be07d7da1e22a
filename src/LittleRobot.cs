/*
 * Patrol robot that shoots at hunahpu. While running, it walks between startposX and startposX +
 * distX in local x and flips at each end. Within distForFire of hunahpu it stops, turns to face
 * it, aims the hand and fires lasers at random intervals; beyond that distance it walks again. A
 * "hit5" object reaching it by trigger or by collision kills it once: physics and the body are
 * turned off, flagscr is told an enemy is gone, and predator robots are destroyed after 4 s.
 * OnEnable restores the position and the living state.
 */
using UnityEngine;

public class LittleRobot : MonoBehaviour
{
    public GameObject hunahpu;
    public GameObject hand;
    public GameObject laserpref, fullrobot;
    public Transform laserInstPos;
    Vector2 _direction; 
    Transform _transform;
    float _angle;
    public float distForFire, timer, distX, targetposX, speed, startposX;
    float _timer; public Vector2 startpos;
    public bool live, run, isFacingLeft;
    public Animator anim;   
    public Transform enpPos;
    public PolygonCollider2D polCol;
    public Rigidbody2D rb;
    public Flag flagscr;
    public ParticleSystem ps;
    public Camera currentCamera;
    public bool predator;

    private void Awake()
    {
        _transform = hand.transform;
        if (!currentCamera)
        {
            currentCamera = Camera.main;
        }
        // World position captured once, so OnEnable can put the robot back.
        startpos = transform.position;
    }


    void OnEnable()
    {
        transform.position = startpos;
        fullrobot.SetActive(true);
        anim.enabled = true;
        anim.SetBool("run", true);
        run = true;
        live = true;
        rb.isKinematic = false;
        polCol.enabled = true;
        // The patrol bounds are read from the local position after the reset above.
        startposX = gameObject.transform.localPosition.x;
        targetposX = gameObject.transform.localPosition.x + distX;
        // The first shot comes 1 s after the robot first stops near the player.
        _timer = 1f;
    }

    private void FixedUpdate()
    {
        if (live)
        {
            // At a distance exactly equal to distForFire neither branch runs, so the current mode
            // is kept.
            if (Vector2.Distance(transform.position, hunahpu.transform.position) < distForFire && run)
            {
                rb.velocity = Vector2.zero;
                anim.SetBool("run", false);
                run = false;
            }
            if (Vector2.Distance(transform.position, hunahpu.transform.position) > distForFire && !run)
            {
                anim.SetBool("run", true);
                run = true;
            }

            if (!run)
            {
                if (_timer <= 0)
                {
                    Fire();
                }
                else
                {
                    // The countdown only runs while stopped, and walking away does not reset it.
                    _timer -= Time.fixedDeltaTime;
                }
                
                if (isFacingLeft)
                {
                    if (transform.position.x < hunahpu.transform.position.x)
                    {
                        Flip();
                    }
                    _direction = ((Vector2)hunahpu.transform.position - (Vector2)_transform.position).normalized;
                    // For example, with the target directly left the direction is (-1, 0) and
                    // Atan2 gives 180; subtracting 180 leaves 0.
                    _angle = Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg -180;
                    _transform.rotation = Quaternion.AngleAxis(_angle, Vector3.forward);
                }
                else
                {
                    if (transform.position.x > hunahpu.transform.position.x)
                    {
                        Flip();
                    }
                    _direction = ((Vector2)hunahpu.transform.position - (Vector2)_transform.position).normalized;
                    _angle = Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg;
                    // For example, a target up and to the right at 45 degrees gives a rotation of
                    // -45.
                    _transform.rotation = Quaternion.AngleAxis(-_angle, Vector3.forward);
                }
            }

        }
        if (live && run)
        {
            // The sign of distX decides which end is the left one. For example, with startposX 5
            // and distX -4 the target is 1: the robot walks left to 1 or below, flips, then walks
            // right to 5.
            if (distX < 0)
            {
                if (isFacingLeft)
                {
                    // Only x is overwritten, so gravity keeps acting on y.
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

    public void Fire()
    {
        GameObject laser = Instantiate(laserpref, laserInstPos.transform.position, Quaternion.identity);
        if (isFacingLeft)
        {            
            // The bolt is pushed along its local negative x, which at rotation a points toward a +
            // 180. Here that is the aimed angle, and the +180 in the other branch gives the same
            // result, so either way the bolt heads toward hunahpu as last aimed.
            laser.transform.rotation = Quaternion.AngleAxis(_angle, Vector3.forward);
        }
        else
        {
            laser.transform.rotation = Quaternion.AngleAxis(_angle+180, Vector3.forward);
        }        
        laser.SetActive(true);        
        // For example, timer 3 gives the next shot between 1.5 and 4.5 s. A timer below 1.5 can
        // give a negative value, which fires on the next step.
        _timer = Random.Range(timer - 1.5f, timer + 1.5f);
    }

    void Death()
    {
        ps.Play();
        // Kinematic with the collider off, the body no longer reacts to physics.
        rb.isKinematic = true;
        polCol.enabled = false;
        Aud.BigMeteoCollis(1.2f);
        anim.enabled = false;
        fullrobot.SetActive(false);
        live = false;
        // The live guard in both hit handlers makes this run once per life.
        flagscr.MinusEnemy();
        if (predator)
        {
            Destroy(gameObject, 4f);
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "hit5" && live)
        {
            Death();
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "hit5" && live)
        {
            Death();
        }
    }

    /// <summary>
    /// Negating the x scale mirrors the robot and all its children.
    /// </summary>
    void Flip()
    {
        isFacingLeft = !isFacingLeft;

        Vector3 scaler = transform.localScale;
        scaler.x *= -1;
        transform.localScale = scaler;
    }
}
