/*
 * Flies a rocket in three phases. It spins by torque until tilted into a window, then thrusts
 * along local -x until it passes hunahpu's x, then snaps to 90 degrees, stops and thrusts with
 * speed2. Hitting layer 8 or the player explodes it, and fired ends all steering.
 */
using UnityEngine;

public class RocketSimple : MonoBehaviour
{
    public GameObject hunahpu;
    public GameObject light;

    public GGMovement scrGG;

    public bool gettarget;
    public bool fired;
    public bool getrot;

    public float tor;
    public float speed;
    public float speed2;

    public Rigidbody2D rb;

    public ParticleSystem psexp;
    public ParticleSystem psforce;
    public ParticleSystem psbackfire;
    public BoxCollider2D colbox;
    public SpriteRenderer spren;

    void OnEnable()
    {
        gettarget = false;
        rb.AddRelativeForce(new Vector2(-1000, 0));
    }

    void FixedUpdate()
    {
        if (!fired)
        {
            if (!gettarget)
            {
                if (!getrot)
                {
                    rb.AddTorque(tor);
                    // eulerAngles.z runs from 0 to 360, so the spin stops only once the angle
                    // lands between 20 and just under 50; a tilt of -5 reads as 355 and keeps
                    // spinning.
                    if (transform.rotation.eulerAngles.z >= 20)
                    {
                        if (transform.rotation.eulerAngles.z < 50)
                        {
                            rb.angularVelocity = 0;
                            getrot = true;
                        }
                    }
                }

                rb.AddRelativeForce(new Vector2(-speed, 0));
                if (transform.position.x <= hunahpu.transform.position.x)
                {
                    // At 90 degrees the local -x thrust axis points down, so the speed2 thrust
                    // drives the rocket straight downward.
                    transform.rotation = Quaternion.Euler(0, 0, 90);
                    rb.velocity = Vector2.zero;
                    rb.angularVelocity = 0;
                    psforce.Play();
                    gettarget = true;
                }
            }
            else
            {
                rb.AddRelativeForce(new Vector2(-speed2, 0));
            }
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.layer == 8)
        {
            Explode();
        }
        if (col.gameObject.tag == "Player")
        {
            scrGG.MechanoidDeath();
            Explode();
        }
    }

    public void Explode()
    {
        CameraShake.Shake(0.5f, 0.8f, CameraShake.ShakeMode.XY);
        Aud.BigMeteoCollis(1.2f);
        colbox.enabled = false;
        rb.isKinematic = true;
        psexp.Play();
        psbackfire.Stop();
        fired = true;
        spren.enabled = false;
        light.SetActive(false);
        Destroy(gameObject, 2);
    }
}
