/*
 * Plays the sound and starts a camera shake the first time a Player-tagged collider enters the
 * trigger; get blocks repeats until the next enable clears it.
 */
using UnityEngine;

public class ShakingLast : MonoBehaviour
{
    public AudioSource sor;

    public bool get;

    void OnEnable()
    {
        get = false;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (!get)
            {
                sor.Play();
                CameraShake.Shake(2f, 2.5f, CameraShake.ShakeMode.XY);
                get = true;
            }
        }
    }
}
