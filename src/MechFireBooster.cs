/*
 * When the player object enters this trigger, it narrows the chase script's rocket gap range to 3
 * to 5 seconds.
 */
using UnityEngine;

public class MechFireBooster : MonoBehaviour
{
    public MechChase scrMech;
    public GameObject hun;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject == hun)
        {
            scrMech.mintimer = 3f;
            scrMech.maxtimer = 5f;
        }
    }

    void Update()
    {

    }
}
