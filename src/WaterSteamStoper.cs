/*
 * Shows one of five sprites, picked at random at start. When a collider tagged Player or enemy
 * enters the trigger, it turns the effector on, plays the particles and a sound, and sets a 1.5 s
 * timer. Update counts that timer down and turns the effector off once it reaches zero.
 */
using UnityEngine;

public class WaterSteamStoper : MonoBehaviour
{
    public GameObject effector;
    public ParticleSystem particles;
    public Sprite spr1;
    public Sprite spr2;
    public Sprite spr3;
    public Sprite spr4;
    public Sprite spr5;
    public SpriteRenderer render;
    public float timer;

    void Start()
    {
        // The integer Random.Range excludes its upper bound, so it returns 1 to 5 and every case
        // is reachable.
        switch (Random.Range(1, 6))
        {
            case 1:
                render.sprite = spr1;
                break;
            case 2:
                render.sprite = spr2;
                break;
            case 3:
                render.sprite = spr3;
                break;
            case 4:
                render.sprite = spr4;
                break;
            case 5:
                render.sprite = spr5;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // After the countdown ends, this branch keeps calling SetActive(false) every frame until
        // the next trigger resets the timer.
        if (timer <= 0f)
        {
            effector.SetActive(false);
        }
        else
        {
            timer -= Time.deltaTime;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "enemy")
        {
            effector.SetActive(true);
            particles.Play();
            Aud.Pshshshs(1f);
            timer = 1.5f;
        }
    }
}
