/*
 * While the Player stays in this trigger with ggmove.notfree set, it stops the scripted walk and
 * starts the stage given by stageOFSTOPTRIG. Stage 1 also halts camera following, turns the player
 * if not facing right and runs one of five tutorial steps picked by stage1.tutnum. Stage 2 needs
 * movin, hides previousStage and restarts stage 2. Stages 3 to 8 need movin and also hide
 * previousBOX. Each branch clears movin and sets goright to 0, so the stay callback does not
 * restart the stage on later steps.
 */
using UnityEngine;

public class StopCutTrigger : MonoBehaviour
{
    public GGMovement ggmove;
    public Camera2DFollow camscript;
    public A_Stage_1 stage1;
    public A_Stage_2 stage2;
    public A_Stage_3 stage3;
    public A_Stage_04 stage4;
    public A_Stage_5 stage5;
    public A_Stage_6 stage6;
    public A_Stage_7 stage7;
    public A_Stage_8 stage8;

    public int stageOFSTOPTRIG;


    public GameObject previousStage;
    public GameObject previousBOX;

    public Animator animTeel;

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Stage 1 does not check movin. notfree is cleared only for tutnum 0 to 4, so any
            // other value leaves this branch running on every step the player stays inside.
            if (ggmove.notfree && stageOFSTOPTRIG == 1)
            {
                ggmove.movin = false;
                ggmove.goright = 0;
                camscript.cat = false;
                if (!ggmove.isFacingRight)
                {
                    ggmove.Flip();
                }
                // tutnum picks one of Set_1_Stage to Set_5_Stage; for example, tutnum 2 calls
                // Set_3_Stage.
                switch (stage1.tutnum)
                {
                    case 0:
                        stage1.Set_1_Stage();
                        ggmove.notfree = false;
                        break;
                    case 1:
                        stage1.Set_2_Stage();
                        ggmove.notfree = false;
                        break;
                    case 2:
                        stage1.Set_3_Stage();
                        ggmove.notfree = false;
                        break;
                    case 3:
                        stage1.Set_4_Stage();
                        ggmove.notfree = false;
                        break;
                    case 4:
                        stage1.Set_5_Stage();
                        ggmove.notfree = false;
                        break;
                }
            }
            // Stage 2 leaves notfree set; clearing movin is what keeps this branch and the switch
            // below from running again.
            if(ggmove.notfree && stageOFSTOPTRIG == 2 && ggmove.movin)
            {
                previousStage.SetActive(false);
                stage2.Restart();
                ggmove.movin = false;
                ggmove.goright = 0;
            }

            // Values outside 3 to 8 match no case and change nothing here.
            if(ggmove.notfree && ggmove.movin)
            {
                switch(stageOFSTOPTRIG)
                {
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
                        ggmove.notfree = false;
                        break;
                    case 7:
                        previousStage.SetActive(false);
                        previousBOX.SetActive(false);
                        stage7.Restart();
                        ggmove.movin = false;
                        ggmove.goright = 0;
                        ggmove.notfree = false;
                        break;
                    case 8:
                        previousStage.SetActive(false);
                        previousBOX.SetActive(false);
                        stage8.Restart();
                        ggmove.movin = false;
                        ggmove.goright = 0;
                        ggmove.notfree = false;
                        break;
                }
            }
        }
    }
}
