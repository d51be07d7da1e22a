/*
 * Public entry point that starts the VelocyraptorLookBackCat state on the assigned animator.
 */
using UnityEngine;

public class VeloceraptorLookBackCat : MonoBehaviour
{
    public Animator anim;

    public void VeloceraptorLookBack()
    {
        anim.Play("VelocyraptorLookBackCat");
    }
}
