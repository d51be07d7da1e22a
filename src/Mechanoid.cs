/*
 * Runs a three-phase boss fight on the physics step. FixedUpdate chooses behaviour by numOfScene:
 * in phase 1 it drops bombs and then sweeps a ray, in phase 2 it fires rocket volleys, and in
 * phase 3 it alternates saw waves with a charge across the arena. Bomb, saw and deathmiddle hits
 * call StateChange, which advances a damage counter and swaps the damage visuals. At some hits
 * StateChange also sets cat, which makes FixedUpdate carry the boss to the next phase or run the
 * finale. OnEnable restores the shared fields so that every enable starts again from phase 1 with
 * no damage.
 */
using UnityEngine;

public class Mechanoid : MonoBehaviour
{
    public Animator anim, animWeapon;
    /// <summary>
    /// Damage counter from 0 to 6. Each StateChange call raises it by one, and at 6 further calls
    /// have no effect.
    /// </summary>
    public int state;
    public Rigidbody2D rb;
    public GGMovement ggscr;
    /// <summary>
    /// Parts shown at state 0. The first hit swaps them for oneDamage, the second for twoDamage,
    /// and the third hides twoDamage.
    /// </summary>
    public GameObject[] noneDamage;
    public GameObject[] oneDamage;
    public GameObject[] twoDamage;
    public GameObject bodynoneDamage, bodyoneDamage, bodytwoDamage;
    public Transform startpostransf1, startpostransf2, startpostransf3, startpostransf4, endpos1, endpos3;
    public ParticleSystem psGears, psFlare1, psFlare2, psFlare3, psFlare4, psFlare5, psWings, psLittleExp;
    public Flag flag;
    /// <summary>
    /// While cat is true, FixedUpdate runs a transition instead of the attack pattern, and bomb and
    /// deathmiddle hits are ignored.
    /// </summary>
    public bool cat, wait;
    public float waitdist;
    /// <summary>
    /// Current phase, 1 to 3. Only the cat transitions in FixedUpdate raise it.
    /// </summary>
    public int numOfScene;
    /// <summary>
    /// Set when the down punch starts, so the punch is played once until SetDownFallEnd clears the
    /// flag.
    /// </summary>
    public bool downfall;
    public GameObject raybase, bombbase, ricketbase;
    /// <summary>
    /// Start poses of the three weapon bases. Awake captures them and OnEnable restores them, so
    /// every enable starts from the same pose.
    /// </summary>
    public Vector2 raybasepos, bombbasepos, ricketbasepos;
    public Quaternion raybaserot, bombbaserot, ricketbaserot;
    public Transform camLeftLim2, camRightLim2, ggLeftLim2, ggRightLim2, camLeftLim3, camRightLim3, ggLeftLim3, ggRightLim3;
    public Camera2DFollow camscr;

    //First Scene
    public float speed1S;
    /// <summary>
    /// Sweep direction in phase 1: true pushes left toward endpos1, and false pushes right back to
    /// startpostransf1.
    /// </summary>
    public bool forward;
    /// <summary>
    /// Meaning depends on the phase: in phase 1 it means the ray sweep runs instead of bombs, and
    /// in phase 3 it means the saw wave runs instead of the charge.
    /// </summary>
    public bool firstAttack;
    /// <summary>
    /// Position in the phase 1 cycle: steps 0 to 2 each drop a bomb, and step 3 starts the ray
    /// sweep.
    /// </summary>
    public int numOfBomb;
    public GameObject ray;
    /// <summary>
    /// Countdown that switches the ray on or off every 0.75 s during the sweep.
    /// </summary>
    public float timerRay;
    public float timerBomb;
    public GameObject bombpref;
    public Transform bombPosInst;
    //First Scene
    //Second Scene
    public GameObject rockSimplePref, rockBigPref;
    public Transform rocketPoint;
    public float timerrocketsimple;
    /// <summary>
    /// Step in the phase 2 volley: five small rockets 0.7 s apart, then a 2 s pause, then one big
    /// rocket, then a 10 s wait before the next volley.
    /// </summary>
    public int numOfRockSimple;
    public ParticleSystem psRockInst;
    public GameObject sawsPref, sawsJumpPref;
    public Transform sawsPoint, finalPos;
    public float timerSaw;
    /// <summary>
    /// Step in the phase 3 saw wave: jump, jump, plain, jump, jump, each one second apart. After a
    /// further 4 s, gravity returns and the charge begins.
    /// </summary>
    public int numOfSaw;
    public float upForce;
    /// <summary>
    /// Speed in units per second for the MoveTowards glides in phase 3 and in the finale.
    /// </summary>
    public float timeForFinale;
    public ParticleSystem psFire, psfinalExplode;
    public GameObject eyes, shine;
    /// <summary>
    /// timereyes drives the eye flicker in the finale, timerfinal spaces the finale steps, and
    /// timerjump counts down after a ground bounce.
    /// </summary>
    float timereyes, timerfinal,timerjump;
    /// <summary>
    /// Finale step: 0 glides to startpostransf4, 1 glides to finalPos, and 2 explodes and swaps in
    /// the end objects.
    /// </summary>
    int numofFinal;
    /// <summary>
    /// While set, it blocks further ground bounces until the phase 3 charge branch clears it.
    /// </summary>
    bool jump;
    //Second Scene

