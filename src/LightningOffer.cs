/*
 * Once gg enters the trigger, turns off the four lights l1 to l4 in order, one every 0.5 s, with a
 * click, then stops. OnEnable relights them all.
 */
using UnityEngine;

public class LightningOffer : MonoBehaviour
{
    public GameObject gg;
    public GameObject l1, l2, l3, l4;

    float timer;
    bool off, stop;

    int num;

    public AudioSource sor;
    public AudioClip cloff;

    private void OnEnable()
    {
        sor.Stop();
        l1.SetActive(true);
        l2.SetActive(true);
        l3.SetActive(true);
        l4.SetActive(true);
        // The timer is not reset here. After an earlier run it still holds 0.5, so the first light
        // goes out about 0.5 s after entry rather than on the next frame.
        num = 0;
        off = false;
        stop = false;
    }

    void Update()
    {
        if (off && !stop)
        {
            if (timer <= 0)
            {
                Offer();
                // Timeline from a zero timer: l1 goes out at entry, l2 at 0.5 s, l3 at 1.0 s and
                // l4 at 1.5 s.
                timer = 0.5f;
            }
            else
            {
                timer -= Time.deltaTime;
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject == gg)
        {
           
            // Re-entering while the sequence is running changes nothing.
            off = true;
        }

    }

    public void Offer()
    {
        // Once num passes 3 no case matches, and stop keeps Update from calling this again.
        switch (num) {
            case 0:
                sor.PlayOneShot(cloff, 0.5f);
                l1.SetActive(false);
                num++;
                break;
            case 1:
                sor.PlayOneShot(cloff, 0.5f);
                l2.SetActive(false);
                num++;
                break;
            case 2:
                sor.PlayOneShot(cloff, 0.5f);
                l3.SetActive(false);
                num++;
                break;
            case 3:
                sor.PlayOneShot(cloff, 0.5f);
                l4.SetActive(false);
                num++;
                stop = true;
                break;

        }
    }
}
