/*
 * Hides the three ray objects on enable. The first player contact with the trigger plays the
 * escape animation and shows one ray, and get blocks repeats until the next enable.
 */
using UnityEngine;

public class MechEscape : MonoBehaviour
{
    public GameObject hun;
    public GameObject ray, rayray, rayLittle;
    public Animator anim;
    public bool get;

    private void OnEnable()
    {
        get = false;
            ray.SetActive(false);
            rayray.SetActive(false);
            rayLittle.SetActive(false);

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject == hun && !get)
        {
            anim.Play("MechEscape");
            ray.SetActive(true);
            get = true;
        }
    }

}
