/*
 * Runs a tutorial of up to eight stages. The stage field picks which stage GameObject is shown and
 * which stage script gets Restart called. Stages 2, 3 and 4 write their own number into stage
 * inside Restart, so a later restart replays that same stage. The R key or joystick button 4
 * restarts the current stage at any time.
 */
using UnityEngine;

public class A_Flowers_Tutor : MonoBehaviour
{ 
    public int stage;

    public GameObject stage_1;
    public GameObject stage_2;
    public GameObject stage_3;
    public GameObject stage_4;
    public GameObject stage_5;
    public GameObject stage_6;
    public GameObject stage_7;
    public GameObject stage_8;
    public A_Stage_1 scr1;
    public A_Stage_2 scr2;
    public A_Stage_3 scr3;
    public A_Stage_04 scr4;
    public A_Stage_5 scr5;
    public A_Stage_6 scr6;
    public A_Stage_7 scr7;
    public A_Stage_8 scr8;

    public GameObject pan1;
    public GameObject pan2;


    void Awake()
    {
        RestartStage();
    }

    public void RestartStage()
    {
        // Case n hides only stage n-1 before showing stage n, so stages are expected to be entered
        // in order. Case 1 hides nothing, and any value outside 1 to 8 changes nothing.
        switch (stage)
        {
            case 1:
                stage_1.SetActive(true);
                scr1.Restart();
                break;

            case 2:
                stage_1.SetActive(false);
                stage_2.SetActive(true);
                scr2.Restart();
                break;
            case 3:
                stage_2.SetActive(false);
                stage_3.SetActive(true);
                scr3.Restart();
                break;
            case 4:
                stage_3.SetActive(false);
                stage_4.SetActive(true);
                scr4.Restart();
                break;
            case 5:
                stage_4.SetActive(false);
                stage_5.SetActive(true);
                scr5.Restart();
                break;
            case 6:
                stage_5.SetActive(false);
                stage_6.SetActive(true);
                scr6.Restart();
                break;
            case 7:
                stage_6.SetActive(false);
                stage_7.SetActive(true);
                scr7.Restart();
                break;
            case 8:
                stage_7.SetActive(false);
                stage_8.SetActive(true);
                scr8.Restart();
                break;
             
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.JoystickButton4) || Input.GetKeyDown(KeyCode.R))
        {
            // Time scale goes back to 1 first, so the restarted stage runs even if time had been
            // slowed or stopped.
            Time.timeScale = 1f;
            pan1.SetActive(false);
            pan2.SetActive(false);
            RestartStage();
        } 
    }
}
