/*
 * After each enable, waits time seconds and then plays the "press" animation once. PSplay starts
 * the particle system and, when sound is set, also calls Aud.Stone.
 */
using UnityEngine;

public class Press : MonoBehaviour
{
    public float time;
    private float _time;

    public Animator anim;

    public bool on;

    public ParticleSystem ps;

    public bool sound;
    private void OnEnable()
    {
        on = false;
        _time = time;
    }

    private void Update()
    {
        if (!on)
        {
            if (_time <= 0)
            {
                anim.Play("press");
                on = true;
            }
            else
            {
                _time -= Time.deltaTime;
            }
        }
    }

    public void PSplay()
    {
        ps.Play();
        if (sound)
        {
            Aud.Stone();
        }
    }
}
