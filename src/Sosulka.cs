/*
 * A hanging icicle that starts falling once the player is past it or within 2 units to its left.
 * On its first layer 8 collision it breaks into ten pieces. Explode activates each piece,
 * unparents it and pushes it with a random force inside the xmin..xmax and ymin..ymax ranges, then
 * destroys the icicle. expno stops a second explosion.
 */
using UnityEngine;

public class Sosulka : MonoBehaviour
{
    public Rigidbody2D rb;

    public GameObject   part1,
                        part2,
                        part3,
                        part4,
                        part5,
                        part6,
                        part7,
                        part8,
                        part9,
                        part10;

    public Rigidbody2D  rbpart1,
                        rbpart2,
                        rbpart3,
                        rbpart4,
                        rbpart5,
                        rbpart6,
                        rbpart7,
                        rbpart8,
                        rbpart9,
                        rbpart10;

    public GameObject player;

    public float xmin;
    public float xmax;
    public float ymin;
    public float ymax;

    public bool expno;

    void Start()
    {
    }

    void Update()
    {
        // Example: an icicle at x 10 is released when the player reaches x 8. The check repeats
        // every frame, so the body stays non-kinematic afterwards.
        if (player.transform.position.x >= transform.position.x-2)
        {
            rb.isKinematic = false;
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.layer == 8 && !expno)
        {
            Explode();
            // Destroy is deferred to the end of the frame, so collisions later in the same frame
            // can still reach this check; expno keeps them from exploding the icicle again.
            expno = true;
        }
    }

    void Explode()
    {
        part1.SetActive(true);
        // Destroying an object also destroys its children, so each piece must be detached before
        // Destroy(gameObject) runs.
        part1.transform.SetParent(null);
        rbpart1.AddForce(new Vector2(Random.Range(xmin, xmax), Random.Range(ymin, ymax)));

        part2.SetActive(true);
        part2.transform.SetParent(null);
        rbpart2.AddForce(new Vector2(Random.Range(xmin, xmax), Random.Range(ymin, ymax)));

        part3.SetActive(true);
        part3.transform.SetParent(null);
        rbpart3.AddForce(new Vector2(Random.Range(xmin, xmax), Random.Range(ymin, ymax)));

        part4.SetActive(true);
        part4.transform.SetParent(null);
        rbpart4.AddForce(new Vector2(Random.Range(xmin, xmax), Random.Range(ymin, ymax)));

        part5.SetActive(true);
        part5.transform.SetParent(null);
        rbpart5.AddForce(new Vector2(Random.Range(xmin, xmax), Random.Range(ymin, ymax)));

        part6.SetActive(true);
        part6.transform.SetParent(null);
        rbpart6.AddForce(new Vector2(Random.Range(xmin, xmax), Random.Range(ymin, ymax)));

        part7.SetActive(true);
        part7.transform.SetParent(null);
        rbpart7.AddForce(new Vector2(Random.Range(xmin, xmax), Random.Range(ymin, ymax)));

        part8.SetActive(true);
        part8.transform.SetParent(null);
        rbpart8.AddForce(new Vector2(Random.Range(xmin, xmax), Random.Range(ymin, ymax)));

        part9.SetActive(true);
        part9.transform.SetParent(null);
        rbpart9.AddForce(new Vector2(Random.Range(xmin, xmax), Random.Range(ymin, ymax)));

        part10.SetActive(true);
        part10.transform.SetParent(null);
        rbpart10.AddForce(new Vector2(Random.Range(xmin, xmax), Random.Range(ymin, ymax)));

        Destroy(gameObject);
    }
}
