/*
 * A thrown spear, launched by a single force in Start and destroyed after 4 seconds. If it first
 * meets a "stuck" object, it leaves an active spearStuck copy parented to that object and is
 * destroyed. If it meets a wall, it is stopped, knocked back and untagged once.
 */
using UnityEngine;

public class SpearFly : MonoBehaviour
{
    public Rigidbody2D rb;
    public float speedFlyX;
    public float speedFlyY;
    public GameObject spearStuck;
    public bool wallhitted;

    void Start()
    {
        rb.AddForce(new Vector2(speedFlyX, speedFlyY));
        Destroy(gameObject, 4f);
        wallhitted = false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "stuck")
        {
            GameObject tmp = Instantiate(spearStuck, transform.position, Quaternion.identity);
            tmp.SetActive(true);
            tmp.transform.SetParent(col.gameObject.transform);
            Aud.SpearStuckInTree(1f);
            Destroy(gameObject);
        }
        if(col.gameObject.tag == "wall" && !wallhitted)
        {
            rb.velocity = Vector2.zero;
            Aud.EnemyDamage();
            Vector2 relativePositon = transform.position - col.gameObject.transform.position;
            rb.AddForceAtPosition(new Vector2(-200, 0), relativePositon);
            gameObject.tag = "Untagged";
            wallhitted = true;
        }
    }
}
