/*
 * Walks a mech object through three steps as the player keeps entering this trigger: the first
 * entry shows it, the second sets the animator's back flag, and the third and any later entry hide
 * it. Awake records its start position so each enable can put it back, hide it and restart the
 * count.
 */
using UnityEngine;

public class MechTrigger : MonoBehaviour
{
    public GameObject mechanoid;
    public GameObject hun;
    public Animator anim;
    public Vector2 startpos;
    public int num;

    void Awake()
    {
        startpos = mechanoid.transform.position;
    }

    private void OnEnable()
    {
        mechanoid.transform.position = startpos;
        mechanoid.SetActive(false);
        num = 0;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject == hun)
        {
            switch (num)
            {
                case 0:
                    mechanoid.SetActive(true);
                    num++;
                    break;
                case 1:
                    anim.SetBool("back", true);
                    num++;
                    break;
                case 2:
                    mechanoid.SetActive(false);
                    break;
            }
        }
    }
}
