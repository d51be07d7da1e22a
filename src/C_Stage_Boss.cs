/*
 * Runs the swamp boss stage, stage 6. Restart freezes the player, hides the dialogue UI and starts
 * a countdown. Each expiry calls NewDialog: speeches 1 and 2 show a panel until Jump, which
 * DialogChange turns into a new countdown. Speech 3 frees the player and sets Chuck's animator and
 * stage to 1.
 */
using UnityEngine;

public class C_Stage_Boss : MonoBehaviour {

	public C_Swamp mainscr;

	public GameObject ggIndian;
	public GameObject box;
	public GameObject blabla;

	public Animator animatorGG;
	public GGMovement ggmove;
	public Camera2DFollow camscript;

	public float camXmin;
	public float camXmax;
	public float camYmin;
	public float camYmax;

	public float ggXmin;
	public float ggXmax;

	public Vector2 ggStartPos;

	public SpriteRenderer fade;

	private bool timerOn;
	public float timer;
	private float timercur;
	public int numofSpeech;

	public GameObject panelDial_1;
	public GameObject panelDial_2;
	public GameObject skipImage;
	public Animator animChuck;
	public GameObject flagUI;

	public Chuck chuckscr;

	public void Restart() {

		flagUI.SetActive (false);
		Aud.ToBossMucic ();

		blabla.SetActive (false);
		panelDial_1.SetActive (false);
		panelDial_2.SetActive (false);
		skipImage.SetActive (false);

		box.SetActive(false);
		box.SetActive(true);

		fade.color = Color.clear;

		// This is checked before stage becomes 6. Coming from stage 5 keeps ggIndian where it is;
		// any other value resets it to ggStartPos.
		if (mainscr.stage != 5) {			
			ggIndian.transform.position = ggStartPos;
			ggmove.Sparcles ();
		}
		ggmove.notfree = true;
		ggmove.SetVelocityZero ();
		ggmove.dead = false;
		ggmove.health = 1;

		animatorGG.SetBool ("dead", false);
		animatorGG.SetFloat ("state", 0);

		camscript.limXmin = camXmin;
		camscript.limXmax = camXmax;
		camscript.limYmin = camYmin;
		camscript.limYmax = camYmax;
		camscript.deadfall = false;
		camscript.cat = false;
		camscript.xshift = 0;
		camscript.yshift = 4;
		camscript.damping = 0.25f;
		ggmove.minX = ggXmin;
		ggmove.maxX = ggXmax;

		mainscr.stage = 6;


		animChuck.SetInteger ("state", 0);
		chuckscr.stage = 0;

		numofSpeech = 0;

		timerOn = true;
		// timercur starts at timer and Update subtracts Time.deltaTime. With timer 1.5, the first
		// panel appears about 1.5 seconds after Restart.
		timercur = timer;
	}

	public void DialogChange() {
		// This is reached on Jump only while timerOn is false. numofSpeech 3 matches no case, so
		// Jump is ignored once the boss state is set.
		switch (numofSpeech) {

		case 1:
			panelDial_1.SetActive (false);
			timerOn = true;
			timercur = timer;
			break;

		case 2:
			panelDial_2.SetActive (false);
			timerOn = true;
			timercur = timer;
			break;
		} 
	}

	/// <summary>
	/// Turning the timer off first makes Update wait for Jump instead of advancing again on the
	/// next frame.
	/// </summary>
	public void NewDialog() {
		timerOn = false;
		numofSpeech++;
		switch (numofSpeech) {

		case 1:
			panelDial_1.SetActive (true);
			skipImage.SetActive (true);
			blabla.SetActive (true);
			break;

		case 2:
			panelDial_2.SetActive (true);
			break;

		case 3:
			camscript.cat = false;
			ggmove.notfree = false;
			camscript.limXmax = camXmax;
			camscript.limXmin = camXmin;
			camscript.limYmax = camYmax;
			camscript.limYmin = camYmin;
			ggmove.minX = ggXmin;
			ggmove.maxX = ggXmax;

			skipImage.SetActive (false);
			blabla.SetActive (false);
			animChuck.SetInteger ("state", 1);

			chuckscr.stage = 1;

			break;
		}
	}

	public void SkipDialog() {
		// Setting 2 makes DialogChange restart the countdown, so the next NewDialog goes straight
		// to speech 3.
		numofSpeech = 2;
		panelDial_1.SetActive (false);
		panelDial_2.SetActive (false);
		DialogChange ();
	}

	private void Update () {
		// Skip needs skipImage active, and NewDialog shows it only from speech 1 until speech 3.
		if (numofSpeech != 3 && Input.GetButtonDown("Fire3") && mainscr.stage == 6 && skipImage.activeInHierarchy) {
			SkipDialog ();
		}


		if (timerOn) {
			// Zero is tested before subtracting, so NewDialog runs one frame after timercur
			// reaches zero.
			if (timercur <= 0) {
				NewDialog ();
			} else {
				timercur -= Time.deltaTime;
			}
		} else {
			if (Input.GetButtonDown ("Jump")) {
				DialogChange ();
			}
		}
	}
}
