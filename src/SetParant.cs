/*
 * Makes the Player a child of this object while they touch, so the player is carried along with
 * it, and detaches them when they separate.
 */
using UnityEngine;

public class SetParant : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            col.transform.SetParent(transform);
        }
    }

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.transform.SetParent(null);
        }
    }
}
