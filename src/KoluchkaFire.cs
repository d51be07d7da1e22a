/*
 * Every timer seconds, shows all pins and plays effects if the player is alive and within dist.
 * Enabling the object hides the pins and restarts the countdown.
 */
using UnityEngine;

public class KoluchkaFire : MonoBehaviour
{
    public GameObject player;
    public GGMovement ggscr;
    public GameObject[] pins;
    public float timer;
    public float vol;
    public float dist;
    private float _timer;
    public ParticleSystem ps;

    public AudioSource source;
    public AudioClip shoot;

    void OnEnable()
    {

        for (int i = 0; i < pins.Length; i++)
        {
            // Null entries in pins are skipped here and in Fire.
            if (pins[i] != null)
            {
                pins[i].SetActive(false);
            }

        }
        _timer = timer;
    }
    void Update()
    {
        if( _timer <= 0)
        {
            Fire();
        }
        else
        {
            _timer -= Time.deltaTime;
        }
    }
    void Fire()
    {
        
        if ((Vector2.Distance(transform.position, player.transform.position) < dist) && !ggscr.dead)
        {
            for (int i = 0; i < pins.Length; i++)
            {
                if (pins[i] != null)
                {
                    pins[i].SetActive(true);
                }
            }
            ps.Play();
            source.PlayOneShot(shoot, vol);
        }
        // The countdown restarts whether or not it fired, so the range check repeats every timer
        // seconds.
        _timer = timer;
    }
}
