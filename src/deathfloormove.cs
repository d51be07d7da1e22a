/*
 * Keeps this object under the player by copying gg's x every frame while keeping its own y.
 */
using UnityEngine;

public class deathfloormove : MonoBehaviour
{
    public GameObject gg;

    void Start()
    {

    }

    void Update()
    {
        gameObject.transform.position = new Vector2(gg.transform.position.x, gameObject.transform.position.y);
    }
}
