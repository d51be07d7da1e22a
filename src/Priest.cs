/*
 * An enemy priest that turns to face the player, periodically sets the attack animator flag, and
 * launches meteorSingle from metsinglepoint through Attack. A hit3 trigger marks it dead; the next
 * Update runs Death once, and deadtimer seconds later the object deactivates. OnEnable undoes the
 * death so the same object can be reused. Unless swamppriest is set, the priest is held near its
 * start position.
 */
using UnityEngine;


 

public class Priest : MonoBehaviour {

    public bool dead;

    public bool deadjump;


    public bool isFacingRight;

 

    public bool randomAttack;

 

    public CircleCollider2D circcol;

 

    public Rigidbody2D rb;

 

    public Animator anim;

 

    public Transform metsinglepoint;

 

    public GameObject meteorSingle;

 

    public float attacktime;

 

    public float deadtimer;

 

    private Vector2 startpos;

    /// <summary>
    /// Delay before the first attack; OnEnable does not reset it.
    /// </summary>
    private float timer = 3f;

    public Flag flagscr;

 

    public GameObject player;


    public bool swamppriest;

    private void Awake() {

        startpos = transform.position;

    }

 

	private void OnEnable () {

        deadtimer = 4f;

        transform.position = startpos;

        transform.rotation = Quaternion.identity;

        rb.constraints = RigidbodyConstraints2D.FreezeRotation;

        circcol.enabled = true;

        dead = false;

        deadjump = false;

        anim.enabled = true;
    }

 
    private void Update () {

        if (!swamppriest) {

            // Drifting more than 0.3 units horizontally snaps the whole position, y included, back
            // to the start.
            if (transform.position.x < startpos.x - 0.3f || transform.position.x > startpos.x + 0.3f) {

                transform.position = startpos;

            }

        }

        if(!isFacingRight) {

            if(player.transform.position.x > transform.position.x) {

                Flip();

            }

        }

        // This check runs after the first one, but a flip there leaves the player on the right, so
        // it cannot undo that flip in the same frame.
        if (isFacingRight) {

            if(player.transform.position.x < transform.position.x) {

                Flip();

            }

        }

 

        if(dead == true && deadjump == false) {

            Death();

            Aud.SmallDeath();

            deadjump = true;

        }
 
        if(dead != true) {

            if(timer <= 0) {

                anim.SetBool("attack", true);

                if (randomAttack) {

                    // For example, an attacktime of 3 gives a next delay between 1.9 and 4.1
                    // seconds.
                    timer = Random.Range(attacktime - 1.1f, attacktime + 1.1f);

                }

                else {

                    timer = attacktime;

                }


            }

 

            else {

                timer -= Time.deltaTime;

            }
        }

        if (deadjump) {

            if(deadtimer <= 0) {

                gameObject.SetActive(false);

            }

            else {

                deadtimer -= Time.deltaTime;

            }
        }
    }


    private void Death() {

        flagscr.MinusEnemy();

        // Dropping the collider stops further hits; freeing rotation, adding torque and stopping
        // the animator let physics spin the body freely.
        circcol.enabled = false;

        rb.constraints = RigidbodyConstraints2D.None;

        rb.AddTorque(400f);

        anim.enabled = false;
    }


    private void OnTriggerEnter2D(Collider2D col) {

        if (col.gameObject.tag == "hit3") {

            Aud.EnemyDamage();

            dead = true;

            // Upward kick of 400; Death itself runs on the next Update, where dead is checked.
            rb.AddForce(new Vector2(0, 400f));

        }

    }

 
    public void Attack() {

        GameObject m = Instantiate(meteorSingle, metsinglepoint.position, Quaternion.identity);

        m.SetActive(true);

    }

    //вызывается в кадре анимации при атаке

    public void SetBoolAttFalse() {

        anim.SetBool("attack", false);

    }

 

    public void Flip() {

        isFacingRight = !isFacingRight;

 

        Vector3 localScale = transform.localScale;

 

        // Mirrors the sprite by negating its x scale.
        localScale.x *= -1;

 

        transform.localScale = localScale;

    }

}
