/*
 * Runs the first tutorial stage as a checklist. tutnum selects a sub-step from 1 to 5, and the
 * public Set_N_Stage methods switch the panels, enemies, platforms and weapon for each sub-step.
 * Update watches input and scene state and flips each No marker to its Yes twin. When a sub-step's
 * goal is met while the player is free, Update sets the player walking toward stopTrigger and sets
 * notfree, so that check fires only once. SkipTutor clears everything and sends the player right,
 * and Restart returns the whole stage to its opening state with tutnum 0.
 */
using UnityEngine;

public class A_Stage_1 : MonoBehaviour
{
    public GameObject ggindian;
    public GameObject uiKusaam;
    public GameObject stopTrigger;
    public GameObject platformSmallInd;
    public GameObject smallInd;
    public GameObject platShooter;
    public GameObject shooterInd;
    public GameObject bigInd;
    public GameObject platPoison;
    public GameObject allPlat;
    public GameObject coin1;
    public GameObject coin2;
    public GameObject coin3;
    public GameObject coin4;
    public GameObject coin5;
    public GameObject allSmall;
    public GameObject allShooter;
    public GameObject stoptrigger;
    public GameObject skipImage;
    public CamSozeDecrease camsizescr;

    public GGMovement ggmove;

    public Vector2 ggStartPos;

    public Camera2DFollow camscript;
    public float camXmin;
    public float camXmax;
    public float camYmin;
    public float camYmax;

    public float camX;
    public float camY;

    public float ggXmin;
    public float ggXmax;

    public float ggXmin_tutor2;
    public float ggXmax_tutor2;

    /// <summary>
    /// Current sub-step, 1 to 5. The value 0, set by Restart and SkipTutor, makes Update's switch
    /// do nothing.
    /// </summary>
    public int tutnum;

    public Flag flagscr;

    public GameObject panel_1;
    public GameObject panel_2;
    public GameObject panel_3;
    public GameObject panel_4;
    public GameObject panel_5;

    public GameObject runYes;
    public GameObject runNo;
    public GameObject jumpYes;
    public GameObject jumpNo;
    public GameObject slideYes;
    public GameObject slideNo;
    public GameObject hitYes;
    public GameObject hitNo;
    public GameObject spearYes;
    public GameObject spearNo;
    public GameObject tomYes;
    public GameObject tomNo;
    public GameObject bigYes;
    public GameObject bigNo;
    public GameObject allYes;
    public GameObject allNo;


    public GameObject weap;
    public GameObject poison;
    public GameObject spearPref;
    public GameObject tomPref;
    public GameObject clubPref;
    public GameObject poisonPref;
    public Animator animatorGG;
    public Animator animatorTeelKus;
    public SpriteRenderer fade;

    /// <summary>
    /// timerOn and timer make a one-second delay in sub-step 1 after all four moves are done; in
    /// sub-step 5, timer alone counts the delay before panel_5 closes.
    /// </summary>
    private bool timerOn;
    private float timer;
    /// <summary>
    /// Starts the scene with the player at ggStartPos, walking right with notfree set, before any
    /// Restart call.
    /// </summary>
    void Awake()
    {
         ggindian.transform.position = ggStartPos;
        ggmove.notfree = true;
         ggmove.movin = true;
         ggmove.goright = 1;
    }
    void Start()
    {
    }

