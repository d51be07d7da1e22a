/*
 * Puts the player into forest stage 4. It revives ggmove, loads the camera and movement limits
 * from the inspector, sets mainscr.stage to 4 and resets the flag; the camera shifts are left as
 * they were.
 */
using UnityEngine;

public class B_Stage_4 : MonoBehaviour {

	public B_Forest mainscr;

	public GameObject ggIndian;
	public GameObject box;

	public Animator animatorGG;
	public GGMovement ggmove;
	public Camera2DFollow camscript;

	public float camXmin;
	public float camXmax;
	public float camYmin;
	public float camYmax;

	public float ggXmin;
	public float ggXmax;

	public Flag flagscr;

	public Vector2 ggStartPos;

	public SpriteRenderer fade;

	public void Restart() {
		
		box.SetActive(false);
		box.SetActive(true);

		fade.color = Color.clear;

		// This must run before stage is set to 4. Coming from 3 keeps the current position, and
		// anything else resets ggIndian to ggStartPos.
		if (mainscr.stage != 3) {			
			ggIndian.transform.position = ggStartPos;
			ggmove.Sparcles ();
		}
		ggmove.SetVelocityZero ();
		ggmove.dead = false;
		ggmove.health = 1;

		animatorGG.SetBool ("dead", false);
		animatorGG.SetFloat ("state", 0);

		camscript.limXmin = camXmin;
		camscript.limXmax = camXmax;
		camscript.limYmin = camYmin;
		camscript.limYmax = camYmax;
		camscript.damping = 0.25f;
		camscript.deadfall = false;
		camscript.cat = false;
		ggmove.minX = ggXmin;
		ggmove.maxX = ggXmax;

		mainscr.stage = 4;
		ggmove.notfree = false;

		flagscr.Restart ();
	}
}
