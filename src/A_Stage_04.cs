/*
 * Resets stage 4 of the tutorial: it restores the player, camera limits and movement bounds,
 * records 4 as the current stage, frees the player and restarts the flag.
 */
using UnityEngine;

public class A_Stage_04 : MonoBehaviour
{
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
    public void Restart()
    {
        // Turning box off and then on again makes Unity rerun the OnDisable and OnEnable handlers
        // of its components.
        box.SetActive(false);
        box.SetActive(true);
        fade.color = Color.clear;
        // This check runs before stage is overwritten below. A player arriving from stage 3 stays
        // where it is; in any other case, including a replay, it is moved to ggStartPos.
        if (mainscr.stage != 3)
        {
            ggIndian.transform.position = ggStartPos;
            ggmove.Sparcles();
        }
        ggmove.SetVelocityZero();
        ggmove.dead = false;
        ggmove.health = 1;
        animatorGG.SetBool("dead", false);
        animatorGG.SetFloat("state", 0);
        camscript.limXmin = camXmin;
        camscript.limXmax = camXmax;
        camscript.limYmin = camYmin;
        camscript.limYmax = camYmax;
        camscript.damping = 0.25f;
        camscript.deadfall = false;
        camscript.cat = false;
        ggmove.minX = ggXmin;
        ggmove.maxX = ggXmax;
        mainscr.stage = 4;
        ggmove.notfree = false;
        flagscr.Restart();
    }
}
