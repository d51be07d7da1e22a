using UnityEngine;

public class SnowSpear : MonoBehaviour
{
    public GameObject spear;
    public GameObject snowman;
    public ParticleSystem ps;
    public Rigidbody2D rb;
    public Vector2 startpos;
    public AudioSource source;
    public AudioClip chpok;

    void Awake()
    {
        // Captured once, so every enable puts the snowman back at the same spot.
        startpos = transform.position;
    }

    void OnEnable()
    {
        snowman.SetActive(true);
        spear.SetActive(false);
        transform.position = startpos;
        rb.isKinematic = false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Touching layer 8 swaps the snowman for the spear. Making the body kinematic takes it out
        // of gravity and collision response, and its velocity is cleared so it stays where it stuck.
        if(col.gameObject.layer == 8)
        {
            source.PlayOneShot(chpok);
            snowman.SetActive(false);
            spear.SetActive(true);
            rb.isKinematic = true;
            rb.velocity = Vector2.zero;
            ps.Play();
        }
    }
}
