/*
 * Destroys its object timer seconds after Start.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    public float timer;
    void Start()
    {
        Destroy(gameObject, timer);
    }
}