    void Update()
    {
        // Fire3 skips the tutorial only while notfree is clear, so it is ignored while the player
        // is being walked by script.
        if (!ggmove.notfree && Input.GetButtonDown("Fire3"))
        {
            SkipTutor();
        }
        switch (tutnum)
        {
            case 1:

                // Each check runs only while its Yes marker is hidden, so a move is recorded once
                // and later presses do nothing.
                if (!runYes.activeInHierarchy && Input.GetAxis("Horizontal") != 0)
                {
                    runNo.SetActive(false);
                    runYes.SetActive(true);
                }
                // A jump pressed during a slide does not count.
                if (!jumpYes.activeInHierarchy && Input.GetButtonDown("Jump") && !ggmove.slide)
                {

                    jumpNo.SetActive(false);
                    jumpYes.SetActive(true);
                }
                // A slide counts only when it starts on the ground. The hit below counts while
                // Fire1 is held, not only on the press.
                if (!slideYes.activeInHierarchy && Input.GetButtonDown("Fire2")&& ggmove.isGrounded)
                {
                    slideNo.SetActive(false);
                    slideYes.SetActive(true);
                }
                if (!hitYes.activeInHierarchy && Input.GetButton("Fire1"))
                {
                    hitNo.SetActive(false);
                    hitYes.SetActive(true);
                }
                // Once all four Yes markers show, a one-second timer starts. At 60 frames per
                // second, for example, it expires after about 60 frames.
                if (!timerOn)
                {
                    if (runYes.activeInHierarchy && jumpYes.activeInHierarchy && slideYes.activeInHierarchy && hitYes.activeInHierarchy)
                    {
                        timer = 1;
                        timerOn = true;
                    }
                }
                else
                {
                    if (timer <= 0)
                    {
                        if (!ggmove.notfree)
                        {
                            ggmove.movin = true;
                            // Walk direction is right if the player is at or left of stopTrigger's
                            // x and left otherwise, so the player always heads toward it.
                            if (ggindian.transform.position.x <= stopTrigger.transform.position.x)
                            {
                                ggmove.goright = 1;
                            }
                            else
                                ggmove.goright = -1;

                            ggmove.notfree = true;
                        }
                    }
                    else
                    {
                        timer -= Time.deltaTime;
                    }
                }

                

                
                break;


            case 2:

                // Re-shows the spear whenever it is hidden, except while the animator state is 4.
                if(animatorGG.GetFloat("state") != 4 && !weap.activeInHierarchy)
                {
                    weap.SetActive(true);
                }

                // The spear goal is met once smallInd is no longer active in the hierarchy and the
                // player is free.
                if (!smallInd.activeInHierarchy && !ggmove.notfree)
                {
                    if (!spearYes.activeInHierarchy)
                    {
                        spearNo.SetActive(false);
                        spearYes.SetActive(true);
                    }
                    ggmove.movin = true;
                    if (ggindian.transform.position.x <= stopTrigger.transform.position.x)
                    {
                        ggmove.goright = 1;
                    }
                    else
                        ggmove.goright = -1;

                    ggmove.notfree = true;
                }
                break;

            case 3:

                // Same pattern as sub-step 2, but with the tomPref weapon, held back while the
                // state is 6, and shooterInd as the target.
                if (animatorGG.GetFloat("state") != 6 && !weap.activeInHierarchy)
                {
                    weap.SetActive(true);
                }

                if (!shooterInd.activeInHierarchy && !ggmove.notfree)
                {
                    if (!tomYes.activeInHierarchy)
                    {
                        tomNo.SetActive(false);
                        tomYes.SetActive(true);
                    }
                    ggmove.movin = true;
                    if (ggindian.transform.position.x <= stopTrigger.transform.position.x)
                    {
                        ggmove.goright = 1;
                    }
                    else
                        ggmove.goright = -1;

                    ggmove.notfree = true;
                }
                
                break;

            case 4:

                // poisonPref is re-shown when hidden unless the state is 3, and the club is
                // re-shown unless the state is 2 or 3.
                if (animatorGG.GetFloat("state") != 3 && !poisonPref.activeInHierarchy)
                {
                    poisonPref.SetActive(true);
                }
                if (animatorGG.GetFloat("state") != 2 && animatorGG.GetFloat("state") != 3 && !weap.activeInHierarchy)
                {
                    weap.SetActive(true);
                }
                // Unlike the earlier sub-steps, this goal also needs the player to be alive, so
                // removing bigInd while dead does not count.
                if (!bigInd.activeInHierarchy && !ggmove.notfree && !ggmove.dead)
                {
                    if (!bigYes.activeInHierarchy)
                    {
                        bigNo.SetActive(false);
                        bigYes.SetActive(true);
                    }
                    ggmove.movin = true;
                    if (ggindian.transform.position.x <= stopTrigger.transform.position.x)
                    {
                        ggmove.goright = 1;
                    }
                    else
                        ggmove.goright = -1;

                    ggmove.notfree = true;
                }
                break;

            case 5:
                // Waits for flagscr.ready while panel_5 is up. Set_5_Stage set timer to 1, so
                // about one second later animatorTeelKus gets Hide and panel_5 closes, which also
                // stops this branch from running again.
                if (flagscr.ready && panel_5.activeInHierarchy && !timerOn)
                {
                    if (!allYes.activeInHierarchy)
                    {
                        allYes.SetActive(true);
                        allNo.SetActive(false);
                    }

                    if (timer <= 0)
                    {

                        animatorTeelKus.SetBool("Hide", true);
                        panel_5.SetActive(false);
                        skipImage.SetActive(false);
                    }
                    else
                    {
                        timer -= Time.deltaTime;
                    }
                }
                
                break;

        }
    }
    /// <summary>
    /// Each sub-step setter hides only the panel before it, so the setters expect to be called in
    /// order.
    /// </summary>
    public void Set_1_Stage()
    {
        panel_1.SetActive(true);
        tutnum = 1;
        uiKusaam.SetActive(true);
        skipImage.SetActive(true);
    }
    public void Set_2_Stage()
    {
        // weap now points at the spear. Update re-shows whatever weap references, so the later
        // setters hide it before changing the reference.
        weap = spearPref;
        ggmove.minX = ggXmin_tutor2;
        ggmove.maxX = ggXmax_tutor2;
        panel_1.SetActive(false);
        panel_2.SetActive(true);
        tutnum = 2;
        platformSmallInd.SetActive(true);
        smallInd.SetActive(true);
    }


