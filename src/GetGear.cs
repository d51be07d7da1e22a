/*
 * A gear pickup. When the player touches it while the player's animator float "state" differs from
 * this pickup's state, it passes any nonzero previous state to GearThrowAway, then sets "state" to
 * this pickup's state and the player's health to gghealthchange. A flash then shows, and the
 * pickup disables itself 0.6 seconds later. With raptor set, the linked raptor object is shown on
 * enable and hidden on pickup.
 */
using UnityEngine;

public class GetGear : MonoBehaviour
{
    public GameObject player;
    public float state;
    public GameObject gearFlash;
    public GGMovement gGscript;
    public Animator anim;
    public int gghealthchange;
    bool get;
    float timer = 1;
    public bool raptor;
    public GameObject veloceraptorObj;


    void OnEnable()
    {
        if (raptor)
        {
            veloceraptorObj.SetActive(true);
        }
        gearFlash.SetActive(false);
        // Overrides the field's initial value of 1, so the disable delay is 0.6 seconds.
        timer = 0.6f;
        get = false;
    }
    void Update()
    {
        if (get)
        {
            if (timer <= 0)
            {
                gameObject.SetActive(false);
            }
            else
            {
                timer -= Time.deltaTime;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject == player && anim.GetFloat("state") != state)
        {
            // For example, wearing state 2 and touching a state-4 gear passes 2 to GearThrowAway
            // before switching to 4.
            float prevgear = anim.GetFloat("state");
            if (prevgear != 0f)
            {
                gGscript.GearThrowAway(prevgear);
            }
            if (anim.GetFloat("state") < 7.5f && anim.GetFloat("state") != state + 1f)
            {
                // get keeps the pickup sound to the first collection before the object hides.
                if (!get)
                {
                    Aud.GetGear();
                }
                anim.SetFloat("state", state);
                gearFlash.SetActive(true);
                get = true;
                gGscript.health = gghealthchange;
                if (raptor)
                {
                    veloceraptorObj.SetActive(false);
                }

            }
            else
            {
                if (!get)
                {
                    Aud.GetGear();
                }
                anim.SetFloat("state", state);
                gearFlash.SetActive(true);
                get = true;
                gGscript.health = gghealthchange;
                if (raptor)
                {
                    veloceraptorObj.SetActive(false);
                }
            }
        }
    }
}
