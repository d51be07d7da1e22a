/*
 * Each time the object is enabled, puts it back at the position recorded in Awake, with no
 * rotation.
 */
using UnityEngine;

public class StartPoser : MonoBehaviour
{
    public Vector2 startpos;

    void Awake()
    {
        startpos = transform.position;
    }

    void OnEnable()
    {
        transform.position = startpos;
        transform.rotation = Quaternion.identity;
    }
}