    public void Set_3_Stage()
    {
        ggmove.minX = ggXmin_tutor2;
        // The right bound is widened by 4: with ggXmax_tutor2 at 10, the player may walk to x 14.
        ggmove.maxX = ggXmax_tutor2 + 4;
        panel_2.SetActive(false);
        panel_3.SetActive(true);
        tutnum = 3;
        platformSmallInd.SetActive(false);
        smallInd.SetActive(false);
        platShooter.SetActive(true);
        shooterInd.SetActive(true);
        // Hides the spear before the reference moves to tomPref; otherwise the spear would stay
        // visible with nothing tracking it.
        if (weap.activeInHierarchy)
        {
            weap.SetActive(false);
        }
        weap = tomPref;
       
    }

    public void Set_4_Stage()
    {
        ggmove.minX = ggXmin;
        ggmove.maxX = ggXmax;
        panel_3.SetActive(false);
        panel_4.SetActive(true);
        tutnum = 4;
        platShooter.SetActive(false);
        shooterInd.SetActive(false);
        if (weap.activeInHierarchy)
        {
            weap.SetActive(false);
        }
        // The club is shown at once here, while the earlier weapons appear only through Update's
        // re-show checks.
        weap = clubPref;
        weap.SetActive(true);
        platPoison.SetActive(true);
        bigInd.SetActive(true);
    }

    public void Set_5_Stage()
    {
        panel_4.SetActive(false);
        panel_5.SetActive(true);
        tutnum = 5;
        if (weap.activeInHierarchy)
        {
            weap.SetActive(false);
        }
        // weap stays the club but is left hidden, and case 5 of Update never re-shows it.
        weap = clubPref;
        poisonPref.SetActive(false);
        platPoison.SetActive(false);
        bigInd.SetActive(false);
        coin1.SetActive(true);
        coin2.SetActive(true);
        coin3.SetActive(true);
        coin4.SetActive(true);
        coin5.SetActive(true);
        allSmall.SetActive(true);
        allShooter.SetActive(true);
        allPlat.SetActive(true);
        // Arms the one-second delay used by case 5. It also clears the timerOn left over from
        // sub-step 1, which would otherwise block that case.
        timerOn = false;
        timer = 1;



    }

