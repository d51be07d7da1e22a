/*
 * Keeps a ball between two limit transforms. Each frame it spends past either limit, it is pushed
 * back inward and upward. A hit1 trigger knocks it high and away from the hunahpu object. Enabling
 * it returns it to its Awake position, and any collision plays the stone sound.
 */
using UnityEngine;

public class WizardBall : MonoBehaviour
{
    public Rigidbody2D rb;
    public Transform leftlim;
    public Transform rightlim;
    public Vector2 startpos;
    public float xforce;
    public float yforce;
    public GameObject leftWiz;
    public GameObject rightWiz;
    public GameObject hunahpu;
    private void Awake()
    {
        startpos = transform.position;
    }
    private void OnEnable()
    {
        transform.position = startpos;   
          
    }
    // Update is called once per frame
    void Update()
    {
        // The push repeats every frame the ball stays outside a limit, so the force builds up
        // until it crosses back.
        if (gameObject.transform.position.x < leftlim.position.x)
        {
            rb.AddForce(new Vector2(xforce, yforce));
        }
        if (gameObject.transform.position.x > rightlim.position.x)
        {
            rb.AddForce(new Vector2(-xforce, yforce));
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "hit1")
        {
            // Sends the ball away from hunahpu: a ball on its left gets -200 sideways, otherwise
            // +200, both with 7000 upward.
            if (gameObject.transform.position.x < hunahpu.transform.position.x)
            {
                rb.AddForce(new Vector2(-200, 7000));
            }
            else
            {
                rb.AddForce(new Vector2(200, 7000));
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        Aud.Stone();
    }
}
