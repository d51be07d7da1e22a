/*
 * Uses the same pattern as B_StopTrigger for C_Stage stages. While the Player-tagged object stays
 * in the trigger with ggmove's notfree and movin set, it hides the previous stage and box,
 * restarts stage 2 to 6 and stops ggmove.
 */
using UnityEngine;

public class C_Stop_Trigger : MonoBehaviour {
	public GGMovement ggmove;
	public Camera2DFollow camscript;
	public C_Stage stage1;
	public C_Stage stage2;
	public C_Stage stage3;
	public C_Stage stage4;
	public C_Stage stage5;
	public C_Stage_Boss stage6;
	public int stageOFSTOPTRIG;
	public GameObject previousStage;
	public GameObject previousBOX;
	
	void OnTriggerStay2D (Collider2D col) {
		// Clearing movin makes this check false on the next step, so the restart happens once per
		// arrival.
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
			// The boss case leaves notfree set, unlike cases 2 to 5; numbers outside 2 to 6,
			// including 1, do nothing.
			case 6:
				previousStage.SetActive(false);
				previousBOX.SetActive(false);
				stage6.Restart();
				ggmove.movin = false;
				ggmove.goright = 0;
				break;
			}
		}
	}
}
