/*
 * Moves an object right at speed units per second once anything first collides with it, and pauses
 * while the player is dead. Enabling puts it back at its Awake position and stops it again.
 */
using UnityEngine;

public class CloudMoving : MonoBehaviour
{
    public GameObject gg;
    public float speed;
    public Vector2 startPos;
    public GGMovement ggmove;
    public bool move;

    private void Awake()
    {
        startPos = transform.position;
    }
    void OnEnable()
    {
        move = false;
        transform.position = startPos;
    }
    void Update()
    {
        if (!ggmove.dead && move)
        {
            transform.Translate(Vector3.right * Time.deltaTime * speed);
        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (!move)
        {
            move = true;
        }
    }
    void OnCollisionExit2D(Collision2D col)
    {

    }
}
