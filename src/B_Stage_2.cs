/*
 * Puts the player into forest stage 2. It re-enables the box, clears the fade, revives ggmove,
 * loads the camera and X limits from the inspector, and sets mainscr.stage to 2.
 */
using UnityEngine;

public class B_Stage_2 : MonoBehaviour {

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

		// This is read before stage becomes 2. Arriving from stage 1 keeps ggIndian's position,
		// while a retry at 2 moves it to ggStartPos.
		if (mainscr.stage != 1) {			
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

		mainscr.stage = 2;
		ggmove.notfree = false;

		flagscr.Restart ();
	}
}
