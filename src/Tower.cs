/*
 * Turret enemy driven by its distance to the player each frame. Inside distTurnOn it opens,
 * enables its box collider, aims the barrel at the player and fires laser prefabs on a randomised
 * timer. Inside distShield it raises a shield, and while the shield is up hits cannot destroy it.
 * A hit5-tagged trigger or collision on an unshielded tower calls Death, which notifies the flag,
 * swaps to the damaged model and leaves Update idle. OnEnable resets everything, so a re-enabled
 * tower starts closed, whole and with a full timer.
 */
using UnityEngine;

public class Tower : MonoBehaviour
{
    public GameObject hunahpu;
    public GameObject pushka;
    public GameObject shield;
    public GameObject laserpref;
    public GameObject towerbase;
    public GameObject towerlong;
    public GameObject towerhead;
    public GameObject towerdamaged;

    public GameObject laserInstPos;

    public Camera currentCamera;
    /// <summary>
    /// Aiming scratch values, recomputed every frame while turned on.
    /// </summary>
    Vector2 _direction;
    Transform _transform;
    float _angle;

    public float distTurnOn;
    public float distShield;

    public float timer;
    float _timer;

    public bool turnOn , shieldOn, live;

    public Animator anim;

    public BoxCollider2D boxcol;

    public Flag flagscr;

    public ParticleSystem psExplode;

    public AudioSource source;

    private void OnEnable()
    {
        source.Stop();

        // Caches the barrel's transform. It is rotated, while the tower's own transform is the one
        // used for distances.
        _transform = pushka.transform;

        if (!currentCamera)
            currentCamera = Camera.main;

        anim.enabled = true;
        anim.SetBool("On", false);
        shield.SetActive(false);
        boxcol.enabled = false;
        turnOn = false;
        shieldOn = false;

        live = true;
        towerbase.SetActive(true);
        towerlong.SetActive(true);
        towerhead.SetActive(true);
        towerdamaged.SetActive(false);

        _timer = timer;
    }

    void Update()
    {
        if (live)
        {
            if (turnOn)
            {
                // Unit vector from the barrel to the player. Only the x and y components count, so
                // depth is ignored.
                _direction = ((Vector2)hunahpu.transform.position - (Vector2)_transform.position).normalized;
                // Atan2 measures the angle from +X. Subtracting 90 turns the barrel's local up
                // axis toward the player: a player straight to the right gives 0 - 90 = -90
                // degrees.
                _angle = Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg - 90;
                _transform.rotation = Quaternion.AngleAxis(_angle, Vector3.forward);
            }            

            // The comparisons are strict, so at exactly distTurnOn neither branch runs and the
            // tower keeps its current state. The flag plays each sound once per crossing.
            if (Vector2.Distance(transform.position, hunahpu.transform.position) < distTurnOn && !turnOn)
            {
                anim.SetBool("On", true);
                Aud.MechA05(1f);
                boxcol.enabled = true;
                turnOn = true;
            }

            if (Vector2.Distance(transform.position, hunahpu.transform.position) > distTurnOn && turnOn)
            {
                anim.SetBool("On", false);
                Aud.MechB05(1f);
                boxcol.enabled = false;
                turnOn = false;
            }

            // Uses the same open/close pattern as turning on, but with its own radius and a
            // looping source.
            if (Vector2.Distance(transform.position, hunahpu.transform.position) < distShield && !shieldOn)
            {
                source.Play();
                shield.SetActive(true);
                shieldOn = true;
            }

            if (Vector2.Distance(transform.position, hunahpu.transform.position) > distShield && shieldOn)
            {
                source.Stop();
                shield.SetActive(false);
                shieldOn = false;
            }

            // The countdown only advances while the tower is on. When it turns off, the remaining
            // time is kept for the next activation.
            if (turnOn)
            {
                if (_timer <= 0)
                {
                    Fire();
                }
                else
                {
                    _timer -= Time.deltaTime;
                }
            }
        }
    }

    public void Fire()
    {
        // Copies the spawn point's rotation after creating the laser, so the shot faces the same
        // way as that point.
        GameObject g = Instantiate(laserpref, laserInstPos.transform.position, Quaternion.identity);        
        g.transform.rotation = laserInstPos.transform.rotation;
        g.SetActive(true);

        // The next delay is drawn around timer, for example timer 3 gives 1.5 to 4.5 seconds. A
        // negative draw fires again on the next frame.
        _timer = Random.Range(timer - 1.5f, timer + 1.5f );
    }

    /// <summary>
    /// The trigger and collision handlers share one check. The live flag stops a second hit5
    /// contact from calling Death, and notifying the flag, twice.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "hit5" && live == true && shieldOn == false)
        {
            Death();
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "hit5" && live == true && shieldOn == false)
        {
            Death();
        }
    }

    /// <summary>
    /// Setting live to false at the end freezes Update and blocks further hits until OnEnable
    /// restores the tower.
    /// </summary>
    public void Death()
    {
        source.Stop();
        flagscr.MinusEnemy();

        psExplode.Play();
        Aud.BigMeteoCollis(1.2f);
        anim.enabled = false;
        towerbase.SetActive(false);
        towerlong.SetActive(false);
        towerhead.SetActive(false);
        towerdamaged.SetActive(true);
        shield.SetActive(false);
        boxcol.enabled = false;
        live = false;
    }
}
