/*
 * Checks an ordered sequence of numbered tube presses reported through Collection. The expected
 * numbers are 4, 2, 3, 4, 6, 5, 7, and each correct press advances count and usually lights one
 * more particle effect. The seventh correct press shows the button and plays the sound. Any wrong
 * number resets the sequence to expect 4 again and stops every effect.
 */
using UnityEngine;

public class Tube : MonoBehaviour
{
    /// <summary>
    /// current is the number the next press must match, and count is how many correct presses have
    /// been made so far.
    /// </summary>
    int current;
    int count;
    public ParticleSystem ps2;
    public ParticleSystem ps3;
    public ParticleSystem ps4;
    public ParticleSystem ps5;
    public ParticleSystem ps6;
    public ParticleSystem ps7;
    public GameObject button;
    public AudioSource sor;

    private void OnEnable()
    {
        current = 4;
        count = 0;
        button.SetActive(false);
    }

    public void Collection(int numder)
    {
        if(numder == current)
        {
            switch(count)
            {
                case 0:

                    current = 2;
                    ps4.Play();
                    count++;
                    break;

                case 1:
                    current = 3;
                    ps2.Play();
                    count++;
                    break;

                case 2:
                    current = 4;
                    ps3.Play();
                    count++;
                    break;

                // The fourth correct press, the second 4, advances the sequence without lighting
                // an effect.
                case 3:
                    current = 6;
                    count++;
                    break;

                case 4:
                    current = 5;
                    ps6.Play();
                    count++;
                    break;

                case 5:
                    current = 7;
                    ps5.Play();
                    count++;
                    break;

                // count is not incremented here, so each further press of 7 replays this case,
                // while any other number still resets.
                case 6:
                    ps7.Play();
                    button.SetActive(true);
                    sor.Play();
                    break;
            }   
        }
        else
        {
            // The wrong press itself does not start a new sequence: pressing 4 when 2 is expected
            // resets, and another 4 is then needed. The reset leaves the button as it is.
            current = 4;
            count = 0;
            ps2.Stop();
            ps3.Stop();
            ps4.Stop();
            ps5.Stop();
            ps6.Stop();
            ps7.Stop();
        }
    }

    void Check()
    {

    }
}
