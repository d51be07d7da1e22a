/*
 * Plays the VeloChaseCat animation the first time a Player-tagged collider enters. Re-enabling
 * clears the flag, so it can play again.
 */
using UnityEngine;

public class VeloceraptorChase : MonoBehaviour
{
    public Animator anim;
    public bool play;

    private void OnEnable()
    {
        play = false;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player" && play == false)
        {
            anim.Play("VeloChaseCat");
            play = true;
        }
    }
}
