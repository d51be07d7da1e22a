/*
 * Respawns the player for this stage. With no totem checkpoint it does a full restart: it sets up
 * the hint button and moves the player to ggStartPos unless the player is arriving from the
 * previous stage. It then resets health, animator state, camera limits, player x bounds and flags,
 * and records this stage in mainscr. With a checkpoint it only reapplies the camera limits and
 * revives the player at the totem with the totem's stored state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stage : MonoBehaviour
{
    public MainLevel mainscr;
    public GameObject ggIndian;
    public GameObject box;
    public Animator animatorGG;
    public GGMovement ggmove;
    public Camera2DFollow camscript;
    public Transform camXmin;
    public Transform camXmax;
    public Transform camYmin;
    public Transform camYmax;
    public Transform ggXmin;
    public Transform ggXmax;
    public Flag flagscr;
    public Transform ggStartPos;
    public SpriteRenderer fade;

    public int stage;

    public float camDamping;
    public bool camDeadfall;
    public bool camCat;
    public bool ggnotfree;
    public int camShiftX;
    public int camShiftY;

    public bool changesize;
    public float camerasize;

    public Button hintButton;
    public Image imageNonHint;
    public bool nonHint;
    public Hint scrHint;
    public int numOfHint;

    public void Restart()
    {
        // The player is switched off before being moved and back on afterwards, so its components
        // run OnDisable and OnEnable around the respawn.
        ggIndian.SetActive(false);
        fade.color = Color.clear;
        if (ggmove.goTotem == null)
        {
            if (nonHint)
            {
                imageNonHint.enabled = true;
                hintButton.enabled = false;
            }
            else
            {
                imageNonHint.enabled = false;
                hintButton.enabled = true;
                scrHint.HintOn(numOfHint);
            }

            // mainscr.stage still holds the last stage recorded. Entering stage 3 from stage 2
            // keeps the player where it is. The assignment below then stores 3, so a later restart
            // of stage 3 sees 3 != 2 and sends the player to ggStartPos.
            if (mainscr.stage != stage - 1)
            {
                ggIndian.transform.position = ggStartPos.position;
                ggmove.Sparcles();
                box.SetActive(false);
                // Toggling box off and on makes its scripts run OnDisable and then OnEnable.
                box.SetActive(true);
                // The animator state is read here, before it is reset to 0 below.
                ggmove.GearThrowAway(animatorGG.GetFloat("state"));
            }
            else
            {
                ggmove.GearThrowAway(animatorGG.GetFloat("state"));
            }

            ggIndian.SetActive(true);
            ggmove.shadowed = false;
            ggmove.SetVelocityZero();
            ggmove.dead = false;
            ggmove.health = 1;
            animatorGG.SetBool("dead", false);
            animatorGG.SetFloat("state", 0);

            // The camera limits are inset 19.5 units from each x marker: markers at 100 and 200
            // give a range of 119.5 to 180.5.
            camscript.limXmin = camXmin.position.x + 19.5f;
            camscript.limXmax = camXmax.position.x - 19.5f;
            camscript.limYmin = camYmin.position.y;
            camscript.limYmax = camYmax.position.y;
            camscript.xshift = camShiftX;
            camscript.yshift = camShiftY;
            camscript.damping = camDamping;
            camscript.deadfall = camDeadfall;
            camscript.cat = camCat;

            ggmove.minX = ggXmin.position.x;
            ggmove.maxX = ggXmax.position.x;

            mainscr.stage = stage;

            ggmove.notfree = ggnotfree;

            flagscr.Restart();

            if (changesize)
            {
                camscript.camsize = camerasize;
            }
        }
        else
        {
            camscript.limXmin = camXmin.position.x + 19.5f;
            camscript.limXmax = camXmax.position.x - 19.5f;
            camscript.limYmin = camYmin.position.y;
            camscript.limYmax = camYmax.position.y;
            camscript.xshift = camShiftX;
            camscript.yshift = camShiftY;
            camscript.damping = camDamping;
            camscript.deadfall = camDeadfall;
            camscript.cat = camCat;

            ggIndian.transform.position = ggmove.goTotem.transform.position;
            ggIndian.SetActive(true);
            ggmove.Sparcles();
            animatorGG.SetBool("dead", false);
            animatorGG.SetFloat("state", ggmove.scrTotem.ggState);
            ggmove.shadowed = false;
            ggmove.SetVelocityZero();
            ggmove.dead = false;
            ggmove.health = 1;
            ggIndian.SetActive(true);
        }
    }
}
