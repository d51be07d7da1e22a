/*
 * Homing skull projectile. On enable it is shown, pushed along its local negative x axis and its
 * fire effect starts. Each physics step then keeps pushing it that way while turning it toward a
 * point above the player. After timer seconds, gravity switches on and steering stops. Touching
 * the player or a layer 8 object ends the flight, hides the skull, shows the spear object and
 * plays the explosion.
 */
using UnityEngine;

public class AhScull : MonoBehaviour
{
    public ParticleSystem psExp;
    public ParticleSystem psFire;
    public Rigidbody2D rb;
    public CircleCollider2D circcol;

    public float timer;
    public float startForce;
    public float force;
    float _timer;

    public GameObject spear;
    public GameObject player;

    bool fly;
    Vector2 _direction;
    Vector2 _plaerPosition;
    float _angle;
    public SpriteRenderer spren;
    public AudioSource sor;
    public AudioClip clip1;
    public AudioClip clip2;


    void Awake()
    {
    }
    private void OnEnable()
    {
        spren.enabled = true;
        spear.SetActive(false);
        fly = true;
        rb.isKinematic = false;
        // Gravity stays off during the powered phase so the skull flies straight at its target;
        // FixedUpdate turns it on when the timer runs out.
        rb.gravityScale = 0;
        circcol.enabled = true;
        psFire.Play();
        rb.AddRelativeForce(new Vector2(-startForce, 0));
        sor.PlayOneShot(clip1);
        _timer = timer;
    }
    private void FixedUpdate()
    {
        if (fly)
        {
            if (_timer <= 0)
            {
                rb.gravityScale = 1;
                fly = false;
            }
            else
            {
                // Inside FixedUpdate, Time.deltaTime gives the fixed step length, so this counts
                // seconds of flight.
                _timer -= Time.deltaTime;
            }

            rb.AddRelativeForce(new Vector2(-force, 0));

            _plaerPosition =  player.transform.position + new Vector3(0,1.5f,0);
            _direction = (_plaerPosition - (Vector2)transform.position).normalized;
            // The skull's front is its local negative x axis, so 180 degrees is added to point
            // that side at the target; a target straight to the right gives atan2 of 0 and an
            // angle of 180.
            _angle = Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg + 180;
            transform.rotation = Quaternion.AngleAxis(_angle, Vector3.forward);
        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "Player" || col.gameObject.layer == 8)
        {
            spren.enabled = false;
            spear.SetActive(true);
            psExp.Play();
            psFire.Stop();
            rb.isKinematic = true;
            circcol.enabled = false;
            fly = false;
            sor.PlayOneShot(clip2);
        }
    }
}
