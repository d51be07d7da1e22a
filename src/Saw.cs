using UnityEngine;

public class Saw : MonoBehaviour
{
    public Animator anim;
    public bool revers;
    public float speed;

    void Awake()
    {
        anim.speed = speed;

        // When revers is set the "Saw Revers" state plays, and when it is clear "Saw" plays.
        if (revers)
        {
            anim.Play("Saw Revers");
        }
        else
        {
            anim.Play("Saw");
        }
    }
}
