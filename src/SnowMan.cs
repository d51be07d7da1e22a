/*
 * A snowman that reacts the first time the Player touches it: it plays a sound and particles,
 * hides its sprite and reveals surpriseGO. OnEnable resets it and sets surpriseGO's x to its own,
 * keeping surpriseGO's y.
 */
using UnityEngine;

public class SnowMan : MonoBehaviour
{
    public ParticleSystem ps;
    public GameObject surpriseGO;
    public SpriteRenderer spr;
    /// <summary>
    /// Set by Surprise, so repeat contacts do nothing until the object is enabled again.
    /// </summary>
    public bool get;

    public AudioSource source;
    public AudioClip chpok;


    void Awake()
    {
        
    }

    void OnEnable()
    {
        get = false;
        spr.enabled = true;
        surpriseGO.transform.position = new Vector2(transform.position.x, surpriseGO.transform.position.y);
        surpriseGO.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && !get)
        {
            Surprise();
        }
    }

    public void Surprise()
    {
        source.PlayOneShot(chpok);
        spr.enabled = false;
        ps.Play();
        surpriseGO.SetActive(true);
        get = true;
    }
}
