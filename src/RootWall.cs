/*
 * A destructible root barrier. Each "hit1" trigger costs one of five health points, shakes it and
 * plays small particles, while a "hit2" or "hit3" trigger removes it at once. Removal disables the
 * box collider and the roots object and plays the burst particles. OnEnable restores the collider,
 * the roots and full health. Shake only records the rest position, duration and power; Update then
 * applies a jitter that fades to zero as elapsed reaches the duration.
 */
using UnityEngine;

public class RootWall : MonoBehaviour
{
    public Transform tr;
    public float elapsed = 0.0f;
    public float i_Duration;
    public float i_Power;
    public float percentComplete;
    public Vector3 originalPos;

    public ParticleSystem particlesS;
    public ParticleSystem particlesB;

    public BoxCollider2D boxcol;
    public GameObject roots;
    private int health;

    void OnEnable()
    {
        boxcol.enabled = true;
        roots.SetActive(true);
        health = 5;
    }

    void Start()
    {
        percentComplete = 1.0f;
        tr = GetComponent<Transform>();
    }

    public void Shake(float duration, float power)
    {
        //if it isn't in the middle of a shake
        if (percentComplete == 1.0f)
        {
            // The rest position is captured only when no shake is running, so a hit in mid-shake
            // does not save an already offset position as the new rest point.
            originalPos = tr.localPosition;
        }

        //reset the counter
        elapsed = 0.0f;
        i_Duration = duration;
        i_Power = power;
    }

    void Update()
    {
        //if we need to be shaking
        if (elapsed < i_Duration)
        {
            // shake duration
            elapsed += Time.deltaTime;
            // Example: with a 0.2 s duration and 0.05 s elapsed this is 0.25, so the random offset
            // is scaled by 0.75 of the power; at 1.0 it reaches zero and stays there while idle.
            percentComplete = elapsed / i_Duration;
            // clamp it from 0 to 1
            percentComplete = Mathf.Clamp01(percentComplete);
            // shake power
            var shakePower = UnityEngine.Random.insideUnitSphere * i_Power * (1.0f - percentComplete);
            //apply our shake position
            tr.localPosition = originalPos + new Vector3(shakePower.x, shakePower.y, 0.0f);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "hit1")
        {
                health--;
                Shake(0.2f, 0.3f);
                particlesS.Play();
                Aud.EnemyDamage();
            if (health <= 0)
            {
                boxcol.enabled = false;
                roots.SetActive(false);
                particlesB.Play();
                Aud.Roots(1.5f);
            }
        }
        if (col.gameObject.tag == "hit3" || col.gameObject.tag == "hit2")
        {
                boxcol.enabled = false;
                roots.SetActive(false);
                particlesB.Play();
                Aud.EnemyDamage();
                Aud.Roots(1.5f);
        }
    }
}
