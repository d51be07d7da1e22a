/*
 * Restores one hell stage to its start and reconfigures the shared camera and player movement from
 * this stage's settings. Bounds and the start point are read from positioned Transforms. It then
 * records the stage in F_Hell and resets the flag.
 */
using UnityEngine;

public class F_Stage : MonoBehaviour
{
	public F_Hell mainscr;
	public GameObject ggIndian, box;
	public Animator animatorGG;
	public GGMovement ggmove;
	public Camera2DFollow camscript;
	public Transform camXmin, camXmax, camYmin, camYmax;
	public Transform ggXmin, ggXmax;
	public Flag flagscr;
	public Transform ggStartPos;
	public SpriteRenderer fade;
	public int stage;
	public float camDamping;
	public bool camDeadfall, camCat;
	public bool ggnotfree;
	public int camShiftX, camShiftY;
	
	public void Restart()
	{
		box.SetActive(false); box.SetActive(true);
		fade.color = Color.clear;
		
		// A restart of the same stage, or any jump between stages, moves the player to the start
		// marker; following on from stage - 1 keeps its place.
		if (mainscr.stage != (stage - 1))
		{
			ggIndian.transform.position = ggStartPos.position; ggmove.Sparcles();
		}
		
		ggmove.SetVelocityZero();
		ggmove.dead = false;
		ggmove.health = 1;
		animatorGG.SetBool("dead", false);
		animatorGG.SetFloat("state", 0);
		camscript.limXmin = camXmin.position.x + 12.5f; camscript.limXmax = camXmax.position.x - 12.5f;
		camscript.limYmin = camYmin.position.y; camscript.limYmax = camYmax.position.y;
		camscript.xshift = camShiftX; camscript.yshift = camShiftY;
		camscript.damping = camDamping;
		camscript.deadfall = camDeadfall; camscript.cat = camCat;
		ggmove.minX = ggXmin.position.x; ggmove.maxX = ggXmax.position.x;
		mainscr.stage = stage;
		ggmove.notfree = ggnotfree;
		flagscr.Restart();
	}
}
