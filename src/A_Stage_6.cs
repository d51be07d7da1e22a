/*
 * Puts the player into stage 6 in the same way as stage 5. It revives ggmove, loads the camera
 * limits and ggmove X range from the inspector, sets mainscr.stage to 6 and resets the flag.
 */
using UnityEngine;

public class A_Stage_6 : MonoBehaviour {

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

		// This is checked before stage is overwritten with 6. Coming from stage 5 keeps the
		// current position; any other value, such as a retry at 6, resets ggIndian to ggStartPos.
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
		camscript.damping = 0.25f;
		camscript.deadfall = false;
		camscript.cat = false;
		ggmove.minX = ggXmin;
		ggmove.maxX = ggXmax;

		mainscr.stage = 6;
		ggmove.notfree = false;

		flagscr.Restart ();
	}
}
