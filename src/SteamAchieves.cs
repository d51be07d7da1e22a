/*
 * Sets get the first time a Player-tagged collider enters the trigger, when numOfAch is 0 to 10;
 * any other value leaves get untouched.
 */
using UnityEngine;

public class SteamAchieves : MonoBehaviour
{
    /// <summary>
    /// Selects the switch arm; every arm from 0 to 10 does the same thing.
    /// </summary>
    public int numOfAch;
    /// <summary>
    /// Public, so it can be preset in the Inspector. This class only ever sets it to true, so once
    /// set it stays set across enables and later contacts do nothing.
    /// </summary>
    public bool get;

    void Start()
    {

    }



    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Each arm's !get guard makes a repeat entry a no-op.
            switch (numOfAch)
            {
                case 0:
                    if (!get)
                    {
                        get = true;
                    }
                    break;
                case 1:
                    if (!get)
                    {
                        get = true;
                    }
                    break;
                case 2:
                    if (!get)
                    {
                        get = true;
                    }
                    break;
                case 3:
                    if (!get)
                    {
                        get = true;
                    }
                    break;
                case 4:
                    if (!get)
                    {
                        get = true;
                    }
                    break;
                case 5:
                    if (!get)
                    {
                        get = true;
                    }
                    break;
                case 6:
                    if (!get)
                    {
                        get = true;
                    }
                    break;
                case 7:
                    if (!get)
                    {
                        get = true;
                    }
                    break;
                case 8:
                    if (!get)
                    {
                        get = true;
                    }
                    break;
                case 9:
                    if (!get)
                    {
                        get = true;
                    }
                    break;
                case 10:
                    if (!get)
                    {
                        get = true;
                    }
                    break;
            }
        }
    }
}
