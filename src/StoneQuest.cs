/*
 * Plays a rolling sound while the body moves sideways faster than 0.1 units per second and stops
 * it once it slows below that. Falling faster than 10 units per second downward arms a landing
 * effect, and the next contact with a layer-8 object plays the boom clip, shakes the camera and
 * disarms it. Re-enabling puts the object back at the position recorded in Awake, with no rotation
 * and the effect disarmed.
 */
using UnityEngine;

public class StoneQuest : MonoBehaviour
{
    public Vector2 startpos;

    public Rigidbody2D rb;
    public AudioClip boom;
    public AudioSource source;
    public bool moving;
    public bool canboom;

    public float velX, velY;

    /// <summary>
    /// Runs once, before any OnEnable, so later re-enables all return to this same first position.
    /// </summary>
    private void Awake()
    {
        startpos = transform.position;
    }

    private void OnEnable()
    {
        transform.position = startpos;
        transform.rotation = Quaternion.identity;
        canboom = false;
    }

    void Update()
    {
        velX = rb.velocity.x;
        velY = rb.velocity.y;

        // The moving flag means Play and Stop run once per crossing of the 0.1 threshold instead
        // of restarting the source every frame.
        if(rb.velocity.x > 0.1f || rb.velocity.x < -0.1f)
        {
            if(moving == false)
            {
                source.Play();
                moving = true;
            }
        }
        else
        {
            if(moving == true)
            {
                source.Stop();
                moving = false;
            }
        }

        // Once armed, the flag stays set until a layer-8 collision clears it, so slowing down in
        // the air does not disarm it.
        if(canboom == false)
        {
            if(rb.velocity.y < -10f)
            {
                canboom = true;
            }
        }        
    }

    /// <summary>
    /// Contact with layer 8 while unarmed, for example after a gentle drop, makes no sound or
    /// shake.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.layer == 8 && canboom == true)
        {
            source.PlayOneShot(boom, 1f);
            CameraShake.Shake(0.3f, 0.5f, CameraShake.ShakeMode.XY);
            canboom = false;
        }
    }

}
