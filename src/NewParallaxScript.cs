/*
 * Sets this object's local position to the camera's offset from the object's starting world
 * position, times parspeed. Example: camera x 10, start x 2 and parspeed 0.5 give local x 4.
 */
using UnityEngine;

public class NewParallaxScript : MonoBehaviour
{
    public GameObject cam;
    public float parspeed;
    public Vector2 camstartpos;
    public Vector2 startposition;

    private void Awake()
    {
        startposition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        transform.localPosition = new Vector2((cam.transform.position.x - startposition.x) * parspeed,
                                              (cam.transform.position.y - startposition.y) * parspeed);
    }
}
