/*
 * Switches wind on and off on random timers. Start builds particle x-velocity curves for the
 * layout picked by state, then begins calm with zero effector force. Update counts the timer down
 * and calls WeatherChange when it runs out. WeatherChange flips windOn, swaps the calm and strong
 * curves, sets the force to -200 or 0, and draws the next duration from the blow or quit range.
 * With the default timer, the first gust starts after 5 s.
 */
using UnityEngine;

public class Wind : MonoBehaviour
{
    public ParticleSystem particles;
    public ParticleSystem particles2;
    public AnimationCurve curve;
    public AnimationCurve curve2;
    public AnimationCurve curveSlow;
    public AnimationCurve curveFast;
    public bool windOn;
    public AreaEffector2D effector;

    public float minBlow, maxBlow, minQuit, maxQuit;
    public int state;
    public float timer = 5f;

    // Start is called before the first frame update
    void Start()
    {
        //LeftRightWind
        if(state == 1)
        {
            // The velocity module is a struct that refers to the particle system, so setting
            // fields on this local copy still changes the system.
            var vel = particles.velocityOverLifetime;
            vel.enabled = true;
            vel.space = ParticleSystemSimulationSpace.Local;
            curveSlow = new AnimationCurve();
            curveSlow.AddKey(0f, -0.05f);
            curveSlow.AddKey(1, -0.02f);
            // MinMaxCurve multiplies the curve by 10, so calm x velocity goes from -0.5 to -0.2
            // over each particle's lifetime. curveFast gives a constant -10.
            vel.x = new ParticleSystem.MinMaxCurve(10f, curveSlow);

            curveFast = new AnimationCurve();
            curveFast.AddKey(0f, -1f);
            curveFast.AddKey(1, -1f);
        }

        //TopBottomWind
        if (state == 0)
        {
            var vel = particles.velocityOverLifetime;
            vel.enabled = true;
            vel.space = ParticleSystemSimulationSpace.Local;
            curve = new AnimationCurve();
            curve.AddKey(0f, -0.02f);
            curve.AddKey(1, 0.02f);
            // Scaled by 20, this curve runs from -0.4 to 0.4, and the strong curve2 gives a
            // constant -20.
            vel.x = new ParticleSystem.MinMaxCurve(20f, curve);

            curve2 = new AnimationCurve();
            curve2.AddKey(0f, -1f);
            curve2.AddKey(1, -1f);
        }

        // Any curves set in the inspector are replaced above. A state other than 0 or 1 builds no
        // curves, so WeatherChange then only toggles the force and sound.
        windOn = false;
        effector.forceMagnitude = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (timer <= 0f)
        {
            WeatherChange();
        }
        else
        {
            timer -= Time.deltaTime;
        }
    }

    public void WeatherChange()
    {
        var vel = particles.velocityOverLifetime;

        if (!windOn)
        {
            if (state == 0)
            {
                vel.x = new ParticleSystem.MinMaxCurve(20f, curve2);
            }
            if (state == 1)
            {
                vel.x = new ParticleSystem.MinMaxCurve(10f, curveFast);
            }
            // Setting a fresh positive timer here stops Update from calling WeatherChange again on
            // the next frame.
            timer = Random.Range(minBlow, maxBlow);
            effector.forceMagnitude = -200f;
            windOn = true;
            particles2.Play();
            Aud.Wind();
        }
        else
        {
            if (state == 0)
            {
                vel.x = new ParticleSystem.MinMaxCurve(20f, curve);
            }
            if (state == 1)
            {
                vel.x = new ParticleSystem.MinMaxCurve(10f, curveSlow);
            }
            timer = Random.Range(minQuit, maxQuit);
            effector.forceMagnitude = 0f;
            windOn = false;
        }
    }
}