    /// <summary>
    /// Abandons the tutorial: tutnum 0 stops Update's checks, every tutorial object and weapon is
    /// hidden, and the player is revived and sent walking right.
    /// </summary>
    public void SkipTutor()
    {
        skipImage.SetActive(false);
        tutnum = 0;

        animatorTeelKus.SetBool("Hide", true);

        stoptrigger.SetActive(false);

        // Each counter is set to 1 just before its Minus call, so each call starts from a count of
        // 1.
        flagscr.curcoins = 1;
        flagscr.MinusCoin();
        flagscr.curenemies = 1;
        flagscr.MinusEnemy();

        platformSmallInd.SetActive(false);
        smallInd.SetActive(false);
        platShooter.SetActive(false);
        shooterInd.SetActive(false);
        platPoison.SetActive(false);
        bigInd.SetActive(false);
        coin1.SetActive(false);
        coin2.SetActive(false);
        coin3.SetActive(false);
        coin4.SetActive(false);
        coin5.SetActive(false);
        allSmall.SetActive(false);
        allShooter.SetActive(false);
        allPlat.SetActive(false);

        if (weap != null)
        {
            weap.SetActive(false);
        }
        poisonPref.SetActive(false);

        ggmove.dead = false;
        animatorGG.SetBool("dead", false);
        animatorGG.SetFloat("state", 0);
        ggmove.notfree = true;
        ggmove.movin = true;
        ggmove.goright = 1;

        panel_1.SetActive(false);
        panel_2.SetActive(false);
        panel_3.SetActive(false);
        panel_4.SetActive(false);
        panel_5.SetActive(false);
    }

    /// <summary>
    /// Returns the stage to its opening state: the player is revived at ggStartPos, tutnum is 0,
    /// all panels and tutorial objects are hidden, the checklist shows No, and the camera and
    /// movement limits are restored.
    /// </summary>
    public void Restart()
    {
        skipImage.SetActive(false);

        animatorTeelKus.SetBool("Hide", false);
        fade.color = Color.clear;
        stoptrigger.SetActive(true);
        ggmove.dead = false;
        ggmove.health = 1;
        animatorGG.SetBool("dead", false);
        animatorGG.SetFloat("state", 0);
        // weap is checked for null because no weapon may have been assigned to it yet.
        if (weap != null)
        {
            weap.SetActive(false);
        }
        poisonPref.SetActive(false);
        // Clearing timerOn lets sub-step 1 start its delay again on the next run.
        timerOn = false;

        tutnum = 0;
        uiKusaam.SetActive(false);
        ggindian.transform.position = ggStartPos;
        ggmove.Sparcles();
        ggmove.notfree = true;
        ggmove.movin = true;
        ggmove.goright = 1;

        camscript.limXmin = camXmin;
        camscript.limXmax = camXmax;
        camscript.limYmin = camYmin;
        camscript.limYmax = camYmax;
        ggmove.minX = ggXmin;
        ggmove.maxX = ggXmax;

        flagscr.Restart();

        panel_1.SetActive(false);
        panel_2.SetActive(false);
        panel_3.SetActive(false);
        panel_4.SetActive(false);
        panel_5.SetActive(false);

        // cat is set true here, while stages 2 to 4 clear it when the player is freed.
        camscript.cat = true;
        camscript.deadfall = false;


        // Calls camsizescr.Start directly to rerun its setup, since Unity itself calls Start only
        // once per component.
        camsizescr.Start();
        SetAllYesNoToNo();

        platformSmallInd.SetActive(false);
        smallInd.SetActive(false);
        platShooter.SetActive(false);
        shooterInd.SetActive(false);
        platPoison.SetActive(false);
        bigInd.SetActive(false);
        coin1.SetActive(false);
        coin2.SetActive(false);
        coin3.SetActive(false);
        coin4.SetActive(false);
        coin5.SetActive(false);
        allSmall.SetActive(false);
        allShooter.SetActive(false);
        allPlat.SetActive(false);

    }

    /// <summary>
    /// Puts every checklist pair back to its No state.
    /// </summary>
    public void SetAllYesNoToNo()
    {
        runYes.SetActive(false);
        runNo.SetActive(true);
        jumpNo.SetActive(true);
        jumpYes.SetActive(false);
        slideNo.SetActive(true);
        slideYes.SetActive(false);
        hitNo.SetActive(true);
        hitYes.SetActive(false);
        spearNo.SetActive(true);
        spearYes.SetActive(false);
        tomNo.SetActive(true);
        tomYes.SetActive(false);
        bigNo.SetActive(true);
        bigYes.SetActive(false);
        allNo.SetActive(true);
        allYes.SetActive(false);
    }
}
