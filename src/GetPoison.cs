/*
 * Advances the player's animator float "state" from 2 to 3, 4 to 5 or 6 to 7 when a Player-tagged
 * object touches it, showing a flash and playing a sound once. After a successful step the pickup
 * disables itself 0.5 seconds later. Any other state leaves the pickup untouched and active.
 */
using UnityEngine;

public class GetPoison : MonoBehaviour
{
    public Animator player;
    public GameObject gearFlash;
    bool get;
    float timer = 0.5f;

    void OnEnable()
    {
        timer = 0.5f;
        get = false;
    }
    void Update()
    {
        if (get)
        {
            if (timer <= 0)
            {
                gameObject.SetActive(false);
            }
            else
            {
                timer -= Time.deltaTime;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            float gearState = player.GetFloat("state");
            // gearState is read once, so only one step happens per touch; other states are ignored.
            if (gearState == 2f)
            {
                player.SetFloat("state", 3f);
                gearFlash.SetActive(true);
                if (!get)
                {
                    Aud.GetPoison();
                }
                get = true;
            }
            if (gearState == 4f)
            {
                player.SetFloat("state", 5f);
                gearFlash.SetActive(true);
                if (!get)
                {
                    Aud.GetPoison();
                }
                get = true;
            }
            if (gearState == 6f)
            {
                player.SetFloat("state", 7f);
                gearFlash.SetActive(true);
                if (!get)
                {
                    Aud.GetPoison();
                }
                get = true;
            }
        }
    }
}