    public GameObject endWall, endMech;


    //SOUND
    public AudioSource sor, sorDeathRay;
    public AudioClip clRocketLaunch, clBombLaunch, clSawLaunch, clBlaBlaDamage, clMech05, clBlaBlaCat, clAlert;


    /// <summary>
    /// Tracks facing. Flip keeps it matched to the sign of localScale.x.
    /// </summary>
    public bool isFacingLeft = true;


    private void Awake()
    {
        // Awake runs before the first OnEnable, so these are the poses from the first spawn and
        // never those of a later run.
        raybasepos = raybase.transform.position;
        bombbasepos = bombbase.transform.position;
        ricketbasepos = ricketbase.transform.position;
        raybaserot = raybase.transform.rotation;
        bombbaserot = bombbase.transform.rotation;
        ricketbaserot = ricketbase.transform.rotation;
    }

    void OnEnable()
    {
        sor.Stop();
        sorDeathRay.Stop();
        raybase.transform.position = raybasepos;
        bombbase.transform.position = bombbasepos;
        ricketbase.transform.position = ricketbasepos;
        raybase.transform.rotation = raybaserot;
        bombbase.transform.rotation = bombbaserot;
        ricketbase.transform.rotation = ricketbaserot;
        // OnEnable resets every phase field here, so disabling and re-enabling the object restarts
        // the fight at phase 1 and state 0.
        this.transform.position = startpostransf1.position;
        state = 0;
        numOfScene = 1;
        psFlare1.Stop();
        psFlare2.Stop();
        psFlare3.Stop();
        psFlare4.Stop();
        psFlare5.Stop();
        foreach (var item in noneDamage)
        {
            item.SetActive(true);
        }
        foreach (var item in oneDamage)
        {
            item.SetActive(false);
        }
        foreach (var item in twoDamage)
        {
            item.SetActive(false);
        }
        bodynoneDamage.SetActive(true);
        bodyoneDamage.SetActive(false);
        bodytwoDamage.SetActive(false);
        // Only rotation is frozen; position stays free for AddForce.
        rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        wait = true;
        ray.SetActive(false);
        animWeapon.SetInteger("weapon", 1);
        numOfBomb = 0;
        // The first bomb comes after 4 s; later ones come 5 s apart.
        timerBomb = 4;
        forward = true;
        firstAttack = false;
        numOfRockSimple = 0;
        timerrocketsimple = 2f;
        anim.enabled = true;
        numOfSaw = 0;
        // Gravity stays off until the end of the first saw wave, so the body holds its height.
        rb.gravityScale = 0f;
        // Flipping only when facing right means the boss always starts facing left, whatever the
        // last run left behind.
        if (!isFacingLeft)
        {
            Flip();
        }
        eyes.SetActive(false);
        shine.SetActive(true);
        // The first finale step lasts 3 s, and later steps last 4 s each.
        timerfinal = 3f;
        numofFinal = 0;
        downfall = false;
        psFire.gameObject.SetActive(false);
        endWall.SetActive(true);
        endMech.SetActive(false);
        cat = false;
    }

