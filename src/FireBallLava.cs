/*
 * Plays a particle burst every timer seconds, the first one after 0.5 seconds. Without lavafluid
 * it counts down and fires, with a meteor sound, only while the player gg is less than 10 units
 * away. With lavafluid it fires silently regardless of distance.
 */
using UnityEngine;

public class FireBallLava : MonoBehaviour
{
    public float timer;
    private float _timer;
    public ParticleSystem ps;
    public GameObject gg;
    public bool lavafluid;
    void Start()
    {
        _timer = 0.5f;
    }
    void Update()
    {
        if (!lavafluid)
        {
            // While the player is far away the countdown pauses, and it resumes from the same
            // value when the player comes back.
            if (Vector2.Distance(transform.position, gg.transform.position) < 10)
            {
                if (_timer <= 0f)
                {
                    ps.Play();
                    Aud.MeteorInst();
                    _timer = timer;
                }
                else
                {
                    _timer -= Time.deltaTime;
                }
            }
        }
        else
        {
            if (_timer <= 0f)
            {
                ps.Play();
                _timer = timer;
            }
            else
            {
                _timer -= Time.deltaTime;
            }
        }
    }
}
