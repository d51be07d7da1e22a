/*
 * Keeps five pooled skulls. Each Attack activates the first inactive one in slot order at the
 * spawn point and deactivates the slot after it, with slot 4 wrapping to slot 0. That forced
 * deactivation keeps the next slot free, so calls cycle through the pool and at most four skulls
 * are active at once.
 */
using UnityEngine;

public class AhScullSpawn : MonoBehaviour
{
    public Transform spawnpoint;
    public GameObject[] all_objects = new GameObject[5];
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
    /// Slots 0 to 4 are indexed directly without null checks, so all five entries must be assigned.
    /// From an empty pool, calls activate slots 0 through 4 in turn; the fifth call also disables
    /// slot 0, so the sixth reuses slot 0 and disables slot 1.
    /// </summary>
    public void Attack()
    {
        if (!all_objects[0].activeInHierarchy)
        {
            all_objects[0].SetActive(true);
            all_objects[1].SetActive(false);
            // The move comes after SetActive, so the skull's OnEnable launch runs before it is
            // placed at the spawn point.
            all_objects[0].transform.position = spawnpoint.position;
        }
        else if (!all_objects[1].activeInHierarchy)
        {
            all_objects[1].SetActive(true);
            all_objects[2].SetActive(false);
            all_objects[1].transform.position = spawnpoint.position;
        }
        else if (!all_objects[2].activeInHierarchy)
        {
            all_objects[2].SetActive(true);
            all_objects[3].SetActive(false);
            all_objects[2].transform.position = spawnpoint.position;
        }
        else if (!all_objects[3].activeInHierarchy)
        {
            all_objects[3].SetActive(true);
            all_objects[4].SetActive(false);
            all_objects[3].transform.position = spawnpoint.position;
        }
        else if (!all_objects[4].activeInHierarchy)
        {
            all_objects[4].SetActive(true);
            all_objects[0].SetActive(false);
            all_objects[4].transform.position = spawnpoint.position;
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
