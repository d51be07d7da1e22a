/*
 * Moves a platform back and forth along its local x between two offsets from its starting
 * position, reversing at each end. The start direction and speed can be randomised once at Start.
 * A touching "Player" is parented to the platform so it rides along, and anything whose collision
 * ends is unparented.
 */
using UnityEngine;

public class HorizontalMovingPlat : MonoBehaviour
{
    public float startPoint;
    public float leftPoint;
    public float rightPoint;
    public float speed;
    private float _rightPoint;
    private float _leftPoint;
    public bool left;
    public bool randomDir;
    public bool randomSpeed;
    public Rigidbody2D rb;
    public GGMovement ggscr;
    // Start is called before the first frame update
    void Start()
    {
        // leftPoint and rightPoint are offsets from the start, e.g. start 5, leftPoint -3,
        // rightPoint 3 gives a range of 2 to 8.
        startPoint = this.transform.localPosition.x;
        _leftPoint = startPoint + leftPoint;
        _rightPoint = startPoint + rightPoint;

        if(randomDir == true)
        {
            int rndm = UnityEngine.Random.Range(0, 2);
            if (rndm == 0)
            {
                left = false;
            }
            else
            {
                left = true;
            }
        }

        if(randomSpeed == true)
        {
            // Adds between 0 and 1.8 to the configured speed.
            speed += UnityEngine.Random.Range(0f, 1.8f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (left == true)
        {
            // MoveTowards never overshoots, so x lands exactly on the end point and the <= check
            // reverses direction there.
            this.transform.localPosition = Vector2.MoveTowards(this.transform.localPosition, new Vector2(_leftPoint, this.transform.localPosition.y), Time.deltaTime * speed);
            if (this.transform.localPosition.x <= _leftPoint)
            {
                left = false;
            }
        }
        else
        {
            this.transform.localPosition = Vector2.MoveTowards(this.transform.localPosition, new Vector2(_rightPoint, this.transform.localPosition.y), Time.deltaTime * speed);
            if (this.transform.localPosition.x >= _rightPoint)
            {
                left = true;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            coll.transform.SetParent(this.transform);
        }
    }

    private void OnCollisionExit2D(Collision2D coll)
    {
        // Runs for any tag, so any object leaving contact is detached from its parent.
        coll.transform.SetParent(null);
    }
}
