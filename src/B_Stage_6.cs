/*
 * Puts the player into forest stage 6. It revives ggmove, loads the limits from the inspector,
 * sets the camera shifts to 0 and -2 with a damping of 0.1, and sets mainscr.stage to 6.
 */
using UnityEngine;

public class B_Stage_6 : MonoBehaviour {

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

		// This is checked before stage becomes 6. Progression from 5 keeps ggIndian where it is,
		// while a retry returns it to ggStartPos.
		if (mainscr.stage != 5) {			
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
		camscript.deadfall = false;
		camscript.cat = false;
		// xshift and yshift are set explicitly, so the camera offset does not depend on what stage
		// 5 left behind.
		camscript.xshift = 0;
		camscript.yshift = -2;
		camscript.damping = 0.1f;
		ggmove.minX = ggXmin;
		ggmove.maxX = ggXmax;

		mainscr.stage = 6;
		ggmove.notfree = false;

		flagscr.Restart ();
	}
}
