/*
 * A platform that falls timer seconds after the player lands on it, then returns to its start one
 * second later with an appear effect and waits for the next landing. count starts the countdown,
 * fall marks the falling phase, and _timer holds both waits in turn.
 */
using UnityEngine;

public class fallingRock : MonoBehaviour
{
    public BoxCollider2D boxcol;
    public bool count;
    public bool fall;
    public Vector2 startpos;
    public Rigidbody2D rb;
    public float timer;
    public float _timer;
    public ParticleSystem appear;

    void Start()
    {
        // Stored as a local position in Start; OnEnable resets the collider, physics and timer but
        // not the position.
        startpos = gameObject.transform.localPosition;
    }
    void OnEnable()
    {
        boxcol.enabled = true;
        rb.isKinematic = true;
        _timer = timer;
        fall = false;

    }
    void Update()
    {
        if (!fall && count)
        {
            if (_timer <= 0f)
            {
                // With kinematic off, physics drops the platform, and with its collider off it no
                // longer holds anything up.
                rb.isKinematic = false;
                boxcol.enabled = false;
                Aud.FallPlatform(.6f);
                fall = true;
                // For example, with a timer of 2 the platform falls 2 seconds after landing and
                // returns 1 second later.
                _timer = 1f;
            }
            else
            {
                _timer -= Time.deltaTime;
            }
        }
        if (fall)
        {
            if (_timer <= 0f)
            {
                transform.localPosition = startpos;
                transform.rotation = Quaternion.identity;
                rb.velocity = Vector2.zero;
                appear.Play();
                Aud.Appear();
                rb.isKinematic = true;
                boxcol.enabled = true;
                fall = false;
                // count is cleared here, so the next fall needs a new landing.
                count = false;
                _timer = timer;
            }
            else
            {
                _timer -= Time.deltaTime;
            }
        }

    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            count = true;
        }
    }
    private void OnCollisionExit2D(Collision2D coll)
    {
    }
}
