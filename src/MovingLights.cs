/*
 * Watches for the object hun inside a trigger. While hun stays in it unshadowed, timer counts down
 * from timeToattack; at zero, Alert stops the animator and calls crowd.Alert, and catched makes
 * this happen once. AlertOff runs on enable; it restores the animation and resets the timer and
 * flags.
 */
using UnityEngine;

public class MovingLights : MonoBehaviour
{
    public GGMovement scrgg;

    public Animator anim;

    public bool alert;

    public bool catched;

    public float timeToattack;
    public float timer;

    public GameObject hun;
    public GameObject lightalert;

    public Crowd crowd;

    private void OnEnable()
    {
        AlertOff();
    }

    private void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject == hun)
        {
            alert = true;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject == hun)
        {
            if (alert &&!scrgg.shadowed && !catched)
            {
                if (lightalert.activeInHierarchy == false)
                {
                    lightalert.SetActive(true);
                }
                if (timer <= 0)
                {
                    Alert();
                    catched = true;
                }
                else
                {
                    timer -= Time.deltaTime;
                }
            }
        }

        
    }

    /// <summary>
    /// Leaving clears alert and the warning light but not timer. Time already spent in the light
    /// therefore counts toward the next entry, until AlertOff resets it.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject == hun)
        {
            alert = false;
            lightalert.SetActive(false);
        }
    }

    public void Alert()
    {
        anim.enabled = false;
        crowd.Alert();
    }

    public void AlertOff()
    {
        lightalert.SetActive(false);
        anim.enabled = true;
        anim.Play("LightStolb");
        alert = false;
        timer = timeToattack;
        catched = false;
    }
}
