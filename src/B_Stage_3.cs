/*
 * Puts the player into forest stage 3. It revives ggmove, loads the camera limits and ggmove X
 * range from the inspector, turns cat off, sets mainscr.stage to 3 and resets the flag.
 */
using UnityEngine;

public class B_Stage_3 : MonoBehaviour {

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

		// This is checked before stage becomes 3. A value of 2 means normal progression and leaves
		// ggIndian in place; a retry moves it to ggStartPos.
		if (mainscr.stage != 2) {			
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

		mainscr.stage = 3;
		ggmove.notfree = false;

		flagscr.Restart ();
	}
}
