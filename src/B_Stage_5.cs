/*
 * Puts the player into forest stage 5. It revives ggmove, loads the limits from the inspector,
 * sets the camera shifts to 0 and 4 with a damping of 0.1, and sets mainscr.stage to 5.
 */
using UnityEngine;

public class B_Stage_5 : MonoBehaviour {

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

		// This is read before stage becomes 5. Arriving from 4 keeps ggIndian in place; a retry
		// moves it to ggStartPos.
		if (mainscr.stage != 4) {			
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
		camscript.xshift = 0;
		camscript.yshift = 4;
		// This second assignment overrides the 0.25 set above, so the camera ends up with a
		// damping of 0.1.
		camscript.damping = 0.1f;
		ggmove.minX = ggXmin;
		ggmove.maxX = ggXmax;

		mainscr.stage = 5;
		ggmove.notfree = false;

		flagscr.Restart ();
	}
}