    private void FixedUpdate()
    {
        // While the player is dead nothing here runs, so all timers pause too.
        if (ggscr.dead == false)
        {
            if (!cat)
            {
                switch (numOfScene)
                {
                    case 1:
                        // Fires once the boss is less than 3 units right of the player. For
                        // example, with the player at x 10, a boss at 12.9 triggers the punch.
                        if (this.transform.position.x < ggscr.gameObject.transform.position.x + 3f && downfall == false)
                        {
                            anim.Play("MechanoidDownPunch");
                            downfall = true;
                        }


                        if (firstAttack)
                        {
                            if (forward)
                            {
                                // The force is added every step, so velocity builds up until the
                                // left stop zeroes it.
                                rb.AddForce(new Vector2(-speed1S, 0));
                                // Each time timerRay runs out, the ray flips on or off and the
                                // timer restarts at 0.75 s, which gives a blinking ray along the
                                // sweep.
                                if (timerRay <= 0)
                                {
                                    if (ray.activeInHierarchy)
                                    {
                                        ray.SetActive(false);
                                        sorDeathRay.Stop();
                                        timerRay = 0.75f;//stop
                                    }
                                    else
                                    {
                                        ray.SetActive(true);
                                        sorDeathRay.Play();
                                        timerRay = 0.75f;//start
                                    }
                                }

                                // At the left stop the ray is forced on. It stays on for the whole
                                // return run, because the return branch never toggles it.
                                if (this.transform.position.x <= endpos1.position.x)
                                {

                                    rb.velocity = Vector2.zero;
                                    ray.SetActive(true);
                                    sorDeathRay.Play();
                                    forward = false;
                                }
                                else
                                {
                                    timerRay -= Time.fixedDeltaTime;
                                }
                            }
                            else
                            {
                                rb.AddForce(new Vector2(speed1S, 0));
                                // Back at the start, firstAttack goes false. timerBomb is still 1
                                // s from the switch and was not counted down during the sweep, so
                                // the next bomb comes one second later.
                                if (this.transform.position.x >= startpostransf1.position.x)
                                {
                                    forward = true;
                                    rb.velocity = Vector2.zero;
                                    animWeapon.SetInteger("weapon", 1);
                                    sor.PlayOneShot(clMech05, 0.5f);
                                    ray.SetActive(false);
                                    sorDeathRay.Stop();
                                    firstAttack = false;
                                }
                            }
                        }
                        else
                        {
                            if (timerBomb <= 0)
                            {
                                // Cycle: three bombs 5 s apart, then 5 s later the weapon switches
                                // and the sweep starts.
                                switch (numOfBomb)
                                {
                                    case 0:

                                        BombInst();
                                        numOfBomb++;
                                        timerBomb = 5f;
                                        break;
                                    case 1:

                                        BombInst();
                                        numOfBomb++;
                                        timerBomb = 5f;
                                        break;
                                    case 2:

                                        BombInst();
                                        numOfBomb++;
                                        timerBomb = 5f;
                                        break;
                                    case 3:
                                        animWeapon.SetInteger("weapon", 2);
                                        sor.PlayOneShot(clMech05, 0.5f);
                                        numOfBomb = 0;
                                        timerBomb = 1f;
                                        // The ray starts off, so the first toggle switches it on
                                        // 0.75 s into the sweep.
                                        timerRay = 0.75f;
                                        firstAttack = true;
                                        break;
                                }
                            }
                            else
                            {
                                timerBomb -= Time.fixedDeltaTime;
                            }
                        }


                        break;
                    case 2:
                        // downfall is not cleared when the phase changes, so this punch plays only
                        // after SetDownFallEnd has run.
                        if (this.transform.position.x < ggscr.gameObject.transform.position.x + 3f && downfall == false)
                        {
                            anim.Play("MechanoidDownPunch");
                            downfall = true;
                        }

                        if (timerrocketsimple <= 0f)
                        {
                            switch (numOfRockSimple)
                            {
                                case 0:
                                    RocketSimpleInst();
                                    numOfRockSimple++;
                                    timerrocketsimple = 0.7f;
                                    break;
                                case 1:
                                    RocketSimpleInst();
                                    numOfRockSimple++;
                                    timerrocketsimple = 0.7f;
                                    break;
                                case 2:
                                    RocketSimpleInst();
                                    numOfRockSimple++;
                                    timerrocketsimple = 0.7f;
                                    break;
                                case 3:
                                    RocketSimpleInst();
                                    numOfRockSimple++;
                                    timerrocketsimple = 0.7f;
                                    break;
                                case 4:
                                    RocketSimpleInst();
                                    numOfRockSimple++;
                                    timerrocketsimple = 2f;
                                    break;
                                case 5:
                                    RocketBigInst();
                                    numOfRockSimple = 0;
                                    // Long wait after the big rocket. A hit that takes state to 3
                                    // cuts it to 1 s in StateChange.
                                    timerrocketsimple = 10f;
                                    break;
                            }
                        }
                        else
                        {
                            timerrocketsimple -= Time.fixedDeltaTime;
                        }

                        break;
                    case 3:

                        if (firstAttack)
                        {
                            if (timerSaw <= 0f)
                            {
                                switch (numOfSaw)
                                {
                                    case 0:
                                        SawsJumpInst();
                                        numOfSaw++;
                                        timerSaw = 1f;
                                        break;
                                    case 1:
                                        SawsJumpInst();
                                        numOfSaw++;
                                        timerSaw = 1f;
                                        break;
                                    case 2:
                                        SawsInst();
                                        numOfSaw++;
                                        timerSaw = 1f;
                                        break;
                                    case 3:
                                        SawsJumpInst();
                                        numOfSaw++;
                                        timerSaw = 1f;
                                        break;
                                    case 4:
                                        SawsJumpInst();
                                        numOfSaw++;
                                        timerSaw = 4f;
                                        break;
                                    case 5:
                                        numOfSaw = 0;
                                        timerSaw = 1f;
                                        // With gravity on and firstAttack off, the next step
                                        // enters the charge branch with the body falling.
                                        rb.gravityScale = 6f;
                                        firstAttack = false;
                                        break;
                                }

                            }
                            else
                            {
                                timerSaw -= Time.fixedDeltaTime;
                            }
                            // During the wave the body also glides back to startpostransf3 at
                            // timeForFinale units per second.
                            gameObject.transform.position = Vector2.MoveTowards(transform.position, startpostransf3.position, timeForFinale * Time.fixedDeltaTime);
                        }
                        else
                        {
                            // Charge: push left at five times the phase 1 force until endpos3,
                            // flip, then push right to startpostransf3. There gravity is switched
                            // off and the next saw wave begins.
                            if (isFacingLeft)
                            {
                                rb.AddForce(new Vector2(-speed1S * 5, 0));
                                if (this.transform.position.x <= endpos3.position.x)
                                {
                                    // Only x velocity is cleared, so a fall or bounce in progress
                                    // continues.
                                    rb.velocity = new Vector2(0, rb.velocity.y);
                                    Flip();
                                }
                            }
                            else
                            {
                                rb.AddForce(new Vector2(speed1S * 5, 0));
                                if (this.transform.position.x >= startpostransf3.position.x)
                                {
                                    rb.velocity = new Vector2(0, rb.velocity.y);
                                    rb.gravityScale = 0;
                                    Flip();
                                    firstAttack = true;
                                }
                            }
                            // jump is cleared only once timerjump, set to 0.5 s at each bounce,
                            // has run out, so bounces are at least that far apart.
                            if (timerjump <= 0 && jump)
                            {
                                jump = false;
                            }
                            else
                            {
                                timerjump -= Time.fixedDeltaTime;
                            }
                        }
                        break;
                }
            }
            else
            {
                // The cat branch moves the boss to the next phase, or runs the finale when already
                // in phase 3. Attacks pause meanwhile.
                switch (numOfScene)
                {
                    case 1:
                        // Pushes right at twice the phase 1 force. On reaching startpostransf2,
                        // phase 2 begins with weapon 3 and cat cleared.
                        rb.AddForce(new Vector2(speed1S * 2f, 0));
                        if (this.transform.position.x >= startpostransf2.position.x)
                        {
                            firstAttack = true;
                            rb.velocity = Vector2.zero;
                            numOfScene = 2;
                            animWeapon.SetInteger("weapon", 3);
                            sor.PlayOneShot(clMech05, 0.5f);
                            cat = false;
                        }
                        break;
                    case 2:
                        rb.AddForce(new Vector2(speed1S * 2f, 0));
                        // On reaching startpostransf3, phase 3 begins. The animator stays off
                        // until OnEnable turns it back on.
                        if (this.transform.position.x >= startpostransf3.position.x)
                        {
                            firstAttack = true;
                            rb.velocity = Vector2.zero;
                            numOfScene = 3;
                            anim.enabled = false;
                            cat = false;
                        }
                        break;
                    // Phase 3 with cat set is the finale, which follows the hit that takes state
                    // to 6.
                    case 3:
                        if (timereyes <= 0f)
                        {
                            // Eyes and shine alternate: eyes show for 0.05 to 0.3 s and shine for
                            // 0.2 to 0.3 s.
                            if (!eyes.activeInHierarchy)
                            {
                                eyes.SetActive(true);
                                shine.SetActive(false);
                                timereyes = Random.Range(0.05f, 0.3f);
                            }
                            else
                            {
                                eyes.SetActive(false);
                                shine.SetActive(true);
                                timereyes = Random.Range(0.2f, 0.3f);
                            }
                        }
                        else
                        {
                            timereyes -= Time.fixedDeltaTime;
                        }

                        switch (numofFinal)
                        {
                            case 0:
                                gameObject.transform.position = Vector2.MoveTowards(transform.position, startpostransf4.position, timeForFinale * Time.fixedDeltaTime);
                                break;
                            case 1:
                                gameObject.transform.position = Vector2.MoveTowards(transform.position, finalPos.position, timeForFinale * Time.fixedDeltaTime);
                                break;
                            case 2:
                                psfinalExplode.Play();
                                // This runs in a single step, because the object disables itself
                                // in that same step.
                                flag.MinusEnemy();

                                endWall.SetActive(false);
                                endWall.SetActive(false);
                                endMech.SetActive(true);
                                // Disabling stops FixedUpdate. A later enable goes through
                                // OnEnable and restarts the fight.
                                gameObject.SetActive(false);
                                break;
                        }
                        // Step 0 lasts 3 s from the OnEnable value and step 1 lasts 4 s. Step 2
                        // then runs once.
                        if (timerfinal <= 0f)
                        {
                            numofFinal = numofFinal + 1;
                            timerfinal = 4f;
                        }
                        else
                        {
                            timerfinal -= Time.fixedDeltaTime;
                        }
                        break;
                }
            }

        }
    }

