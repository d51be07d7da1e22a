/*
 * A single tube the player pumps by touching it. Each touch plays its sound, animation and
 * particles and reports num to the Tube sequence. It then ignores the player for 0.5 seconds,
 * counted down in Update, before it accepts another touch.
 */
using UnityEngine;

public class TubeSingle : MonoBehaviour
{
    public bool ready = true;
    public Animator anim;
    public AudioSource sor;
    public ParticleSystem ps;
    /// <summary>
    /// Remaining cooldown in seconds, only counted down while ready is false.
    /// </summary>
    float t;
    public Tube tube;
    public int num;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player" && ready == true)
        {
            sor.Play();
            anim.Play("tubepump");
            ps.Play();
            t = 0.5f;
            tube.Collection(num);
            ready = false;
        }
    }

    /// <summary>
    /// Ends the cooldown at once from outside, without waiting for the timer.
    /// </summary>
    public void SetReady()
    {
        ready = true;
    }

    private void Update()
    {
        if(ready == false)
        {
            if(t <= 0)
            {
                ready = true;
            }
            else
            {
                t -= Time.deltaTime;
            }
        }
    }
}
