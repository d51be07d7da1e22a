/*
 * Runs a boss that, while state is 1 and the player is alive, starts a random staff or skull
 * attack animation on a timer and turns to face the player. StaffAttack, PreStaffAttack and
 * ScullAttack are public hooks that pass the work to the rock and skull spawners and their
 * effects. Each trigger hit tagged hit2 costs one of three hit points. The third hit sets state to
 * 2, which stops Update, frees the linked Twin, switches the music and lowers the Flag's enemy
 * count.
 */
using UnityEngine;

public class AhPuch : MonoBehaviour
{
    public Animator anim;
    public int state;
    public bool damageble;
    public bool dead;
    public bool isFacingRight;

    public GGMovement ggmove;
    public GameObject gg;

    public float timerAttack;
    float _timerAttack;
    public AhRockSpawn ahrocksp;
    public AhScullSpawn ahscullsp;

    public ParticleSystem staffPS;
    public ParticleSystem scullPS;

    public Twin tw;
    public int hp;
    public AudioSource sor;
    public AudioClip hit;
    public AudioClip death;

    public Flag flag;

    void Awake()
    {

    }
    private void OnEnable()
    {
        // Resetting here rather than in Awake lets a re-enabled boss start over with a short first
        // delay, full health and hits accepted.
        _timerAttack = 0.5f;
        hp = 3;
        dead = false;
        damageble = true;
    }
    // Update is called once per frame
    void Update()
    {
        if(!dead && state == 1)
        {
            if (!ggmove.dead)
            {
                if (_timerAttack <= 0)
                {
                    // Integer range 0 to 2 yields 0 or 1, an even choice between the two attacks.
                    int x = Random.Range(0, 2);
                    if (x == 0)
                    {
                        anim.Play("AhStaffAttack");
                    }
                    else
                    {
                        anim.Play("AhScullAttack");
                        scullPS.Play();
                    }
                    // Reloading the delay after either attack spaces attacks timerAttack seconds
                    // apart while the player is alive.
                    _timerAttack = timerAttack;
                }
                else
                {
                    _timerAttack -= Time.deltaTime;
                }
            }
            // Facing keeps tracking the player after the player dies, as long as state stays 1.
            if (isFacingRight)
            {
                if (gameObject.transform.position.x > gg.transform.position.x)
                    Flip();
            }
            else
            {
                if (gameObject.transform.position.x < gg.transform.position.x)
                    Flip();
            }
        }
    }
    public void StaffAttack()
    {
        ahrocksp.Attack();
        Aud.BigMeteoCollis(2);
        staffPS.Play();
        CameraShake.Shake(0.4f, 0.6f, CameraShake.ShakeMode.XY);
    }
    /// <summary>
    /// Deactivating the rocks first means reactivating them in StaffAttack reruns their OnEnable,
    /// which lifts them back above their start points.
    /// </summary>
    public void PreStaffAttack()
    {
        ahrocksp.TurnOff();
    }
    public void ScullAttack()
    {
        ahscullsp.Attack();
    }
    void SetDamageble()
    {
        damageble = true;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "hit2" && damageble)
        {
            // Further hit2 contacts are ignored until SetDamageble sets this back to true.
            damageble = false;
            hp--;
            // hp starts at 3, so the third accepted hit runs the death branch, and earlier hits
            // only play the damage reaction.
            if (hp == 0)
            {
                Aud.RockCollis(1);
                sor.PlayOneShot(death);
                CameraShake.Shake(0.4f, 0.7f, CameraShake.ShakeMode.XY);
                state = 2;
                anim.SetInteger("state", 2);
                tw.SetFree();
                Aud.ToVictoryMusic();
                flag.MinusEnemy();
            }
            else
            {
                sor.PlayOneShot(hit);
                Aud.RockCollis(1);
                anim.Play("AhDamage");
                CameraShake.Shake(0.3f, 0.5f, CameraShake.ShakeMode.XY);
            }
        }
    }
    public void Flip()
    {
        isFacingRight = !isFacingRight;
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }
}
