/*
 * Ends the player's scripted walk at a stage boundary. While the player stays inside with both
 * notfree and movin set, it acts on stageOFSTOPTRIG. Cases 2–6 hide the previous stage and its
 * box, restart the matching stage and halt the walk. Cases 2–5 also clear notfree, while case 6
 * leaves it set. Case 7 sets the boss dialog index to 5, opens a dialog and halts the walk. Any
 * other value does nothing.
 */
using UnityEngine;

public class E_Stop_Trigger : MonoBehaviour
{
    public GGMovement ggmove;
    public Camera2DFollow camscript;
    public E_Stage stage1, stage2, stage3, stage4, stage5;
    public E_Stage_Boss stage6;
    public int stageOFSTOPTRIG;

    public GameObject previousStage, previousBOX;

    private void OnTriggerStay2D(Collider2D col)
    {
        // Every case clears movin, so on later frames of the same stay this check fails until
        // Flag.NextStage sets movin again.
        if (col.gameObject.tag == "Player" && ggmove.notfree && ggmove.movin)
        {
            switch (stageOFSTOPTRIG)
            {
                case 2:
                    previousStage.SetActive(false);
                    previousBOX.SetActive(false);
                    stage2.Restart();
                    ggmove.movin = false;
                    ggmove.goright = 0;
                    ggmove.notfree = false;
                    break;
                case 3:
                    previousStage.SetActive(false);
                    previousBOX.SetActive(false);
                    stage3.Restart();
                    ggmove.movin = false;
                    ggmove.goright = 0;
                    ggmove.notfree = false;
                    break;
                case 4:
                    previousStage.SetActive(false);
                    previousBOX.SetActive(false);
                    stage4.Restart();
                    ggmove.movin = false;
                    ggmove.goright = 0;
                    ggmove.notfree = false;
                    break;
                case 5:
                    previousStage.SetActive(false);
                    previousBOX.SetActive(false);
                    stage5.Restart();
                    ggmove.movin = false;
                    ggmove.goright = 0;
                    ggmove.notfree = false;
                    break;
                case 6:
                    previousStage.SetActive(false);
                    previousBOX.SetActive(false);
                    stage6.Restart();
                    ggmove.movin = false;
                    ggmove.goright = 0;
                    break;
                case 7:
                    // Assigned before NewDialog is called, so that call sees index 5.
                    stage6.numofSpeech = 5;
                    stage6.NewDialog();
                    ggmove.movin = false;
                    ggmove.goright = 0;
                    break;
            }

        }

    }

}
