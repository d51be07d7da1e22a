/*
 * Holds the animator's "stop" flag true except while a Player-tagged collider is inside this
 * trigger, and sets it true again on each enable.
 */
using UnityEngine;

public class SpiderDown : MonoBehaviour
{
    public Animator anim;

    void OnEnable()
    {
        if (!anim.GetBool("stop"))
        {
            anim.SetBool("stop", true);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            anim.SetBool("stop", false);
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            anim.SetBool("stop", true);
        }
    }
}
