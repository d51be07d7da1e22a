/*
 * Puts one regular stage back in its starting state. It hands the shared camera and player scripts
 * this stage's limits, shift, damping and flags, then records its number in the level controller
 * and resets the flag.
 */
using UnityEngine;

public class D_Stage : MonoBehaviour
{
	public D_Jungle mainscr;
	public GameObject ggIndian, box;
	public Animator animatorGG;
	public GGMovement ggmove;
	public Camera2DFollow camscript;
	public float camXmin, camXmax, camYmin, camYmax;
	public float ggXmin, ggXmax;
	public Flag flagscr;
	public Vector2 ggStartPos;
	public SpriteRenderer fade;
	public int stage;
	public float camDamping;
	public bool camDeadfall, camCat;
	public bool ggnotfree;
	public int camShiftX, camShiftY;
	
	public void Restart()
	{
		// Turning the box off and on again reruns the OnDisable and OnEnable of the box and its
		// children.
		box.SetActive(false); box.SetActive(true);
		fade.color = Color.clear;
		
		// Keeps the player's position only when arriving from the previous stage.
		if (mainscr.stage != (stage - 1))
		{
			ggIndian.transform.position = ggStartPos; ggmove.Sparcles();
		}
		
		ggmove.SetVelocityZero();
		ggmove.dead = false;
		ggmove.health = 1;
		animatorGG.SetBool("dead", false);
		animatorGG.SetFloat("state", 0);
		camscript.limXmin = camXmin; camscript.limXmax = camXmax;
		camscript.limYmin = camYmin; camscript.limYmax = camYmax;
		camscript.xshift = camShiftX; camscript.yshift = camShiftY;
		camscript.damping = camDamping;
		camscript.deadfall = camDeadfall; camscript.cat = camCat;
		ggmove.minX = ggXmin; ggmove.maxX = ggXmax;
		mainscr.stage = stage;
		ggmove.notfree = ggnotfree;
		flagscr.Restart();
	}
}
