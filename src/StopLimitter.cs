/*
 * Calls one of two limit setters on the Mechanoid the first time a Player-tagged collider enters:
 * Set2Lim when first is set, otherwise Set3Lim. Re-enabling clears get, so the trigger can fire
 * again.
 */
using UnityEngine;

public class StopLimitter : MonoBehaviour
{
    public Mechanoid mechscr;
    public bool get;
    public bool first;

    private void OnEnable()
    {
        get = false;       
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player" && get == false)
        {
            if(first == true)
            {
                mechscr.Set2Lim();
            }
            else
            {
                mechscr.Set3Lim();
            }   
            get = true;
        }
    }
}
