/*
 * One burnable segment in a chain. A "hit4" trigger sets it burning, and three seconds later it
 * ignites its lower and upper neighbours, so fire moves along the chain one segment at a time.
 * Fire calls the shared Fireable for the sound, and NeighborFire asks it to Check. OnEnable
 * restores the start pose and the unlit, trigger-only, kinematic state.
 */
using UnityEngine;

public class FireablePart : MonoBehaviour
{
	public Vector2 startpos;
	public Quaternion startRot;
	public Fireable fireablescr;
	public bool fired;
	public bool neighboured;
	private float _timer;

	public FireablePart downFireable;
	public FireablePart upFireable;
	public ParticleSystem firePS;
	public BoxCollider2D boxcol;
	public Rigidbody2D rb;
	public SpriteRenderer spr;
	public Light firelightl;

	void Awake()
	{
		startpos = transform.position;
		startRot = transform.rotation;
	}

	void OnEnable()
	{
		transform.position = startpos;
		transform.rotation = startRot;
		firePS.Stop();
		boxcol.isTrigger = true;
		rb.isKinematic = true;
		spr.color = Color.white;
		firelightl.enabled = false;
		fired = false;
		neighboured = false;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "hit4" && fired == false)
		{
			Fire();
		}
	}

	void Fire()
	{
		firePS.Play();
		firelightl.enabled = true;
		// Update counts this down and then calls NeighborFire once, which neighboured guards.
		_timer = 3.0f;
		fireablescr.FireSound();
		fired = true;
	}

	void NeighborFire()
	{
		fireablescr.Check();
		if (downFireable != null && downFireable.fired == false)
		{
			downFireable.Fire();
		}
		if (upFireable != null && upFireable.fired == false)
		{
			upFireable.Fire();
		}
	}

	void Update()
	{
		if (fired == true)
		{
			if (_timer <= 0 && neighboured == false)
			{
				NeighborFire();
				neighboured = true;
			}
			else
			{
				_timer -= Time.deltaTime;
			}
		}
	}
}
