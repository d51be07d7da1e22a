/*
 * Declares a component whose Start and Update have empty bodies.
 */
using UnityEngine;

public class LoadFinalMovie : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
