/*
 * Runs the forest boss stage. Restart freezes the player, hides the dialogue UI and starts a
 * countdown. Each time the countdown reaches zero, NewDialog advances numofSpeech: speeches 1 and
 * 2 show a panel and wait for Jump, which DialogChange turns into a new countdown. Speech 3 frees
 * the player and sets Tonatiu's animator and stage to 1.
 */
using UnityEngine;

public class B_Stage_8 : MonoBehaviour {

	public B_Forest mainscr;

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
	public Animator animTonatiu;
	public GameObject flagUI;

	public Tonatiu tonatiuscr;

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

		// This is checked before stage becomes 8. Coming from stage 7 keeps ggIndian in place; a
		// retry moves it to ggStartPos.
		if (mainscr.stage != 7) {			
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
		camscript.yshift = 3;
		camscript.damping = 0.25f;
		ggmove.minX = ggXmin;
		ggmove.maxX = ggXmax;

		mainscr.stage = 8;


		animTonatiu.SetInteger ("state", 0);
		tonatiuscr.stage = 0;

		numofSpeech = 0;

		// Update counts timercur down from timer. With timer 2, the first panel appears about two
		// seconds after Restart.
		timerOn = true;
		timercur = timer;
	}

	public void DialogChange() {
		// This is only reached on Jump while timerOn is false. numofSpeech 3 matches no case, so
		// Jump does nothing once the boss state is set.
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
			animTonatiu.SetInteger ("state", 1);

			tonatiuscr.stage = 1;

			break;
		}
	}

	public void SkipDialog() {
		// Setting 2 makes DialogChange restart the countdown, so the next NewDialog lands on
		// speech 3 whichever panel was showing.
		numofSpeech = 2;
		panelDial_1.SetActive (false);
		panelDial_2.SetActive (false);
		DialogChange ();
	}

	private void Update () {
		// Skipping only works while skipImage is shown, which NewDialog turns on at speech 1 and
		// off at speech 3.
		if (numofSpeech != 3 && Input.GetButtonDown("Fire3") && mainscr.stage == 8 && skipImage.activeInHierarchy) {
			SkipDialog ();
		}


		if (timerOn) {
			// Zero is tested before subtracting, so NewDialog runs on the frame after timercur
			// reaches zero. A timer of 0 fires on the first Update.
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
