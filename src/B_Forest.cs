/*
 * Drives the forest stages from one number. RestartStage enables that stage's object, turns off
 * the one numbered one lower and calls its Restart, which writes the number back into stage. It
 * runs in Awake with the inspector value and again on R or JoystickButton4.
 */
using UnityEngine;

public class B_Forest : MonoBehaviour {

	public int stage;

	public GameObject stage_1, stage_2, stage_3, stage_4, stage_5, stage_6, stage_7, stage_8;

	public B_Stage_1 scr1;
	public B_Stage_2 scr2;
	public B_Stage_3 scr3;
	public B_Stage_4 scr4;
	public B_Stage_5 scr5;
	public B_Stage_6 scr6;
	public B_Stage_7 scr7;
	public B_Stage_8 scr8;

	public GameObject pan1;
	public GameObject pan2;

	private void Awake () {
		RestartStage ();
	}

	public void RestartStage () {
		// A value outside 1 to 8 matches no case, so nothing is enabled or reset.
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

		case 7:
			stage_6.SetActive (false);
			stage_7.SetActive (true);
			scr7.Restart ();
			break;

		case 8:
			stage_7.SetActive (false);
			stage_8.SetActive (true);
			scr8.Restart ();
			break;
		}
	}


	private void Update() {
		if (Input.GetKeyDown (KeyCode.JoystickButton4) || Input.GetKeyDown (KeyCode.R)) {
			// timeScale returns to 1 and both panels are hidden before the restart, so play
			// resumes at normal speed whatever the scale was.
			Time.timeScale = 1;
			pan1.SetActive (false);
			pan2.SetActive (false);
			RestartStage ();
		}
	}
}
