/*
 * Rolls a saw with constant torque and horizontal force and destroys it eight seconds after
 * enable. A contact adds an upward push and a sound, then nosound blocks further bounces for 0.3
 * seconds.
 */
using UnityEngine;

public class SawJumping : MonoBehaviour
{
    public Rigidbody2D rb;

    public float xForce;
    public float yForce;

    public bool nosound;
    float timer;

    void OnEnable()
    {
        nosound = false;
        Destroy(gameObject, 8);
    }

    void FixedUpdate()
    {
        rb.AddTorque(100f);
        rb.AddForce(new Vector2(xForce, 0));
        if (timer <= 0 && nosound)
        {
            nosound = false;
        }
        else
        {
            timer -= Time.fixedDeltaTime;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (!nosound)
        {
            rb.AddForce(new Vector2(0, yForce));
            Aud.Stone();
            nosound = true;
            timer = 0.3f;
        }
    }
}