    public void BombInst()
    {
        GameObject bomb = Instantiate(bombpref, bombPosInst.position, Quaternion.identity);
        bomb.SetActive(true);
        sor.PlayOneShot(clBombLaunch, 1.5f);
    }
    public void RocketSimpleInst()
    {
        // Rockets keep the prefab's rotation, while bombs and saws spawn unrotated.
        GameObject rock = Instantiate(rockSimplePref, rocketPoint.position, rockSimplePref.transform.rotation);
        rock.SetActive(true);
        psRockInst.Play();
        sor.PlayOneShot(clRocketLaunch, 1.5f);
    }
    public void RocketBigInst()
    {
        GameObject rock = Instantiate(rockBigPref, rocketPoint.position, rockBigPref.transform.rotation);
        rock.SetActive(true);
        psRockInst.Play();
        sor.PlayOneShot(clRocketLaunch, 1.5f);
    }
    public void SawsInst()
    {
        GameObject saw = Instantiate(sawsPref, sawsPoint.position, Quaternion.identity);
        saw.SetActive(true);
        sor.PlayOneShot(clSawLaunch);

    }

    public void SawsJumpInst()
    {
        GameObject saw = Instantiate(sawsJumpPref, sawsPoint.position, Quaternion.identity);
        saw.SetActive(true);
        sor.PlayOneShot(clSawLaunch);

    }

