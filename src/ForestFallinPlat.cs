/*
 * A platform that, when it collides with anything on layer 8, bursts particles, hides its sprite
 * and collider, turns kinematic, takes the camera out of cat mode with yshift 3, plays a sound and
 * shakes the camera. OnEnable restores its position, visibility, collider and dynamic physics.
 */
using UnityEngine;

public class ForestFallinPlat : MonoBehaviour
{
    public ParticleSystem particles;
    public SpriteRenderer sprite;
    public BoxCollider2D boxcol;
    public Vector2 startpos;
    public Camera2DFollow cam;
    public Rigidbody2D rb;

    private void Awake()
    {
        startpos = transform.position;
    }
    void OnEnable()
    {
        transform.position = startpos;
        sprite.enabled = true;
        boxcol.enabled = true;
        rb.isKinematic = false;
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.layer == 8)
        {
            particles.Play();
            sprite.enabled = false;
            boxcol.enabled = false;
            cam.cat = false;
            cam.yshift = 3f;
            Aud.EndPlatformFalling();
            rb.isKinematic = true;
            CameraShake.Shake(.25f, 1f, CameraShake.ShakeMode.XY);
        }
    }
}
