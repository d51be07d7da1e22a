/*
 * A Player entering the trigger starts the wait countdown. The mouth opens with 1.5 s left and the
 * head screams at zero; touching its collider makes it scream at once. A scream turns on the box
 * collider, plays audio, shakes the camera and starts dropping rocks one by one, every timertofall
 * seconds. Each rock is made non-kinematic, spun and tagged "rock". After screamtimer seconds
 * Close clears triggered and scream, but the rocks keep falling until every one has dropped.
 */
using UnityEngine;

public class Head : MonoBehaviour
{
	public GameObject close;
	public GameObject open;
	public GameObject shout;
	public GameObject[] rocks;
	public int count;
	public float screamtimer;
	public float waittimer;
	public float timertofall;
	public float minT;
	public float maxT;
	private float _screamtimer;
	private float _waittimer;
	private float _timertofall;
	public bool triggered;
	public bool scream;
	public bool fall;
	public BoxCollider2D boxcol;
	public AudioSource source;

	void OnEnable()
	{
		count = 0;
		Close();
		triggered = false;
		scream = false;
		fall = false;
		_timertofall = timertofall;
		_waittimer = waittimer;
	}

	void Update()
	{
		if (triggered == true && scream == false)
		{
			// With waittimer 3, the mouth opens after 1.5 s and the scream comes at 3 s.
			if (_waittimer <= 1.5f && open.activeInHierarchy == false)
			{
				Open();
			}
			if (_waittimer <= 0)
			{
				if (scream == false)
				{
					Screaming();
				}
			}
			else
			{
				_waittimer -= Time.deltaTime;
			}
		}
		if(scream == true)
		{
			if(_screamtimer <= 0)
			{
				Close();
			}
			else
			{
				_screamtimer -= Time.deltaTime;
			}
		}

		if(fall == true)
		{
			if(_timertofall <= 0)
			{
				Fall();
				_timertofall = timertofall;
			}
			else
			{
				_timertofall -= Time.deltaTime;
			}
		}
	}

	public void Screaming()
	{
		scream = true;
		if(fall == false)
		{
			fall = true;
		}
		boxcol.enabled = true;
		_screamtimer = screamtimer;
		Shout();
		source.Play();
		CameraShake.Shake(screamtimer, 4.0f, CameraShake.ShakeMode.XY);
	}

	public void Fall()
	{
		// count points to the next rock. Once it equals rocks.Length, fall is cleared, so each
		// rock drops once per enable.
		if(count != rocks.Length)
		{
			Rigidbody2D rb = rocks[count].GetComponent<Rigidbody2D>();
			rb.isKinematic = false;
			rb.AddTorque(Random.Range(minT, maxT));
			rocks[count].tag = "rock";
			count++;
		}
		else
		{
			fall = false;
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player")
		{
			_waittimer = waittimer;
			triggered = true;
		}
	}

	void OnCollisionEnter2D(Collision2D collis)
	{
		if (collis.gameObject.tag == "Player")
		{
			Screaming();
		}
	}

	public void Close()
	{
		close.SetActive(true);
		open.SetActive(false);
		shout.SetActive(false);
		triggered = false;
		scream = false;
		boxcol.enabled = false;
	}

	public void Open()
	{
		close.SetActive(false);
		open.SetActive(true);
		shout.SetActive(false);
	}

	public void Shout()
	{
		close.SetActive(false);
		open.SetActive(false);
		shout.SetActive(true);
	}
}