    public void StateChange()
    {
        // Each call applies the next damage look and raises state by one. The calls at states 1, 3
        // and 5 also set cat to start a phase move or the finale.
        switch (state)
        {
            case 0:
                foreach (var item in noneDamage)
                {
                    item.SetActive(false);
                }
                foreach (var item in oneDamage)
                {
                    item.SetActive(true);
                }
                psGears.Play();
                psFlare1.Play();
                psLittleExp.Play();
                CameraShake.Shake(0.5f, 1f, CameraShake.ShakeMode.XY);
                sor.PlayOneShot(clBlaBlaDamage, 1.2f);
                state = 1;
                break;
            case 1:

                foreach (var item in oneDamage)
                {
                    item.SetActive(false);
                }
                foreach (var item in twoDamage)
                {
                    item.SetActive(true);
                }
                psGears.Play();
                psFlare2.Play();
                psLittleExp.Play();
                CameraShake.Shake(0.5f, 1f, CameraShake.ShakeMode.XY);
                sor.PlayOneShot(clBlaBlaDamage, 1.2f);
                sor.PlayOneShot(clBlaBlaCat, 1.4f);
                state = 2;
                // A hit during the ray charge ends it: the ray and its sound stop for the move.
                ray.SetActive(false);
                sorDeathRay.Stop();
                // Extends the right bound of the camera and of player movement to the phase 2
                // area.
                camscr.limXmax = camRightLim2.position.x;
                ggscr.maxX = ggRightLim2.position.x;
                cat = true;
                break;
            case 2:
                foreach (var item in twoDamage)
                {
                    item.SetActive(false);
                }
                psFlare1.Stop();
                psFlare2.Stop();
                psWings.Play();
                psGears.Play();
                psLittleExp.Play();
                CameraShake.Shake(0.5f, 1f, CameraShake.ShakeMode.XY);
                // Shortens the current volley wait to 1 s, so a rocket follows soon after this
                // hit.
                timerrocketsimple = 1f;
                sor.PlayOneShot(clBlaBlaDamage, 1.2f);
                state = 3;
                break;
            case 3:
                bodynoneDamage.SetActive(false);
                bodyoneDamage.SetActive(true);
                psFlare3.Play();
                psGears.Play();
                psLittleExp.Play();
                CameraShake.Shake(0.5f, 1f, CameraShake.ShakeMode.XY);
                state = 4;
                // Extends the right bounds again, this time to the phase 3 area.
                camscr.limXmax = camRightLim3.position.x;
                ggscr.maxX = ggRightLim3.position.x;
                animWeapon.SetInteger("weapon", 4);
                sor.PlayOneShot(clBlaBlaDamage, 1.2f);
                sor.PlayOneShot(clBlaBlaCat, 1.4f);
                cat = true;
                break;
            case 4:
                bodyoneDamage.SetActive(false);
                bodytwoDamage.SetActive(true);
                psFlare4.Play();
                psFlare5.Play();
                psLittleExp.Play();
                psGears.Play();
                CameraShake.Shake(0.5f, 1f, CameraShake.ShakeMode.XY);
                sor.PlayOneShot(clBlaBlaDamage);
                state = 5;
                break;
            case 5:
                psFire.gameObject.SetActive(true);
                psFire.Play();
                CameraShake.Shake(2f, 1f, CameraShake.ShakeMode.XY);
                psGears.Play();
                // The body stops and floats for the finale, since gravity has been on since the
                // end of the saw wave.
                rb.velocity = Vector2.zero;
                rb.gravityScale = 0f;
                sor.PlayOneShot(clBlaBlaDamage, 1.2f);
                sor.PlayOneShot(clAlert, 1f);
                sor.PlayOneShot(clBlaBlaCat, 1.4f);
                state = 6;
                cat = true;
                break;
            case 6:
                break;


        }
    }

