/*
 * One card of the matching puzzle. Clicks are ignored once the card is matched or while the main
 * panel's panelOn is false. Otherwise each click plays the click sound, toggles the animator's
 * back flag and reports the card to TwinPicMain.Action. Hovering plays its particles under the
 * same conditions, and OnEnable starts the card on the blank sprite with back set.
 */
using UnityEngine;

public class TwinPicktures : MonoBehaviour
{
    public Sprite sprClean;
    public Sprite sprPic;
    public SpriteRenderer spren;

    public bool back;
    public bool get;

    public Animator anim;
    public ParticleSystem ps;

    public int num;

    public TwinPicMain scrMain;
    /// <summary>
    /// Action tells cards apart by this reference, so it is expected to point at this same
    /// component.
    /// </summary>
    public TwinPicktures scrSelf;

    private void OnEnable()
    {
        spren.sprite = sprClean;
        back = true;
        get = false;
    }

    /// <summary>
    /// Toggles between the two sprites by comparing with sprClean. A sprite that is neither one is
    /// replaced with sprClean.
    /// </summary>
    public void ChangeSprite()
    {
        if (spren.sprite == sprClean)
        {
            spren.sprite = sprPic;
        }
        else
        {
            spren.sprite = sprClean;
        }
    }

    private void OnMouseEnter()
    {
        if (!get)
        {
            if (scrMain.panelOn)
            {
                ps.Play();
            }
        }
    }

    /// <summary>
    /// Stops the particles on any exit, matched or not, so no effect is left running.
    /// </summary>
    private void OnMouseExit()
    {
        ps.Stop();
    }

    /// <summary>
    /// Both branches report to Action. Turning a card back down still counts as a click, and Action
    /// treats that second click on one card as clearing the selection.
    /// </summary>
    public void OnMouseDown()
    {
        if (!get)
        {
            if (scrMain.panelOn)
            {
                scrMain.SoundClick();
                if (back)
                {
                    anim.SetBool("back", false);
                    back = false;
                    scrMain.Action(scrSelf);
                }
                else
                {
                    anim.SetBool("back", true);
                    back = true;
                    scrMain.Action(scrSelf);
                }
            }
        }
    }
}
