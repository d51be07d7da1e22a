/*
 * Drives an enemy with five hit points. While state is 1, it shows its wings, rises to highpoint
 * and slides sideways to one of three x slots. Each hit2 trigger removes one health and moves it
 * to a neighbouring slot, and the fifth hit starts its death. While dead, it sinks toward y = 0
 * and runs a 6 s countdown, then records level progress in PlayerPrefs and loads scene 1. OnEnable
 * resets health, slot, flags and timer, and moves it back to the spawn point captured in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WicliPucly : MonoBehaviour
{
    public int state = 0;
    public int pos = 0;
    public int health = 0;
    Vector2 startpos;
    public Transform pos1;
    public Transform pos2;
    public Transform pos3;
    public Transform highpoint;
    public float speedHor;
    public float speedVer;
    public GameObject wings;
    public Animator anim;
    public AudioSource source;
    public AudioClip hitted;
    public AudioClip death;
    public AudioClip evillauf;
    bool dead = false;
    bool up = false;
    public ParticleSystem rain;
    public float timer;
    public bool ggyeah;

    void Awake()
    {
        // Awake runs before the first OnEnable, so every later re-enable restores this original
        // spawn position.
        startpos = transform.position;
    }

    void OnEnable()
    {
        rain.Stop();
        health = 5;
        transform.position = startpos;
        pos = 2;
        wings.SetActive(false);
        dead = false;
        up = false;
        ggyeah = false;
        timer = 6f;
    }

    void Update()
    {
        if (!dead)
        {
            if (state == 1)
            {
                if(wings.activeInHierarchy == false)
                {
                    wings.SetActive(true);
                }

                // Only x moves toward the slot target because y is passed through unchanged. This
                // keeps the sideways slide separate from the vertical rise below.
                switch (pos)
                {
                    case 1:
                        transform.position = Vector2.MoveTowards(transform.position, new Vector2(pos1.position.x, transform.position.y), speedHor * Time.deltaTime);
                        break;
                    case 2:
                        transform.position = Vector2.MoveTowards(transform.position, new Vector2(pos2.position.x, transform.position.y), speedHor * Time.deltaTime);
                        break;
                    case 3:
                        transform.position = Vector2.MoveTowards(transform.position, new Vector2(pos3.position.x, transform.position.y), speedHor * Time.deltaTime);
                        break;
                }

                if (transform.position.y < highpoint.position.y)
                {
                    transform.Translate(Vector2.up * speedVer * Time.deltaTime);
                }
                else
                {
                    // up makes the laugh sound and the rain start only once, on the first frame at
                    // or above highpoint.
                    if (!up)
                    {
                        source.PlayOneShot(evillauf);
                        rain.Play();
                        up = true;
                    }
                }
            }
        }
        else
        {
            // Sinks straight down toward y = 0 at 10 units per second, and x stays fixed.
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x, 0f), Time.deltaTime * 10f);
            // The death hit sets the timer to 6, so FlagReady fires once after 3 s and the scene
            // change comes after 6 s.
            if (timer <= 3f && !ggyeah)
            {
                Aud.FlagReady();
                ggyeah = true;
            }
            if (timer <= 0f)
            {
                // The stored "level" is only ever raised to 4, never lowered, while "curlevel" is
                // set to 4 every time.
                if(PlayerPrefs.GetInt("level") < 4)
                {
                    PlayerPrefs.SetInt("level", 4);
                }
                PlayerPrefs.SetInt("curlevel", 4);
                SceneManager.LoadScene(1);
            }
            else
            {
                timer -= Time.deltaTime;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The dead check keeps hits that land during the death animation from touching health or
        // triggering death again.
        if(col.gameObject.tag == "hit2" && !dead)
        {
            health--;

            // Health starts at 5, so hits one to four take this branch and the fifth, which leaves
            // 0, kills.
            if(health > 0)
            {
                anim.Play("WiclyRotate");
                source.PlayOneShot(hitted);
                Aud.EnemyDamage();

                switch (pos)
                {
                    case 1:
                        pos = 2;
                        break;
                    case 2:

                        // From the middle slot, a hitter on the left sends it to slot 3 and any
                        // other hitter to slot 1. From either edge slot, a hit returns it to the
                        // middle.
                        if (col.gameObject.transform.position.x < transform.position.x)
                        {
                            pos = 3;
                        }
                        else
                        {
                            pos = 1;
                        }
                        break;
                    case 3:
                        pos = 2;
                        break;
                }
            }
            else
            {
                anim.Play("WiclyDeathRotate");
                source.PlayOneShot(death);
                timer = 6f;
                dead = true;
            }
        }
    }
}
