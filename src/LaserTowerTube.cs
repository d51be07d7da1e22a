/*
 * Turret that tracks hunahpu vertically and fires while the player is close. While active, not
 * dead and scrGG.dead is false, FixedUpdate slides mainObj toward hunahpu's y at 10 units per
 * second and sets the animator's "fire" bool according to the horizontal gap. A "hit5" trigger
 * kills it; Death swaps the colliders, plays the explosion and activates nextTowerScr, so towers
 * become vulnerable one after another in a chain. OnEnable restores the start position and the
 * starting activity.
 */
using UnityEngine;

public class LaserTowerTube : MonoBehaviour
{
    public GameObject mainObj, capHead, laserPref, hunahpu;
    public GGMovement scrGG;  
    public bool dead, shoot, active, startactive;
    Vector2 startPos;
    public ParticleSystem expPS, firesPS;

    public Animator anim;
    public LaserTowerTube nextTowerScr;
    public float distToShoot;
    public BoxCollider2D boxcol;
    public CircleCollider2D circcol;

    private void Awake()
    {
        // Captured once, so every later enable resets to the same place.
        startPos = mainObj.transform.position;
    }

    private void OnEnable()
    {
        mainObj.transform.position = startPos;
        dead = false;
        capHead.SetActive(true);
        boxcol.enabled = false;
        circcol.enabled = true;
        firesPS.Stop();
        // Only towers with startactive set begin active; the rest wait for the previous tower's
        // Death.
        active = startactive;
        shoot = false;
    }

    void Death()
    {
        capHead.SetActive(false);
        boxcol.enabled = true;
        circcol.enabled = false;
        expPS.Play();
        firesPS.Play();
        Aud.BigMeteoCollis(1.2f);
        if (nextTowerScr != null)
        {
            nextTowerScr.active = true;
        }
        anim.SetBool("fire", false);
        dead = true;
    }

    void FixedUpdate()
    {
        if (active && !dead && !scrGG.dead)
        {
            mainObj.transform.position = Vector2.MoveTowards(mainObj.transform.position, new Vector2(mainObj.transform.position.x, hunahpu.transform.position.y), Time.fixedDeltaTime * 10);
            // The gap is signed. For example, with distToShoot 8, a tower at x 20 and hunahpu at
            // 14 gives 6, which is under 8, so firing starts. A negative gap, with hunahpu past
            // the tower, also qualifies.
            if (this.transform.position.x - hunahpu.transform.position.x  < distToShoot && !shoot)
            {
                anim.SetBool("fire", true);
                shoot = true;
            }
            // Strictly greater, so at a gap exactly equal to distToShoot the current firing state
            // is kept.
            if (this.transform.position.x - hunahpu.transform.position.x > distToShoot && shoot)
            {
                anim.SetBool("fire", false);
                shoot = false;
            }

        }
    }

    public void Shoot()
    {
        if (!scrGG.dead)
        {            
            // A copy is placed at the template's own position and then activated, so it shows even
            // if the template itself is kept inactive.
            GameObject laser = Instantiate(laserPref, laserPref.transform.position, Quaternion.identity);
            laser.SetActive(true);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "hit5" && active && !dead)
        {
            Death();
        }
    }

}
