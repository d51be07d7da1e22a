/*
 * Plays its sound once when a "Player"-tagged collider enters; re-enabling clears fired so it can
 * play again.
 */
using UnityEngine;

public class LauncherForHu : MonoBehaviour
{
    public AudioSource sor;
    public bool fired;

    void OnEnable()
    {
        fired = false;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" && !fired)
        {
            sor.Play();
            fired = true;
        }
    }
}
