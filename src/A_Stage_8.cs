/*
 * Puts the player into stage 8 like the earlier A stages. It also switches to the boss music, sets
 * the camera shifts to 3 on both axes and hides endPanel.
 */
using UnityEngine;

public class A_Stage_8 : MonoBehaviour {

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

	public GameObject endPanel;

	public void Restart() {

		Aud.ToBossMucic ();
		
		box.SetActive(false);
		box.SetActive(true);

		fade.color = Color.clear;

		// This is checked before stage becomes 8. Coming from stage 7 keeps ggIndian where it is;
		// any other value resets it to ggStartPos.
		if (mainscr.stage != 7) {			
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
		camscript.xshift = 3;
		camscript.yshift = 3;

		ggmove.minX = ggXmin;
		ggmove.maxX = ggXmax;

		endPanel.SetActive (false);

		mainscr.stage = 8;
		ggmove.notfree = false;

		flagscr.Restart ();

		// ggIndian leaves whatever parent it had. With a single argument, SetParent keeps its
		// world position.
		ggIndian.transform.SetParent (null);
	}
}
