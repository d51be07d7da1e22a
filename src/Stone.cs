/*
 * A stone that, on each enable, returns to its start, gets a random spin and a fixed push. After
 * timer seconds it leaves a disapearPref instance and disables itself. Landing on layer 8 shakes
 * the camera and plays a sound, and shake blocks repeats until shaketimer runs out.
 */
using UnityEngine;

public class Stone : MonoBehaviour
{
    public Rigidbody2D rb;
    public float timer;
    public float curtimer;
    public Vector2 startPos;
    public float torgueMax;
    public float torgueMin;
    public Vector2 force;
    public GameObject disapearPref;
    public bool shake;
    public float shaketimer = 7.0f;
    private float curshaketimer;

    void Awake()
    {
        startPos = transform.position;
    }

    void OnEnable()
    {
        transform.position = startPos;
        curtimer = timer;
        rb.AddTorque(Random.Range(torgueMin, torgueMax));
        rb.AddForce(force);
        shake = false;
    }

    void Update()
    {
        if(shake && curshaketimer <=0)
        {
            shake = false;
        }
        else
        {
            curshaketimer -= Time.deltaTime;
        }

        if (curtimer <= 0)
        {
            GameObject go = Instantiate(disapearPref, transform.position, Quaternion.identity);
            transform.position = startPos;
            gameObject.SetActive(false);
        }
        else
        {
            curtimer -= Time.deltaTime;
        }
    }

    public void OnCollisionEnter2D(Collision2D col)
    {
        // Example: with shaketimer 7, further layer 8 contacts within 7 s of a shake are silent.
        if(col.gameObject.layer == 8 && !shake)
        {
            curshaketimer = shaketimer;
            CameraShake.Shake(0.05f, 0.25f, CameraShake.ShakeMode.XY);
            Aud.Stone();
            shake = true;
        }
    }
}
