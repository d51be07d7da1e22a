/*
 * Drives a homing rocket: OnEnable gives it a launch push, and FixedUpdate thrusts along its local
 * -x axis while turning that axis toward hunahpu. A "hit1" trigger switches it to inverse mode,
 * where it stops and then chases mech. Any collision explodes it, and Player contact kills the
 * player first. Explode sets fired, which ends all steering.
 */
using UnityEngine;

public class RocketBig : MonoBehaviour
{
    public GameObject hunahpu;
    public GameObject light;
    public GameObject mech;

    public GGMovement scrGG;

    public bool inverse;
    public bool fired;

    public float speed;
    public float speed2;
    public float rotationSpeed;

    public Rigidbody2D rb;

    public ParticleSystem psexp;
    public ParticleSystem psbackfire;
    public ParticleSystem psInverse;
    public BoxCollider2D colbox;
    public SpriteRenderer spren;
    public AudioSource sor;

    void OnEnable()
    {
        rb.AddRelativeForce(new Vector2(-6000, 0));
        sor.Play();
    }

    void FixedUpdate()
    {
        if (!fired)
        {
            if (!inverse)
            {
                rb.AddRelativeForce(new Vector2(-speed, 0));

                Vector2 direction = (hunahpu.transform.position - transform.position).normalized;
                // Adding 180 makes local -x, the thrust axis, face the target. A target straight
                // left gives Atan2 of 180, plus 180 is 360, so there is no rotation; a target
                // straight up gives 270, which turns -x upward.
                float rotateAmount = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 180;
                Quaternion rotation = Quaternion.AngleAxis(rotateAmount, Vector3.forward);
                // Lerp by rotationSpeed eases the turn over several steps, while the inverse
                // branch snaps straight to the target angle.
                transform.rotation = Quaternion.Lerp(transform.rotation, rotation, rotationSpeed);
            }
            else
            {
                rb.AddRelativeForce(new Vector2(-speed2, 0));

                Vector2 direction = (mech.transform.position - transform.position).normalized;
                float rotateAmount = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 180;
                transform.rotation = Quaternion.AngleAxis(rotateAmount, Vector3.forward);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "hit1")
        {
            inverse = true;
            psInverse.Play();
            gameObject.layer = 0;
            rb.velocity = Vector2.zero;
            rb.angularVelocity = 0;
            Aud.EnemyDamage();
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            scrGG.MechanoidDeath();
            Explode();
        }
        else
        {
            Explode();
        }
    }

    public void Explode()
    {
        CameraShake.Shake(0.5f, 0.8f, CameraShake.ShakeMode.XY);
        Aud.BigMeteoCollis(1.2f);
        sor.Stop();
        colbox.enabled = false;
        rb.isKinematic = true;
        psexp.Play();
        psbackfire.Stop();
        fired = true;
        spren.enabled = false;
        light.SetActive(false);
        // The two-second delay leaves time for the explosion particles, while the collider, sprite
        // and light are already off.
        Destroy(gameObject, 2);
    }
}
