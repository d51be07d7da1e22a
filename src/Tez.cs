/*
 * Runs a boss through state. While state is nonzero and the boss is alive, a timer calls Attack,
 * which drops three fireballs above gg and then raises one wind gust; a separate three-second
 * timer drops snowballs from a side chosen by state. Hit2 triggers move state from 1 to 2 to 3 and
 * then to 4, which sets dead. Fireballs and snowballs come from fixed pools, and each shot reuses
 * the first inactive member. Final starts a countdown that Update turns into saved progress and a
 * load of scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tez : MonoBehaviour
{
	public int state;
	public Flag flagscr;
	public GameObject snowball1;
	public GameObject snowball2;
	public GameObject snowball3;
	public GameObject snowball4;
	public GameObject snowball5;
	public Vector2 startpos;
	public GameObject fireballrock1;
	public GameObject fireballrock2;
	public GameObject fireballrock3;
	public GameObject fireballrock4;
	public GameObject gg;
	public GameObject sosLeft;
	public GameObject sosRight;
	public GameObject snowman1;
	public GameObject snowman2;
	public GameObject effector1;
	public GameObject effector2;
	public ParticleSystem ps1;
	public ParticleSystem sprayToLeft;
	public ParticleSystem sprayToRight;
	public ParticleSystem psStaff;
	public ParticleSystem psFinale;
	public AnimationCurve curveSlow;
	public AnimationCurve curveLeft;
	public AnimationCurve curveRight;
	public Animator anim;
	public bool damageble;
	public bool dead;
	public bool isFacingRight;
	public bool wind;
	public bool end;
	public float timer;
	public float high;
	public float leftsnow;
	public float rightsnow;
	public float _timer;
	public float timersnow;
	public float timerwind;
	public float timerFinale;
	public int numattack;
	public int rockattack;
	public AudioSource source;
	public AudioSource sourceFinale;
	public AudioClip hitted;
	public AudioClip death;
	public AudioClip punch;
	public AudioClip finaleteleport;
	public GGMovement ggmove;

	void Awake()
	{
		startpos = transform.position;
		// The three curves shape ps1's x velocity: curveSlow sways between -0.02 and 0.02,
		// curveLeft runs positive from 1 to 0.7, and curveRight runs negative from -1 to -0.7,
		// each scaled by 20 where applied.
		curveSlow = new AnimationCurve();
		curveSlow.AddKey(0.0f, -0.02f);
		curveSlow.AddKey(1.0f, 0.02f);
		curveLeft = new AnimationCurve();
		curveLeft.AddKey(0.0f, 1f);
		curveLeft.AddKey(1.0f, 0.7f);
		curveRight = new AnimationCurve();
		curveRight.AddKey(0.0f, -1f);
		curveRight.AddKey(1.0f, -0.7f);
	}

	void OnEnable()
	{
		end = false;
		// Puts ps1 back on the sway curve, undoing any gust left from before.
		ParticleSystem.VelocityOverLifetimeModule pscurve = ps1.velocityOverLifetime;
		pscurve.enabled = true;
		pscurve.space = ParticleSystemSimulationSpace.Local;
		pscurve.x = new ParticleSystem.MinMaxCurve(20f, curveSlow);
		snowball1.SetActive(false);
		snowball2.SetActive(false);
		snowball3.SetActive(false);
		snowball4.SetActive(false);
		snowball5.SetActive(false);
		fireballrock1.SetActive(false);
		fireballrock2.SetActive(false);
		fireballrock3.SetActive(false);
		fireballrock4.SetActive(false);
		snowman1.SetActive(false);
		snowman2.SetActive(false);
		sosLeft.SetActive(false);
		sosRight.SetActive(false);
		state = 0;
		anim.SetInteger("state", 0);
		timersnow = 3;
		numattack = 0;
		rockattack = 0;
		_timer = timer;
		damageble = true;
		wind = false;
		effector1.SetActive(false);
		effector2.SetActive(false);
	}

	void Update()
	{
		// No attack or snowball logic runs after dead is set.
		if (!dead)
		{
			if (state != 0)
			{
				if (_timer <= 0)
				{
					Attack();
				}
				else _timer -= Time.deltaTime;
			}
			// Because this else also catches states 0 and 4, timersnow keeps falling below zero
			// there, so the first snowball after leaving state 0 drops at once.
			if (timersnow <= 0 && state != 0 && state != 4)
			{
				float minX = 0;
				if (state == 1 || state == 3) minX = leftsnow;
				if (state == 2) minX = rightsnow;
				// If all five snowballs are still active, none spawns, but the timer still resets
				// to 3.
				if (!snowball1.activeInHierarchy)
				{
					snowball1.transform.position = new Vector2(minX, high);
					snowball1.SetActive(true);
				}
				else if (!snowball2.activeInHierarchy)
				{
					snowball2.transform.position = new Vector2(minX, high);
					snowball2.SetActive(true);
				}
				else if (!snowball3.activeInHierarchy)
				{
					snowball3.transform.position = new Vector2(minX, high);
					snowball3.SetActive(true);
				}
				else if (!snowball4.activeInHierarchy)
				{
					snowball4.transform.position = new Vector2(minX, high);
					snowball4.SetActive(true);
				}
				else if (!snowball5.activeInHierarchy)
				{
					snowball5.transform.position = new Vector2(minX, high);
					snowball5.SetActive(true);
				}
				
				timersnow = 3;
			}
			else timersnow -= Time.deltaTime;
		}

		// Facing is checked every frame, even after death, and Flip mirrors the sprite whenever gg
		// is on the other side.
		if (isFacingRight)
		{
			if (transform.position.x > gg.transform.position.x)	Flip();
		}
		else
		{
			if (transform.position.x < gg.transform.position.x)	Flip();
		}

		// sosRight shows once gg is right of the boss in states 1 or 3, and sosLeft once gg is
		// left of it in state 2; each stays on until the hit that leaves that state, or until
		// OnEnable.
		if (state == 1 || state == 3)
		{
			if (transform.position.x < gg.transform.position.x) sosRight.SetActive(true);
		}
		if (state == 2)
		{
			if (transform.position.x > gg.transform.position.x) sosLeft.SetActive(true);
		}

		if (wind)
		{
			if (timerwind <= 0)
			{
				ParticleSystem.VelocityOverLifetimeModule pscurve = ps1.velocityOverLifetime;
				pscurve.enabled = true;
				pscurve.space = ParticleSystemSimulationSpace.Local;
				pscurve.x = new ParticleSystem.MinMaxCurve(20f, curveSlow);
				effector1.SetActive(false);
				effector2.SetActive(false);
				wind = false;
			}
			else
			{
				timerwind -= Time.deltaTime;
			}
		}
		// The finale countdown sits outside the dead check, so it completes after the boss dies.
		if (end)
		{
			if (timerFinale <= 0)
			{
				// The saved "level" only rises here: a stored 7 stays 7 and a stored 3 becomes 5,
				// while "curlevel" is set to 5 regardless.
				if (PlayerPrefs.GetInt("level") < 5)
				{
					PlayerPrefs.SetInt("level", 5);
				}
				PlayerPrefs.SetInt("curlevel", 5);
				SceneManager.LoadScene(1);
				end = false;
			}
			else
			{
				timerFinale -= Time.deltaTime;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// Each accepted hit clears damageble, so further hits are ignored until SetDamageOn sets
		// it again.
		if (col.gameObject.tag == "hit2" && damageble)
		{
			switch (state)
			{
				case 1:
					anim.Play("TezDamaged");
					anim.SetInteger("state", 2);
					state = 2;
					sosRight.SetActive(false);
					damageble = false;
					break;
				case 2:
					anim.Play("TezDamaged");
					anim.SetInteger("state", 3);
					state = 3;
					sosLeft.SetActive(false);
					damageble = false;
					break;
				// The third hit ends the fight: state 4 with dead set stops attacks and snow, and
				// flagscr.MinusEnemy is called once.
				case 3:
					anim.Play("TezDamaged");
					anim.SetInteger("state", 4);
					state = 4;
					damageble = false;
					sosRight.SetActive(false);
					dead = true;
					flagscr.MinusEnemy();
					break;
			}
		}
	}

	void SetDamageOn()
	{
			damageble = true;
	}

	void Attack()
	{
		// With rockattack starting at 0, calls go rock, rock, rock, then wind: the third rock call
		// reaches 3, resets the count and switches numattack to 1.
		switch (numattack)
		{
			case 0:
				rockattack++;
				if (rockattack >= 3)
				{
					anim.Play("TezStaff");
					FireBallRock();
					rockattack = 0;
					numattack = 1;
				}
				else
				{
					FireBallRock();
					anim.Play("TezStaff");
				}
				Aud.GetPoison();
				break;
			case 1:
				FireWind();
				anim.Play("TezStaffRotate");
				numattack = 0;
				break;
		}
	}

	void FireBallRock()
	{
		psStaff.Play();
		// Drops the first inactive of four fireballs at gg's current x and height high. With all
		// four active none drops, yet the staff effect plays and the 2.5-second delay is still
		// set.
		if (!fireballrock1.activeInHierarchy)
		{
			fireballrock1.transform.position = new Vector2(gg.transform.position.x, high);
			fireballrock1.SetActive(true);
		}
		else if (!fireballrock2.activeInHierarchy)
		{
			fireballrock2.transform.position = new Vector2(gg.transform.position.x, high);
			fireballrock2.SetActive(true);
		}
		else if (!fireballrock3.activeInHierarchy)
		{
			fireballrock3.transform.position = new Vector2(gg.transform.position.x, high);
			fireballrock3.SetActive(true);
		}
		else if (!fireballrock4.activeInHierarchy)
		{
			fireballrock4.transform.position = new Vector2(gg.transform.position.x, high);
			fireballrock4.SetActive(true);
		}
		_timer = 2.5f;
	}

	void FireWind()
	{
		Aud.Wind();
		_timer = 7;
		// In states 1 and 3 the gust uses effector1 and pushes ps1 along positive x; in state 2 it
		// uses effector2 and the negative curve.
		if (state == 1 || state == 3)
		{
			effector1.SetActive(true);
			ParticleSystem.VelocityOverLifetimeModule pscurve = ps1.velocityOverLifetime;
			pscurve.enabled = true;
			pscurve.space = ParticleSystemSimulationSpace.Local;
			pscurve.x = new ParticleSystem.MinMaxCurve(20f, curveLeft);
			sprayToRight.Play();
		}
		if (state == 2)
		{
			effector2.SetActive(true);
			ParticleSystem.VelocityOverLifetimeModule pscurve = ps1.velocityOverLifetime;
			pscurve.enabled = true;
			pscurve.space = ParticleSystemSimulationSpace.Local;
			pscurve.x = new ParticleSystem.MinMaxCurve(20f, curveRight);
			sprayToLeft.Play();
		}
		wind = true;
		timerwind = 4;
	}

	private void Flip()
	{
		isFacingRight = !isFacingRight;
		Vector3 Scaler = transform.localScale;
		Scaler.x *= -1;
		transform.localScale = Scaler;
	}

	void SnowMan()
	{
		if (state == 1 || state == 3)
		{
			// Toggling off then on re-runs the enable callbacks on the snowman's components, even
			// when it is already active.
			snowman1.SetActive(false);
			snowman1.SetActive(true);
		}
		if (state == 2)
		{
			snowman2.SetActive(false);
			snowman2.SetActive(true);
		}
	}

	void Final()
	{
		sourceFinale.PlayOneShot(finaleteleport);
		Aud.GetPoison();
		psStaff.Play();
		psFinale.Play();
		// Update counts timerFinale down from 4, then saves progress and loads scene 1.
		timerFinale = 4;
		end = true;
	}
}
