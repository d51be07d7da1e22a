/*
 * Resets the first forest stage. ggIndian always returns to ggStartPos, ggmove is revived with
 * health 1, the camera limits and ggmove X range come from the inspector, and mainscr.stage
 * becomes 1.
 */
using UnityEngine;

public class B_Stage_1 : MonoBehaviour {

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

		ggIndian.transform.position = ggStartPos;

		ggmove.Sparcles ();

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
		// Unlike stages 2 to 4, this stage turns cat on and sets yshift to -2. Those stages never
		// set yshift, so this value stays in camscript through them.
		camscript.cat = true;
		camscript.yshift = -2;
		ggmove.minX = ggXmin;
		ggmove.maxX = ggXmax;

		mainscr.stage = 1;
		ggmove.notfree = false;

		flagscr.Restart ();
	}
		
}
