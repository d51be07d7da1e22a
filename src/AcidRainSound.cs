/*
 * Plays one of six acid clips through one AudioSource at random intervals. Update counts the timer
 * down each frame. When it reaches zero, Sound picks a clip and draws a new delay between min and
 * max.
 */
using UnityEngine;

public class AcidRainSound : MonoBehaviour
{
    public AudioClip acid1;
    public AudioClip acid2;
    public AudioClip acid3;
    public AudioClip acid4;
    public AudioClip acid5;
    public AudioClip acid6;
    public AudioSource source;
    int x;
    public float min;
    public float max;

    /// <summary>
    /// Starts at zero, so the first clip plays on the first frame.
    /// </summary>
    float timer;
    // Update is called once per frame
    void Update()
    {
        if(timer <= 0)
        {
            Sound();
        }
        else
        {
            timer = timer - Time.deltaTime;
        }
    }
    void Sound()
    {
        // Integer Random.Range excludes its upper bound, so x runs from 1 to 6, one value for each
        // clip.
        x = Random.Range(1, 7);
        switch(x){
            case 1:
                source.PlayOneShot(acid1);
                break;
            case 2:
                source.PlayOneShot(acid2);
                break;
            case 3:
                source.PlayOneShot(acid3);
                break;
            case 4:
                source.PlayOneShot(acid4);
                break;
            case 5:
                source.PlayOneShot(acid5);
                break;
            case 6:
                source.PlayOneShot(acid6);
                break;
        }
        timer = Random.Range(min, max);
    }
}
