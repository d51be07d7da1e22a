/*
 * Scrolls the material's texture offset on both axes at constant speeds, driven by total game time
 * rather than by per-frame steps.
 */
using UnityEngine;

public class ScrollParallax : MonoBehaviour
{
    public float speedX;
    public float speedY;

    void Update()
    {
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(speedX * Time.time, speedY * Time.time);
    }
}
