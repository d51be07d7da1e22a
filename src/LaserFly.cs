/*
 * Laser bolt. Start pushes it along its local negative x, and it destroys itself after 4 s.
 * Touching a "hit5" trigger deflects it back roughly along its spawn heading and retags it "hit5".
 * Any collision stops it, hides it and removes it after a 2 s timer.
 */
using UnityEngine;

public class LaserFly : MonoBehaviour
{
    public float force;
    public Rigidbody2D rb;
    public BoxCollider2D boxcol;
    public SpriteRenderer spr;
    public float angle;
    private bool dead;
    private float timerdead;

    public ParticleSystem psCollis;
    public ParticleSystem psstart;

    void Start()
    {
        psstart.Play();
        // The push direction comes from whatever rotation the spawner gave the object before
        // Start.
        rb.AddRelativeForce(new Vector2(-force, 0f));
        // The heading is stored once here, so a deflection is based on the spawn direction and not
        // on the current one.
        angle = this.transform.rotation.eulerAngles.z;
        dead = false;
        timerdead = 2f;
        Aud.LaserEnter(1f);
        Destroy(this.gameObject, 4);
    }

    

    // Update is called once per frame
    void Update()
    {
        if (dead)
        {
            if (timerdead <= 0)
            {
                Destroy(this.gameObject);
            }
            else
            {
                timerdead -= Time.deltaTime;
            }
        }
        
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "hit5")
        {
            rb.velocity = Vector2.zero;
           
            // Layer 0 replaces the spawn layer, so the layer collision settings for the deflected
            // bolt change.
            gameObject.layer = 0;
            // Retagging lets a deflected bolt kill the towers and robots, which check for "hit5".
            this.gameObject.tag = "hit5";
            Aud.LaserParry(1f);
            // The integer Random.Range gives -30 to 29 degrees; the push along positive x then
            // sends the bolt back the way it came.
            transform.rotation = Quaternion.AngleAxis(angle+Random.Range(-30,30), Vector3.forward);
            rb.AddRelativeForce(new Vector2(force, 0f));
        }
    }

    private void OnCollisionEnter2D()
    {
        Aud.LaserCollis(0.75f);
        rb.velocity = Vector2.zero;
        psCollis.Play();
        spr.enabled = false;
        boxcol.enabled = false;
        // With the collider off no further collisions occur, and Update counts down the remaining
        // 2 s.
        dead = true;
    }

}
