/*
 * Tags the box "deathup" only while its speed on either axis is above that axis's limit, and
 * resets the tag to "Untagged" every frame otherwise.
 */
using UnityEngine;

public class KranBox : MonoBehaviour
{
    public Rigidbody2D rb;
    public Vector2 vel;
    public float xspeed, yspeed;

    private void OnEnable()
    {
        this.gameObject.tag = "Untagged";
    }

    void Update()
    {
        vel = rb.velocity;
        // For example, with xspeed 3 a velocity of (-4, 0) has an absolute x of 4, which is above
        // 3, so the box is tagged.
        if (Mathf.Abs(vel.x) > xspeed)
        {
            this.gameObject.tag = "deathup";
        }
        else
        {
            if (Mathf.Abs(vel.y) > yspeed)
            {
                this.gameObject.tag = "deathup";
            }
            else
                this.gameObject.tag = "Untagged";
        }
    }
}
