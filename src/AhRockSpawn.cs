/*
 * Switches a group of rock objects on and off together. Enabling this spawner hides them, Attack
 * shows them and TurnOff hides them again, skipping null slots each time.
 */
using UnityEngine;

public class AhRockSpawn : MonoBehaviour
{
    public GameObject[] all_objects = new GameObject[1];
    private void OnEnable()
    {
        foreach (GameObject o in all_objects)
        {
            if (o != null)
            {
                o.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Only objects that were inactive rerun their OnEnable, so TurnOff must come first for the
    /// rocks to reset their positions.
    /// </summary>
    public void Attack()
    {
        foreach (GameObject o in all_objects)
        {
            if (o != null)
            {
                o.SetActive(true);
            }
        }
    }
    public void TurnOff()
    {
        foreach (GameObject o in all_objects)
        {
            if (o != null)
            {
                o.SetActive(false);
            }
        }
    }
}
