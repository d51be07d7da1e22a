/*
 * A cactus driven by overlapping "push" triggers. After tochTimer seconds, green shows for a
 * random 1 to 9 seconds, hides for 0.2 s and repeats. Once the attack timer runs out, it faces
 * hunahpu and calls KaktusAttack every frame, with a sound once the timer reaches 2. When the
 * trigger leaves, the sound stops and green hides after untochTimer. A colliding enemy makes it
 * attack toward that enemy.
 */
using UnityEngine;

public class Kaktus : MonoBehaviour
{
	public GameObject green;
	public GameObject hunahpu;
	public GameObject attacksprite;
	public bool toched;
	public bool attack;
	public float tochTimer;
	public float untochTimer;
	public float morgTimer;
	public float attackTimer;

	public float _tochTimer;
	public float _untochTimer;
	public float _morgTimer;
	public float _attackTimer;
	private Vector2 startpos;

	public Animator anim;
	public AudioSource sor;
	public AudioClip richanie;
	public AudioClip am;
	public bool rik;

	void Awake()
	{
		startpos = transform.position;
	}

	void OnEnable()
	{
		transform.position = startpos;
		rik = false;
	}

	void Update()
	{
		if (toched == true)
		{
			if (_tochTimer <= 0)
			{
				if (green.activeInHierarchy == false)
				{
					// With int arguments the maximum is excluded, so the result is a whole number
					// from 1 to 9.
					_morgTimer = Random.Range(1, 10);
					green.SetActive(true);
				}
				else
				{
					if (_morgTimer <= 0)
					{
						green.SetActive(false);
						_tochTimer = 0.2f;
					}
					else
					{
						_morgTimer -= Time.deltaTime;
					}
				}
			}
			else
			{
				_tochTimer -= Time.deltaTime;
			}

			if (_attackTimer <= 0)
			{
				// Scale x is 1 when hunahpu is to the left and -1 otherwise. hunahpu at x=2 with
				// the cactus at x=5 gives 1.
				if (hunahpu.transform.position.x < transform.position.x)
				{
					Vector3 changeScale = attacksprite.transform.localScale;
					changeScale.x = 1.0f;
					attacksprite.transform.localScale = changeScale;
					anim.Play("KaktusAttack");
				}
				else
				{
					Vector3 changeScale = attacksprite.transform.localScale;
					changeScale.x = -1.0f;
					attacksprite.transform.localScale = changeScale;
					anim.Play("KaktusAttack");
				}
			}
			else
			{
				_attackTimer -= Time.deltaTime;
			}

			// rik makes the sound play once per touch. With attackTimer 5, it plays 3 s in, two
			// seconds before the attack.
			if(_attackTimer <= 2 && rik == false)
			{
				sor.PlayOneShot(richanie);
				rik = true;
			}
		}
		else
		{
			if(rik == true)
			{
				sor.Stop();
				rik = false;
			}
			if (_untochTimer <= 0)
			{
				if (green.activeInHierarchy == true)
				{
					green.SetActive(false);
				}
			}
			else
			{
				_untochTimer -= Time.deltaTime;
			}
		}

	}

	public void SetTochedOff()
	{
		toched = false;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "push")
		{
			toched = true;
			_tochTimer = tochTimer;
			_attackTimer = attackTimer;
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if (col.gameObject.tag == "push")
		{
			toched = false;
			_untochTimer = untochTimer;
		}
	}

	void OnCollisionEnter2D(Collision2D colis)
	{
		if(colis.gameObject.tag == "enemy")
		{
			if (colis.transform.position.x < transform.position.x)
			{
				Vector3 changeScale = attacksprite.transform.localScale;
				changeScale.x = 1.0f;
				attacksprite.transform.localScale = changeScale;
				anim.Play("KaktusAttack");
			}
			else
			{
				Vector3 changeScale = attacksprite.transform.localScale;
				changeScale.x = -1.0f;
				attacksprite.transform.localScale = changeScale;
				anim.Play("KaktusAttack");
			}
		}
	}

	public void Am()
	{
		sor.PlayOneShot(am);
	}

}
