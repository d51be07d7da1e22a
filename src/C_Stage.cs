/*
 * Resets one swamp stage using only inspector data, so each of the first five swamp stages can
 * share this class. stage gives its number, and the camera damping, deadfall, cat, shifts and
 * ggmove.notfree are fields instead of constants.
 */
using UnityEngine;

public class C_Stage : MonoBehaviour {

	public C_Swamp mainscr;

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

	public int stage;

	public float camDamping;
	public bool camDeadfall;
	public bool camCat;
	public bool ggnotfree;

	public int camShiftX;
	public int camShiftY;

	public void Restart() {

		box.SetActive(false);
		box.SetActive(true);

		fade.color = Color.clear;

		// This is read before mainscr.stage is overwritten. With stage 3, arriving from 2 keeps
		// ggIndian's position, while a retry at 3 moves it to ggStartPos and plays Sparcles.
		if (mainscr.stage != stage - 1) {			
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
		camscript.xshift = camShiftX;
		camscript.yshift = camShiftY;
		camscript.damping = camDamping;
		camscript.deadfall = camDeadfall;
		camscript.cat = camCat;
		ggmove.minX = ggXmin;
		ggmove.maxX = ggXmax;

		// Writing the number back lets the next Restart's stage - 1 test tell progression from a
		// retry.
		mainscr.stage = stage;
		ggmove.notfree = ggnotfree;

		flagscr.Restart ();
	}
}
