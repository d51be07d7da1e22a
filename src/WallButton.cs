/*
 * Pressure button that lowers a wall, with the button animator and wall animator kept in step and
 * down and up clips played. In normal mode it is held down while a collider not tagged hit1, hit2
 * or hit3 is inside: it presses on enter or stay and releases on exit. In red mode every entering
 * collider of any tag toggles it, and exits and stays are ignored.
 */
using UnityEngine;

public class WallButton : MonoBehaviour
{
    public Animator animButton;
    public Animator animWall;
    public AudioClip down;
    public AudioClip up;
    public AudioSource source;
    public bool pushed;
    public bool red;
    int num;

    private void OnEnable()
    {
        animWall.SetBool("down", false);
        pushed = false;
        num = 0;
    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        if(red == false)
        {
            // The pushed guard keeps a second object entering from replaying the down clip.
            if (col.gameObject.tag != "hit1" && col.gameObject.tag != "hit2" && col.gameObject.tag != "hit3" && pushed == false)
            {
                animButton.Play("WallButtonDown");
                animWall.SetBool("down", true);
                source.PlayOneShot(down);
                pushed = true;
            }
        }
        else
        {
            // Red mode toggles on each entry, so two entries in a row press the button and then
            // release it.
            if (pushed == false)
            {
                animButton.Play("WallButtonDown");
                animWall.SetBool("down", true);
                source.PlayOneShot(down);

                pushed = true;
            }
            else
            {
                animButton.Play("WallButtonUp");
                animWall.SetBool("down", false);
                source.PlayOneShot(up);

                pushed = false;
            }
        }
    }

  

    /// <summary>
    /// Any qualifying exit releases the button, even if another object is still inside.
    /// OnTriggerStay then presses it again on the next physics step while that object remains.
    /// </summary>
    private void OnTriggerExit2D(Collider2D col)
    {
        if(red == false)
        {
            if (col.gameObject.tag != "hit1" && col.gameObject.tag != "hit2" && col.gameObject.tag != "hit3")
            {
                animButton.Play("WallButtonUp");
                animWall.SetBool("down", false);
                source.PlayOneShot(up);

                pushed = false;
            }
            else if(col.gameObject.tag == "Player")
            {
                animButton.Play("WallButtonUp");
                animWall.SetBool("down", false);
                source.PlayOneShot(up);

                pushed = false;
            }
        }        
    }

    /// <summary>
    /// Re-presses the button while a qualifying collider remains inside after a release, as
    /// described for OnTriggerExit2D.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if(pushed == false && red == false)
        {
            if (col.gameObject.tag != "hit1" && col.gameObject.tag != "hit2" && col.gameObject.tag != "hit3")
            {
                animButton.Play("WallButtonDown");
                animWall.SetBool("down", true);
                source.PlayOneShot(down);
                pushed = true;
            }
        }
    }
}
