/*
 * Puts the player into stage 7. It re-enables the box, clears the fade, revives ggmove, loads the
 * camera and movement limits from the inspector, sets mainscr.stage to 7 and resets the flag.
 */
using UnityEngine;

public class A_Stage_7 : MonoBehaviour {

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

		// The order matters here: with stage still 6, progression keeps ggIndian in place. Only a
		// retry or another earlier value moves it to ggStartPos and plays Sparcles.
		if (mainscr.stage != 6) {			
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

		mainscr.stage = 7;
		ggmove.notfree = false;

		flagscr.Restart ();
	}
}
