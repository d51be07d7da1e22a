/*
 * Rocket launcher that is activated when the player object enters its trigger. After a 2-second
 * delay it fires every 0.3 to 0.8 seconds until the player's movement script reports dead. Each
 * shot spawns a rocket rotated -90 degrees at the prefab's own height. Its x is random between the
 * two limits while the player is left of the right limit, and random in a window around the player
 * otherwise.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public GameObject hun;
    public Animator anim;
    public bool alert;
    public bool startfire;
    public float timer;
    public ParticleSystem ps;
    public GameObject rocketPref;
    public GameObject rockFlashLight;
    public Transform leftLim, rightLim;
    public GGMovement scrGG;
    public AudioSource sor;
    public AudioClip clMech, clFire;

    private void OnEnable()
    {
        alert = false;
        startfire = false;
        // Used first as the start-up delay and then as the time between shots.
        timer = 2f;
        rockFlashLight.SetActive(false);
        sor.Stop();
    }

    /// <summary>
    /// When the delay runs out, startfire switches on. The timer is still at or below zero, so the
    /// first shot comes on the next frame.
    /// </summary>
    private void Update()
    {
        if(alert == true && scrGG.dead == false)
        {
            if(startfire == false)
            {
                if(timer <= 0)
                {
                    startfire = true;
                }
                else
                {
                    timer -= Time.deltaTime;
                }
            }
            else
            {
                // Each Fire call sets a new positive timer, so shots follow one another at the
                // drawn intervals.
                if(timer <= 0)
                {
                    Fire();
                }
                else
                {
                    timer -= Time.deltaTime;
                }
            }
            
        }
    }

    public void Fire()
    {
        // The muzzle flash and fire sound only play while the player's x is less than 50 units
        // past the weapon's x. The rocket spawns in either case.
        if (hun.transform.position.x < transform.position.x + 50)
        {
            ps.Play();
            rockFlashLight.SetActive(true);
            sor.PlayOneShot(clFire, 0.8f);
        }

        if (hun.transform.position.x < rightLim.position.x)
        {
            GameObject g = Instantiate(rocketPref, new Vector2(Random.Range(leftLim.position.x, rightLim.position.x), rocketPref.transform.position.y), Quaternion.Euler(0, 0, -90));
            g.SetActive(true);
        }
        else
        {
            // The window runs from 10 units behind the player to 25 units ahead. For example, a
            // player at x 100 gets a rocket between 90 and 125.
            GameObject g = Instantiate(rocketPref, new Vector2(Random.Range(hun.transform.position.x - 10, hun.transform.position.x + 25), rocketPref.transform.position.y), Quaternion.Euler(0, 0, -90));
            g.SetActive(true);
        }
        timer = Random.Range(0.3f, 0.8f);
    }

    /// <summary>
    /// Entering again replays the raise animation and sound, but the timer is not reset.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject == hun)
        {
            anim.Play("WeaponRocketUp");
            sor.PlayOneShot(clMech, 0.5f);
            alert = true;
        }
    }
}
