/*
 * Bounces the player with a force against its vertical velocity: a player falling at -10 with
 * jumpforce 50 gets an upward force of 500.
 */
using UnityEngine;

public class SpiderJumperAss : MonoBehaviour
{
    public float jumpforce;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            Aud.Jumper(1);
            Rigidbody2D rb = col.gameObject.GetComponent<Rigidbody2D>();
            rb.AddForce(new Vector2(0, -rb.velocity.y * jumpforce));
        }
    }
}
