/*
 * Puts the player into stage 5: the box is re-enabled, ggmove is revived with health 1, the camera
 * limits and ggmove X range come from the inspector fields, mainscr.stage becomes 5 and the flag
 * is reset.
 */
using UnityEngine;

public class A_Stage_5 : MonoBehaviour {

	public A_Flowers_Tutor mainscr;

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

		// This reads stage before it is set to 5 below. Arriving from stage 4 keeps ggIndian where
		// it is, while a retry (stage already 5) moves it back to ggStartPos.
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
		ggmove.minX = ggXmin;
		ggmove.maxX = ggXmax;

		mainscr.stage = 5;
		ggmove.notfree = false;

		flagscr.Restart ();
	}
}
