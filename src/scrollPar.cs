/*
 * Scrolls the material's texture vertically by speed times total game time.
 */
using UnityEngine;

public class scrollPar : MonoBehaviour
{
    public float speed;
    void Update()
    {
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, speed * Time.time);
    }
}
