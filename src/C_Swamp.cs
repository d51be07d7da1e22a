/*
 * Drives the swamp stages from one number. RestartStage enables that stage's object, turns off the
 * one numbered one lower and calls its Restart. It runs in Awake with the inspector value and
 * again on R or JoystickButton4.
 */
using UnityEngine;

public class C_Swamp : MonoBehaviour {

	public int stage;

	public GameObject stage_1, stage_2, stage_3, stage_4, stage_5, stage_6;

	public C_Stage scr1;
	public C_Stage scr2;
	public C_Stage scr3;
	public C_Stage scr4;
	public C_Stage scr5;
	public C_Stage_Boss scr6;

	public GameObject pan1;
	public GameObject pan2;

	private void Awake () {
		RestartStage ();
	}

	public void RestartStage () {
		// Stages 1 to 5 all use C_Stage, configured per object, and stage 6 uses C_Stage_Boss. Any
		// other value does nothing.
		switch (stage) {
		case 1:
			stage_1.SetActive (true);
			scr1.Restart ();
			break;

		case 2:
			stage_1.SetActive (false);
			stage_2.SetActive (true);
			scr2.Restart ();
			break;

		case 3:
			stage_2.SetActive (false);
			stage_3.SetActive (true);
			scr3.Restart ();
			break;

		case 4:
			stage_3.SetActive (false);
			stage_4.SetActive (true);
			scr4.Restart ();
			break;

		case 5:
			stage_4.SetActive (false);
			stage_5.SetActive (true);
			scr5.Restart ();
			break;

		case 6:
			stage_5.SetActive (false);
			stage_6.SetActive (true);
			scr6.Restart ();
			break;
		}
	}


	private void Update() {
		if (Input.GetKeyDown (KeyCode.JoystickButton4) || Input.GetKeyDown (KeyCode.R)) {
			// timeScale is reset to 1 and both panels are hidden before restarting, so play
			// resumes at normal speed.
			Time.timeScale = 1;
			pan1.SetActive (false);
			pan2.SetActive (false);
			RestartStage ();
		}
	}
}
