/*
 * A twin figure that runs off to the right once the player touches it. Contact switches to goScale
 * and starts a 0.7-second delay. After the delay the run animation starts once, and the object
 * moves right at speed while a random scream clip plays every 0.6 seconds. It deactivates itself
 * when its x reaches the teleport's x. OnEnable restores the start position, scale, idle animation
 * and delay.
 */
using UnityEngine;

public class TwinEnd : MonoBehaviour
{
    public bool go, run;
    public Vector2 startpos;
    public Vector3 startScale;
    public Vector3 goScale;
    public float speed;
    /// <summary>
    /// The delay before running. OnEnable resets it to 0.7 seconds.
    /// </summary>
    public float timer;
    /// <summary>
    /// Not reset in OnEnable, so the first scream after a re-enable uses whatever value is left
    /// over.
    /// </summary>
    public float timerScream;
    public Animator anim;
    public GameObject teleport;
    public AudioSource sor;
    public AudioClip cl1, cl2, cl3, cl4, cl5,cl6, cl7, cl8;

    private void OnEnable()
    {
        transform.localScale = startScale;
        transform.position = startpos;
        go = false;
        anim.Play("twin");
        timer = 0.7f;
        run = false;
    }

    private void Update()
    {
        if(go == true)
        {
            if(timer <= 0)
            {
                if(run == false)
                {
                    anim.Play("twinrun");
                    run = true;
                }
                // The target is always one unit ahead, so MoveTowards gives steady movement along
                // x at speed units per second while speed times deltaTime stays under 1. For
                // example, speed 5 at 60 frames per second moves about 0.083 per frame.
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x + 1, transform.position.y), speed * Time.deltaTime);                   
                
                if(timerScream <= 0)
                {
                    Scream();
                    timerScream = 0.6f;
                }
                else
                {
                    timerScream -= Time.deltaTime;
                }
            }
            else
            {
                timer -= Time.deltaTime;
            }
        }

        // This check runs whether or not go is set, so a twin enabled at or past the teleport's x
        // switches off at once.
        if(transform.position.x >= teleport.transform.position.x)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            transform.localScale = goScale;
            go = true;
        }
    }

    public void Scream()
    {        
        // The integer Random.Range excludes its upper bound, so values 0 to 7 pick each of the
        // eight clips equally.
        switch (Random.Range(0, 8))
        {
            case 0: sor.PlayOneShot(cl1);  break;
            case 1: sor.PlayOneShot(cl2);  break;
            case 2: sor.PlayOneShot(cl3);  break;
            case 3: sor.PlayOneShot(cl4);  break;
            case 4: sor.PlayOneShot(cl5);  break;
            case 5: sor.PlayOneShot(cl6);  break;
            case 6: sor.PlayOneShot(cl7);  break;
            case 7: sor.PlayOneShot(cl8);  break;
        }
           
        
    }
}
