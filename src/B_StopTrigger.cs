/*
 * While the object tagged "Player" stays in this trigger and ggmove has both notfree and movin
 * set, this hides previousStage and previousBOX, then calls Restart on the stage selected by
 * stageOFSTOPTRIG. After that it halts ggmove by clearing movin and goright, and for stages 2 to 7
 * it also clears notfree.
 */
using UnityEngine;

public class B_StopTrigger : MonoBehaviour {
	public GGMovement ggmove;
	public Camera2DFollow camscript;
	public B_Stage_1 stage1;
	public B_Stage_2 stage2;
	public B_Stage_3 stage3;
	public B_Stage_4 stage4;
	public B_Stage_5 stage5;
	public B_Stage_6 stage6;
	public B_Stage_7 stage7;
	public B_Stage_8 stage8;
	public int stageOFSTOPTRIG;
	public GameObject previousStage;
	public GameObject previousBOX;

	void OnTriggerStay2D (Collider2D col) {
		// All three checks must hold. Clearing movin below makes the condition false on the next
		// physics step, so each arrival triggers a restart only once.
		if (ggmove.notfree && ggmove.movin && col.gameObject.tag == "Player") {
			switch (stageOFSTOPTRIG) {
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
			// This case leaves notfree set, unlike cases 2 to 7; any stage number outside 2 to 8,
			// including 1, does nothing.
			case 8:
				previousStage.SetActive(false);
				previousBOX.SetActive(false);
				stage8.Restart();
				ggmove.movin = false;
				ggmove.goright = 0;
				break;
			}
		}
	}
}