    public void Set2Lim()
    {
        // Left bounds for the phase 2 area; StateChange sets the matching right bounds.
        camscr.limXmin = camLeftLim2.position.x;
        ggscr.minX = ggLeftLim2.position.x;
    }
    public void Set3Lim()
    {
        // Left bounds for the phase 3 area.
        camscr.limXmin = camLeftLim3.position.x;
        ggscr.minX = ggLeftLim3.position.x;
    }
    public void DownFall()
    {
        CameraShake.Shake(0.8f, 1f, CameraShake.ShakeMode.XY);
    }

    public void SetDownFallEnd()
    {
        downfall = false;
        // Snaps back to the phase 1 height, keeps the x reached, and stops.
        this.transform.position = new Vector2(this.transform.position.x, startpostransf1.position.y);
        rb.velocity = Vector2.zero;
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // Every collision stops the body, whatever it hit.
        rb.velocity = Vector2.zero;
        if (col.gameObject.tag == "Player")
        {
            ggscr.MechanoidDeath();
        }
        // Bomb hits count only outside transitions. Saw hits in phase 3 count even while cat is
        // set, and once state is 6 StateChange ignores them.
        if (col.gameObject.tag == "bomb" && !cat)
        {
            StateChange();
        }
        if (numOfScene == 3 && col.gameObject.tag == "saw")
        {
            StateChange();
        }
        // In phase 3, touching layer 8 or the default layer 0 bounces the body up by upForce, at
        // most once until jump is cleared.
        if (numOfScene == 3 && col.gameObject.layer == 8 || numOfScene == 3 && col.gameObject.layer == 0)
        {
            if (!jump)
            {
                rb.AddForce(new Vector2(0, upForce));//jump
                timerjump = 0.5f;
                // From state 6 on, the bounce is silent and has no shake.
                if (state < 6)
                {
                    psGears.Play();
                    CameraShake.Shake(0.5f, 1f, CameraShake.ShakeMode.XY);
                    Aud.Stone();
                }
                jump = true;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Same rule as bomb hits: ignored while a transition is running.
        if (col.gameObject.tag == "deathmiddle" && !cat)
        {
            StateChange();
        }
    }

    void Flip()
    {
        isFacingLeft = !isFacingLeft;
        // Negating localScale.x mirrors the sprite together with its children.
        Vector3 localScale = transform.localScale;
        localScale.x *= -1;
        transform.localScale = localScale;
    }
}
