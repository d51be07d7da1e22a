/*
 * When a collider tagged "hit2" enters, moves one of two pooled rocks to this trigger and shows
 * it, alternating between them. Showing one rock hides the other, so only one of the two is
 * visible at a time; if both are already active, nothing happens.
 */
using UnityEngine;

public class ChuckRockTrigger : MonoBehaviour
{
    public GameObject rock1, rock2;
    private void OnEnable()
    {
        rock1.SetActive(false);
        rock2.SetActive(false);
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "hit2")
        {
            if (!rock1.activeInHierarchy)
            {
                rock1.transform.position = transform.position;
                rock1.SetActive(true);
                rock2.SetActive(false);
            }
            else if (!rock2.activeInHierarchy)
            {
                rock2.transform.position = transform.position;
                rock2.SetActive(true);
                rock1.SetActive(false);
            }
        }
    }
}
