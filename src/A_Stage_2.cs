/*
 * Runs stage 2 as a timed dialogue. Restart holds the player with notfree and starts a countdown.
 * When the countdown ends, NewDialog shows the next of six panels and stops the timer. Pressing
 * Jump then calls DialogChange, which hides that panel and starts the countdown again. On the
 * seventh step it removes the speaker, shows box, frees the player and restarts the flag. Fire3
 * jumps to the end through SkipDialog.
 */
using UnityEngine;

public class A_Stage_2 : MonoBehaviour
{
    public A_Flowers_Tutor mainscr;
    public GameObject ggIndian;
    public GameObject teel_kusaam;
    public GameObject box;

    public Animator animTeel; 
    public Animator animatorGG;
    public GGMovement ggmove;

    public Camera2DFollow camscript;
    public float camXmin;
    public float camXmax;
    public float camYmin;
    public float camYmax;
    public float camX;
    public float camY;
    public float ggXmin;
    public float ggXmax;
    public Flag flagscr;
    public Vector2 ggStartPos;

    private bool timerOn;
    /// <summary>
    /// Seconds between closing one panel and showing the next. With 1.5, for example, panel 1
    /// appears 1.5 s after Restart.
    /// </summary>
    public float timer;
    private float timercur;//time for show text
    public int numofSpeech;//number of text 
    public GameObject panelDial_1;
    public GameObject panelDial_2;
    public GameObject panelDial_3;
    public GameObject panelDial_4;
    public GameObject panelDial_5;
    public GameObject panelDial_6;
    public GameObject skipImage;
    public SpriteRenderer fade;
    public GameObject blabla;
    public void Restart()
    {
        blabla.SetActive(false);
        panelDial_1.SetActive(false);
        panelDial_2.SetActive(false);
        panelDial_3.SetActive(false);
        panelDial_4.SetActive(false);
        panelDial_5.SetActive(false);
        panelDial_6.SetActive(false);
        skipImage.SetActive(false);
        box.SetActive(false);
        fade.color = Color.clear;

        // A player arriving from stage 1 keeps its position; in any other case, including a
        // replay, it is moved to ggStartPos. The check runs before stage is set to 2 at the end.
        if (mainscr.stage != 1)
        {
            ggIndian.transform.position = ggStartPos;
            ggmove.Sparcles();
        }


        ggmove.SetVelocityZero();
        ggmove.dead = false;
        ggmove.health = 1;
        animatorGG.SetBool("dead", false);
        animatorGG.SetFloat("state", 0);
        camscript.limXmin = camXmin;
        camscript.limXmax = camXmax;
        camscript.limYmin = camYmin;
        camscript.limYmax = camYmax;
        camscript.damping = 0.25f;
        camscript.deadfall = false;

        ggmove.minX = ggXmin;
        ggmove.maxX = ggXmax;
        teel_kusaam.SetActive(true);
        animTeel.SetBool("Cat", true);
        ggmove.notfree = true;

        numofSpeech = 0;

        // The dialogue starts from numofSpeech 0 with the timer running, so the first panel
        // appears after one timer interval.
        timerOn = true;
        timercur = timer;
        mainscr.stage = 2;
    }


    /// <summary>
    /// Hides the panel for the current numofSpeech and restarts the countdown. numofSpeech 0 or 7
    /// matches no case, so Jump presses do nothing then.
    /// </summary>
    public void DialogChange()
    {
        switch (numofSpeech)
        {
            case 1:
                panelDial_1.SetActive(false);
                timerOn = true;
                timercur = timer;
                break;
            case 2:
                panelDial_2.SetActive(false);
                timerOn = true;
                timercur = timer;
                break;
            case 3:
                panelDial_3.SetActive(false);
                timerOn = true;
                timercur = timer;
                break;
            case 4:
                panelDial_4.SetActive(false);
                timerOn = true;
                timercur = timer;
                break;
            case 5:
                panelDial_5.SetActive(false);
                timerOn = true;
                timercur = timer;
                break;

            case 6:
                panelDial_6.SetActive(false);
                animTeel.SetBool("Cat", false);
                timerOn = true;
                timercur = timer;
                break;

        }
    }
    /// <summary>
    /// Called when the countdown ends. It stops the timer first, so that Update waits for Jump,
    /// then advances numofSpeech by one.
    /// </summary>
    public void NewDialog()
    {
        timerOn = false;
        numofSpeech++;

        switch (numofSpeech)
        {
            case 1:
                panelDial_1.SetActive(true);
                skipImage.SetActive(true);
                blabla.SetActive(true);
                break;

            case 2:
                panelDial_2.SetActive(true);
                break;
            case 3:
                panelDial_3.SetActive(true);
                break;
            case 4:
                panelDial_4.SetActive(true);
                break;
            case 5:
                panelDial_5.SetActive(true);
                break;
            case 6:
                panelDial_6.SetActive(true);
               
                break;

            // Step 7 hands control back: the player is freed, and the camera and movement limits
            // are set again. timerOn stays false, so the dialogue does not advance any further.
            case 7:
                box.SetActive(true);
                
                camscript.cat = false;
                teel_kusaam.SetActive(false);
                
                ggmove.notfree = false;
                flagscr.Restart();
                camscript.limXmax = camXmax;
                camscript.limXmin = camXmin;
                camscript.limYmax = camYmax;
                camscript.limYmin = camYmin;
                ggmove.minX = ggXmin;
                ggmove.maxX = ggXmax;
                skipImage.SetActive(false);
                blabla.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// Sets numofSpeech to the last panel and reuses DialogChange, so the usual countdown still
    /// runs once before step 7 frees the player.
    /// </summary>
    public void SkipDialog()
    {
        numofSpeech = 6;
        panelDial_1.SetActive(false);
        panelDial_2.SetActive(false);
        panelDial_3.SetActive(false);
        panelDial_4.SetActive(false);
        panelDial_5.SetActive(false);
        panelDial_6.SetActive(false);
        DialogChange();
    }

    void Update()
    {
        // Skipping works only in stage 2, before step 7, and while skipImage is up, which
        // NewDialog shows from step 1 until step 7.
        if (numofSpeech != 7 && Input.GetButtonDown("Fire3") && mainscr.stage == 2 && skipImage.activeInHierarchy)
        {
            SkipDialog();
        }
        if (timerOn)
        {
            if (timercur <= 0)
            {
                NewDialog();
            }
            else
            {
                timercur -= Time.deltaTime;
            }

        }
        else
        {
            // While the timer is off, a panel is waiting, so Jump dismisses it.
            if (Input.GetButtonDown("Jump"))
            {
                DialogChange();
            }
        }
    }
}
