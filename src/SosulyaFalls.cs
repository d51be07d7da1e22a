/*
 * Holds the icicle sos in place until the Player enters this trigger, then lets it fall. OnEnable
 * reactivates it at the position recorded in Awake, with zero velocity and a kinematic body.
 */
using UnityEngine;

public class SosulyaFalls : MonoBehaviour
{
    public GameObject sos;
    public Rigidbody2D rb;
    private Vector2 startpos;

    void Awake()
    {
        startpos = sos.transform.position;
    }

    void OnEnable()
    {
        sos.SetActive(true);
        sos.transform.position = startpos;
        rb.velocity = Vector2.zero;
        rb.isKinematic = true;
    }

    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            rb.isKinematic = false;
        }
    }
}
