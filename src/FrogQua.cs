/*
 * Plays clip at volume vol at random intervals of min to max seconds, drawing a new interval after
 * each play.
 */
using UnityEngine;

public class FrogQua : MonoBehaviour
{
    public AudioSource source;
    public AudioClip clip;
    public float vol;
    public float timer;
    public float min;
    public float max;
    void Start()
    {
        timer = Random.Range(min, max);
    }

    void Update()
    {
        if (timer <= 0)
        {
            source.PlayOneShot(clip, vol);
             timer = Random.Range(min, max);
        }
        else
        {
            timer -= Time.deltaTime;
        }
    }
}
