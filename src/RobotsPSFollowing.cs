/*
 * Moves toward a point 15 units above hunahpu at speed units per second while the player lives and
 * its local x stays below rightlim; re-enabling returns it to the position captured in Awake.
 */
using UnityEngine;

public class RobotsPSFollowing : MonoBehaviour
{
    public float speed;
    public float rightlim;
    Vector2 startpos;
    public GameObject hunahpu;
    public GGMovement scrGG;

    void Awake()
    {
        startpos = transform.position;
    }

    void OnEnable()
    {
        transform.position = startpos;
    }

    void FixedUpdate()
    {
        if (!scrGG.dead)
        {
            if (transform.localPosition.x < rightlim)
            {
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(hunahpu.transform.position.x, hunahpu.transform.position.y + 15, hunahpu.transform.position.z), speed * Time.fixedDeltaTime);
            }
        }
    }
}
