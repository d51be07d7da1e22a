/*
 * Ends the player's scripted walk at a stage boundary while the player stays inside with both
 * notfree and movin set, choosing the action by stageOFSTOPTRIG. Cases 2–6 hide the previous stage
 * and box, restart the matching stage and halt the walk; only cases 2–5 clear notfree. Case 7
 * opens the boss dialog, moves the camera offset to (-6, 5), halts the walk and turns the player
 * around. Other values do nothing.
 */
using UnityEngine;

public class F_Stop_Trigger : MonoBehaviour
{
    public GGMovement ggmove;
    public Camera2DFollow camscript;
    public F_Stage stage1, stage2, stage3, stage4, stage5;
    public F_Stage_Boss stage6;
    public int stageOFSTOPTRIG;

    public GameObject previousStage, previousBOX;

    private void OnTriggerStay2D(Collider2D col)
    {
        if (ggmove.notfree && ggmove.movin && col.gameObject.tag == "Player")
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
                    stage6.NewDialog();
                    camscript.xshift = -6f;
                    camscript.yshift = 5f;
                    ggmove.movin = false;
                    ggmove.goright = 0;
                    // movin is cleared just above, so the stay check fails on later frames and the
                    // player is flipped only once per stop.
                    ggmove.Flip();
                    break;

            }

        }

    }

}
