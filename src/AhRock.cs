/*
 * Falling rock reused across staff attacks. Each enable places it a random height above its Awake
 * position, restores its sprite, collider and physics, and picks one of thirteen sprites at
 * random. When a rock tagged rock hits something on layer 8, it freezes, hides and plays both
 * burst effects, and it stays that way until it is disabled and enabled again.
 */
using UnityEngine;

public class AhRock : MonoBehaviour
{
    public SpriteRenderer spren;
    public Sprite spr1;
    public Sprite spr2;
    public Sprite spr3;
    public Sprite spr4;
    public Sprite spr5;
    public Sprite spr6;
    public Sprite spr7;
    public Sprite spr8;
    public Sprite spr9;
    public Sprite spr10;
    public Sprite spr11;
    public Sprite spr12;
    public Sprite spr13;

    public Vector2 startpos;

    public ParticleSystem ps;
    public ParticleSystem ps2;

    public CircleCollider2D boxcol;
    public Rigidbody2D rb;


    private void Awake()
    {
        // Captured once, so every later enable measures the drop height from the original spot,
        // not from where the rock last landed.
        startpos = transform.position;
    }
    private void OnEnable()
    {
        rb.isKinematic = false;
        // Integer range 3 to 10 gives a whole-number lift of 3 to 9 units; for example, a start of
        // (2, 0) with a roll of 5 places the rock at (2, 5).
        transform.position = startpos + new Vector2(0, Random.Range(3, 10));
        spren.enabled = true;
        boxcol.enabled = true;
        // The upper bound 14 is exclusive, giving 1 to 13 to match the thirteen sprites.
        switch (Random.Range(1, 14))
        {
            case 1:
                spren.sprite = spr1;
                break;
            case 2:
                spren.sprite = spr2;
                break;
            case 3:
                spren.sprite = spr3;
                break;
            case 4:
                spren.sprite = spr4;
                break;
            case 5:
                spren.sprite = spr5;
                break;
            case 6:
                spren.sprite = spr6;
                break;
            case 7:
                spren.sprite = spr7;
                break;
            case 8:
                spren.sprite = spr8;
                break;
            case 9:
                spren.sprite = spr9;
                break;
            case 10:
                spren.sprite = spr10;
                break;
            case 11:
                spren.sprite = spr11;
                break;
            case 12:
                spren.sprite = spr12;
                break;
            case 13:
                spren.sprite = spr13;
                break;

        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        // Both the other object's layer and this object's own tag must match; an object not tagged
        // rock passes through this branch without bursting.
        if (col.gameObject.layer == 8 && gameObject.tag == "rock")
        {
            rb.isKinematic = true;
            Aud.MeteorExp();
            CameraShake.Shake(0.1f, 0.2f, CameraShake.ShakeMode.XY);
            ps.Play();
            ps2.Play();
            spren.enabled = false;
            boxcol.enabled = false;
        }
    }
}
