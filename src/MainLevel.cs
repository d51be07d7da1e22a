/*
 * Runs the stages of one level. Start registers this object with scrUI and activates the current
 * stage; RestartStage turns on stages[stage] and calls Restart on the script at the same index in
 * scripts. Pressing R or joystick button 4 restarts the stage only while scrGG.movin is false.
 */
using UnityEngine;

public class MainLevel : MonoBehaviour
{
    public int stage;
    public int level;
    public GameObject[] stages;

    public Stage[] scripts;
    public UIscript scrUI;

    public GGMovement scrGG;
    public GameObject panel, panelEnd;

    void Start()
    {
        scrUI.mainscript = this;
        RestartStage();
    }

    public void RestartStage()
    {
        if (stage == 0)
        {
            stages[stage].SetActive(true);
            scripts[stage].Restart();
        }
        else
        {
            // Only the immediately previous stage is hidden; for example, stage 2 hides stages[1].
            stages[stage - 1].SetActive(false);
            stages[stage].SetActive(true);
            scripts[stage].Restart();
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.JoystickButton4) || Input.GetKeyDown(KeyCode.R))
        {
            if (!scrGG.movin)
            {
                // The time scale is restored because the hidden panels may have paused the game.
                Time.timeScale = 1;
                panel.SetActive(false);
                panelEnd.SetActive(false);
                RestartStage();
            }
        }
    }

}
