/*
 * Runs a flying boss that trails the camera while alternating two timed stages. Stage 1 drops
 * rocks and is the only stage that takes hits; stage 2 lights the fires and releases meteo. Three
 * hits kill it. It then sinks away, and after a four-second countdown it saves progress and loads
 * scene 1. Nothing moves or attacks while stage is 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tonatiu : MonoBehaviour
{
	private bool dead;
	public int health = 3;
	private bool ggyeah;

	public Vector2 startpos;
	public Vector2 endpos;
	public Animator anim;
	public int stage;
	public ParticleSystem smoke;
	public ParticleSystem fires1;
	public ParticleSystem fires2;
	public ParticleSystem fires3;
	public ParticleSystem fires4;
	public ParticleSystem fires5;
	public ParticleSystem eyes;
	public ParticleSystem fragments;
	public Transform cam;
	public float speed;
	public float timerRocks;
	public float timerMeteo;
	public float timerRockFall;
	public float _timer;
	public float _timerRockFall;
	public float nextlevtimer;
	public GameObject rock1;
	public GameObject rock2;
	public GameObject rock3;
	public GameObject rock4;
	public GameObject rock5;
	public GameObject meteo;
	public AudioSource source;
	public AudioSource sourceForFly;
	public AudioClip yeah;
	public AudioClip arh1;
	public AudioClip arh2;
	public AudioClip arh3;
	public AudioClip arh4;
	public AudioClip arh5;
	public AudioClip death;
	public AudioClip eyesRockInst;

	void Awake()
	{
		startpos = transform.position;
	}

	void OnEnable()
	{
		dead = false;
		ggyeah = false;
		health = 3;
		// Returns to the position captured in Awake on every enable.
		transform.position = startpos;
		smoke.Stop();
		fires1.Stop();
		fires2.Stop();
		fires3.Stop();
		fires4.Stop();
		fires5.Stop();
		rock1.SetActive(false);
		rock2.SetActive(false);
		rock3.SetActive(false);
		rock4.SetActive(false);
		rock5.SetActive(false);
		meteo.SetActive(false);
		stage = 0;
		anim.SetInteger("state", 0);
		_timer = timerRocks;
		_timerRockFall = timerRockFall;
		nextlevtimer = 4;
		sourceForFly.Stop() ;
	}

	void Update()
	{

		if (stage != 0)
		{
			if (!dead)
			{
				// Eases toward a point 10 right of and 2 above the camera; with speed 2 and a
				// 0.02-second frame, it closes 4% of the remaining gap that frame.
				transform.position = new Vector2(Mathf.Lerp(transform.position.x, cam.position.x + 10, speed*Time.deltaTime), Mathf.Lerp(transform.position.y, cam.position.y + 2, speed * Time.deltaTime));
				if (_timer <= 0)
				{
					StateChange();
				}
				else _timer -= Time.deltaTime;
			}
			else
			{
				// ggyeah makes this block run once, when two of the four seconds remain.
				if (nextlevtimer <= 2 && !ggyeah)
				{
					Aud.FlagReady();
					sourceForFly.Stop();
					ggyeah = true;
				}
				if (nextlevtimer <= 0)
				{
					// The saved "level" is raised to 2 only if it is lower, while "curlevel" is
					// set to 2 regardless.
					if (PlayerPrefs.GetInt("level") < 2)
					{
						PlayerPrefs.SetInt("level", 2);
					}
					PlayerPrefs.SetInt("curlevel", 2);
					SceneManager.LoadScene(1);

				}
				else nextlevtimer -= Time.deltaTime;
				// While dead, it drifts toward a point 10 right of and 10 below its start, at 30%
				// of the chase rate.
				transform.position = new Vector2(Mathf.Lerp(transform.position.x, startpos.x + 10, speed * 0.3f* Time.deltaTime), Mathf.Lerp(transform.position.y, startpos.y - 10, speed * 0.3f * Time.deltaTime));
			}
		}
		// Rocks fall only in stage 1, on a timer separate from the stage timer.
		if (stage == 1 && !dead)
		{
			if (_timerRockFall <= 0)
			{
				RockFall();
				_timerRockFall = timerRockFall;
			}
			else _timerRockFall -= Time.deltaTime;
		}
	}

	public void RockFall()
	{
		eyes.Play();
		source.PlayOneShot(eyesRockInst);
		// Activates the first inactive of five rocks; with all five out, only the eyes effect and
		// the sound play.
		if (!rock1.activeInHierarchy)
		{
			rock1.SetActive(true);
		}
		else if (!rock2.activeInHierarchy)
		{
			rock2.SetActive(true);
		}
		else if (!rock3.activeInHierarchy)
		{
			rock3.SetActive(true);
		}
		else if (!rock4.activeInHierarchy)
		{
			rock4.SetActive(true);
		}
		else if (!rock5.activeInHierarchy)
		{
			rock5.SetActive(true);
		}
	}

	public void StateChange()
	{
		// Stage 1 switches to 2 and stage 2 back to 1, each resetting _timer to the new stage's
		// duration; stage 0 is left unchanged.
		if (stage == 1)
		{
			fires1.Play();
			fires2.Play();
			fires3.Play(); 
			fires4.Play();
			fires5.Play();
			anim.SetInteger("state", 2);
			_timer = timerMeteo;
			source.PlayOneShot(yeah);
			stage = 2;
			meteo.SetActive(true);
			sourceForFly.Play();
		}
		else if (stage == 2)
		{
			fires1.Stop();
			fires2.Stop();
			fires3.Stop();
			fires4.Stop(); 
			fires5.Stop();
			anim.SetInteger("state", 1);
			_timer = timerRocks;
			stage = 1;
			sourceForFly.Stop();
		}
	}

	public void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "hit2" && stage == 1)
		{
			anim.Play("TonatiuDamaged");
			// emission is a handle onto smoke's module, so setting its rate below changes the live
			// particle system.
			var emission = smoke.emission;
			fragments.Play();
			Aud.EnemyDamage();
			// From 3 health, the first hit starts smoke at rate 15, the second raises it to 25,
			// and the third kills.
			health--;
			if (health == 2)
			{
				emission.rate = new ParticleSystem.MinMaxCurve(15f);
				smoke.Play();
			}
			if (health == 1)
			{
				emission.rate = new ParticleSystem.MinMaxCurve(25f);
			}
			if (health <= 0)
			{
				// Death sets stage 2, which blocks further hits and rock falls.
				stage = 2;
				anim.SetInteger("state", 2);
				dead = true;
				source.PlayOneShot(death);
				Aud.Win();
			}
			else Scream();
		}
	}

	public void Scream()
	{
		// Integer Random.Range excludes its upper bound, so this picks one of the five clips
		// numbered 1 to 5.
		switch (Random.Range(1, 6))
		{
			case 1:
				source.PlayOneShot(arh1);
				break;
			case 2:
				source.PlayOneShot(arh2);
				break;
			case 3:
				source.PlayOneShot(arh3);
				break;
			case 4:
				source.PlayOneShot(arh4);
				break;
			case 5:
				source.PlayOneShot(arh5);
				break;
		}
	}
}
