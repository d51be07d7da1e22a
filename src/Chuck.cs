/*
 * Runs a boss fight: while alive, with a nonzero stage and the player (ggmove) alive, the boss
 * picks a random attack every timer±0.5 seconds, plays its animation and sound, and loses one
 * health per hit from an "enemy"-tagged collider. Death starts a 6-second countdown that raises
 * the saved "level" to at least 3, sets "curlevel" to 3 and loads scene 1. JumpDown drops pooled
 * rocks at the player's x, and ParticlesActive shows tom with its particles. OnEnable resets
 * position, rocks, flags and health, so re-enabling restarts the fight.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Chuck : MonoBehaviour
{
    public int stage;
    public int health;
    /// <summary>
    /// Working copy of health, refilled from it on each enable; health itself is never lowered
    /// here.
    /// </summary>
    public int _health;
    public Animator anim;
    public AudioSource source;
    public AudioClip jump;
    public AudioClip hitted;
    public AudioClip death;
    public AudioClip hitleft;
    public AudioClip hitright;
    public float timer;
    /// <summary>
    /// Has two roles: seconds until the next attack while alive, and seconds until the scene load
    /// after death.
    /// </summary>
    private float _timer;
    public bool dead;
    public bool ggyeah;
    public ParticleSystem particlesTom;
    public GGMovement ggmove;

    /// <summary>
    /// Captured in Awake so that OnEnable can return the boss to where the scene placed it.
    /// </summary>
    private Vector2 startPos;

    public GameObject tom;
    public GameObject rock1, rock2, rock3;

    private void Awake()
    {
        startPos = transform.position;
    }
    private void OnEnable()
    {
        rock1.SetActive(false);
        rock2.SetActive(false);
        rock3.SetActive(false);
        transform.position = startPos;
        dead = false;
        ggyeah = false;
        anim.SetInteger("state", 0);
        // The first attack comes one second after enabling.
        _timer = 1f;
        _health = health;
    }
    void Update()
    {
        if (!dead && !ggmove.dead && stage != 0)
        {
            if (_timer <= 0)
            {
                SetAction();
                // For example, a timer of 2 gives the next attack 1.5 to 2.5 seconds later.
                _timer = Random.Range(timer - 0.5f, timer + 0.5f);
            }
            else
            {
                _timer -= Time.deltaTime;
            }
        }
        if (dead)
        {
            if (_timer <= 0f)
            {
                // The saved level is only raised: a stored 5 stays 5, and a stored 1 becomes 3.
                if (PlayerPrefs.GetInt("level") < 3)
                {
                    PlayerPrefs.SetInt("level", 3);
                }
                PlayerPrefs.SetInt("curlevel", 3);
                SceneManager.LoadScene(1);
            }
            else
            {
                _timer -= Time.deltaTime;
            }
            // The countdown starts at 6, so this fires 3 seconds after death; ggyeah makes the
            // sound play once.
            if (_timer < 3 && !ggyeah)
            {
                Aud.FlagReady();
                ggyeah = true;
            }
        }

    }
    public void SetAction()
    {
        // The integer overload excludes the upper bound, so the result is 1, 2 or 3, with each
        // attack equally likely.
        switch (Random.Range(1, 4))
        {
            case 1:
                LeftTomThrow();
                break;
            case 2:
                RightTomThrow();
                break;
            case 3:
                Jump();
                break;
        }
    }
    public void LeftTomThrow()
    {
        anim.Play("ChuckLeftTomThrow");
        source.PlayOneShot(hitleft);
    }
    public void RightTomThrow()
    {
        anim.Play("ChuckRightTomThrow");
        source.PlayOneShot(hitright);
    }
    public void Jump()
    {
        anim.Play("ChuckJump");
        source.PlayOneShot(jump);
    }
    public void JumpDown()
    {
        CameraShake.Shake(.3f, .8f, CameraShake.ShakeMode.XY);
        Aud.BigMeteoCollis(2f);
        RockFall();
    }
    public void RockFall()
    {
        // Places the first inactive rock at the player's x and height 13 and turns off the next
        // rock in the cycle 1→2→3→1. If only this method moves them, no more than two rocks are
        // ever active: starting empty, calls light rock1, rock2, rock3 (hiding rock1), then rock1
        // again (hiding rock2).
        if (!rock1.activeInHierarchy)
        {
            rock1.transform.position = new Vector2(ggmove.gameObject.transform.position.x, 13f);
            rock1.SetActive(true);
            rock2.SetActive(false);
        }
        else if (!rock2.activeInHierarchy)
        {
            rock2.transform.position = new Vector2(ggmove.gameObject.transform.position.x, 13f);
            rock2.SetActive(true);
            rock3.SetActive(false);
        }
        else if (!rock3.activeInHierarchy)
        {
            rock3.transform.position = new Vector2(ggmove.gameObject.transform.position.x, 13f);
            rock3.SetActive(true);
            rock1.SetActive(false);
        }
    }
    public void OnCollisionEnter2D(Collision2D col)
    {
        // Each hit from an "enemy"-tagged collider costs one health while alive; Death decides
        // between hurt and dead.
        if(col.gameObject.tag == "enemy" && !dead)
        {
            _health--;
            Death();
        }
    }
    public void Death()
    {
        // With health 3, the first two hits play the hurt animation and the third kills.
        if (_health <= 0)
        {
            source.PlayOneShot(death);
            anim.Play("ChuckDeath");
            dead = true;
            anim.SetInteger("state", 2);
            // This gives the 6 seconds that Update counts down before loading the next scene.
            _timer = 6f;
        }
        else
        {
            anim.Play("ChuckHitted");
            source.PlayOneShot(hitted);
        }
    }
    public void ParticlesActive()
    {
        particlesTom.Play();
        tom.SetActive(true);
    }
}
