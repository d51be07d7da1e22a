/*
 * Plays the "2 post APPEAR" animation and clip the first time a Player-tagged collider enters
 * after each enable. appeared blocks repeats until OnEnable clears it and hides animmm.
 */
using UnityEngine;

public class PostAppear : MonoBehaviour
{
    public Animator anim;

    public bool appeared;

    public AudioClip clip;
    public AudioSource source;

    public GameObject post;
    public GameObject animmm;

    private void OnEnable()
    {
        appeared = false;
        animmm.SetActive(false);
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (!appeared)
            {
                anim.Play("2 post APPEAR");
                source.PlayOneShot(clip);
                appeared = true;
            }
        }
    }
}
