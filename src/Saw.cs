using UnityEngine;

public class Saw : MonoBehaviour
{
    public Animator anim;
    public bool revers;
    public float speed;

    void Awake()
    {
        anim.speed = speed;

        // When revers is set the "Saw" state plays, and when it is clear "Saw Revers" plays.
        if (revers)
        {
            anim.Play("Saw");
        }
        else
        {
            anim.Play("Saw Revers");
        }
    }
}
