/*
 * Keeps a chasing enemy pinned 25 units left of the camera and 5 units above the player, and fires
 * a rocket each time a countdown runs out. Once the player is dead, it sets the animator's back
 * flag. OnEnable resets the countdown and the gap range, Fire picks a new random gap, and other
 * scripts can narrow that range.
 */
using UnityEngine;

public class MechChase : MonoBehaviour
{
    public GameObject hunahpu;
    public GameObject maincam;
    public GameObject rocketPref;
    public Transform firepoint;
    public GGMovement ggscr;
    public Animator anim;

    public float timer;
    public float _timer;
    public float mintimer;
    public float maxtimer;

    void Awake()
    {
    }

    void OnEnable()
    {
        anim.Play("MechChaseEnter");
        anim.SetBool("back", false);
        _timer = timer;
        mintimer = 3f;
        maxtimer = 7f;
    }

    public void Fire()
    {
        GameObject rocket = Instantiate(rocketPref, firepoint.position, Quaternion.identity);
        rocket.SetActive(true);
        rocket.transform.SetParent(null);
        Destroy(rocket, 5f);
        // The next gap is random between mintimer and maxtimer; with the OnEnable defaults that is
        // 3 to 7 seconds.
        _timer = Random.Range(mintimer,maxtimer);
    }

    void Update()
    {
        if (ggscr.dead == false)
        {
            this.transform.position = new Vector2(maincam.transform.position.x - 25, hunahpu.transform.position.y + 5);
            if (_timer <= 0)
            {
                Fire();

            }
            else
            {
                _timer -= Time.deltaTime;
            }
        }
        else
        {
            if (!anim.GetBool("back"))
            {
                anim.SetBool("back", true);
            }
        }
    }
}
