/*
 * Pushes a projectile once along its local left with force speedFly, then destroys it after two
 * seconds.
 */
using UnityEngine;

public class DroticFly : MonoBehaviour
{
    public Rigidbody2D rb;
    public float speedFly;

    void Start()
    {
        rb.AddRelativeForce(new Vector2(-speedFly, 0f));
        Destroy(gameObject, 2f);
    }


}
