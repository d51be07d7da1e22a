/*
 * Moves the player into the next stage when it reaches this trigger during a locked walk. The
 * previous stage and its box are hidden, the stage chosen by stageOFSTOPTRIG is restarted, and the
 * walk is stopped.
 */
using UnityEngine;

public class D_StopTrigger : MonoBehaviour
{
	public GGMovement ggmove;
	public Camera2DFollow camscript;
	public D_Stage stage1, stage2, stage3, stage4, stage5;
	public D_Stage_Boss stage6;
	public int stageOFSTOPTRIG;
	public GameObject previousStage, previousBOX;
	
	void OnTriggerStay2D(Collider2D col)
	{
		// Clearing movin in each case makes this check fail on later frames, so each arrival is
		// handled once; values outside 2 to 6 do nothing.
		if (col.gameObject.tag == "Player" && ggmove.notfree == true && ggmove.movin == true)
		{
			switch (stageOFSTOPTRIG)
			{
				case 2:
				previousStage.SetActive(false); previousBOX.SetActive(false);
				stage2.Restart();
				ggmove.movin = false; ggmove.goright = 0; ggmove.notfree = false;
				break;
			
				case 3:
				previousStage.SetActive(false); previousBOX.SetActive(false);
				stage3.Restart();
				ggmove.movin = false; ggmove.goright = 0; ggmove.notfree = false;
				break;
			
				case 4:
				previousStage.SetActive(false); previousBOX.SetActive(false);
				stage4.Restart();
				ggmove.movin = false; ggmove.goright = 0; ggmove.notfree = false;
				break;
			
				case 5:
				previousStage.SetActive(false); previousBOX.SetActive(false);
				stage5.Restart();
				ggmove.movin = false; ggmove.goright = 0; ggmove.notfree = false;
				break;
			
				case 6:
				previousStage.SetActive(false); previousBOX.SetActive(false);
				stage6.Restart();
				ggmove.movin = false; ggmove.goright = 0;
				break;
			}
		}
	}
}
