/*
 * Drives a twin that, while ah.state is 1, walks toward gg and punches when within distTogg. Any
 * hit1 or hit2 contact kills both the twin and the player. SetFree releases it: it drops the
 * "rock" tag and layer 11, then runs right at double speed until a stoptwin trigger stops it.
 */
using UnityEngine;

public class Twin : MonoBehaviour
{
	public bool isFacingRight = true;  // Are we facing right?
	public bool isGrounded;
	public Rigidbody2D rigidbody2D;
	public Animator anim;
	public GameObject gg;
	public GGMovement ggmove;
	public float distTogg;
	public float speed;
	public Transform groundCheck;
	public bool move;
	public bool dead;
	public bool free;
	public bool end;
	Vector2 startpos;
	public AhPuch ah;
	public ParticleSystem evilPS;

	void Awake()
	{
		startpos = transform.position;
	}

	void OnEnable()
	{
		end = false;
		free = false;
		evilPS.Play();
		transform.position = startpos;
		dead = false;
		anim.SetBool("dead", false);
		gameObject.tag = "rock";
		gameObject.layer = 11;
	}

	private void Update()
	{
		if (!free && !dead)
		{
			if (isFacingRight)
			{
				if (transform.position.x > gg.transform.position.x) Flip();
			}
			else
			{
				if (transform.position.x < gg.transform.position.x) Flip();
			}
		}

		// move is recomputed only while ah.state is 1; in other states it keeps its last value.
		if (ah.state == 1)
		{
			move = Vector2.Distance(transform.position, gg.transform.position) > distTogg;
			anim.SetBool("move", move);
		}
	}

	void FixedUpdate()
	{
		if (move && !ggmove.dead && !dead && ah.state == 1 && !free)
		{
			if (anim.GetBool("punch")) anim.SetBool("punch", false);
			if (isFacingRight)
			{
				rigidbody2D.velocity = new Vector2(speed, rigidbody2D.velocity.y);
			}
			else
            {
				rigidbody2D.velocity = new Vector2(-speed, rigidbody2D.velocity.y);
			}
		}
		else if (!free)
		{
			// Outside the chase, velocity is zeroed on each physics step unless the twin is free.
			rigidbody2D.velocity = Vector2.zero;
		}
		// A punch starts whenever the twin is not moving and ah.state is not 0, even outside state
		// 1.
		if (!move && !ggmove.dead && !dead && ah.state != 0 && !anim.GetBool("punch"))
		{
			anim.SetBool("punch", true);
		}
		if (free && !dead && !end)
		{
			if (!anim.GetBool("move")) anim.SetBool("move", true);
			// A freed twin turns to face right before running.
			if (!isFacingRight) Flip();
			rigidbody2D.velocity = new Vector2(speed * 2, rigidbody2D.velocity.y);
		}
	}

	public void Flip()
	{
		isFacingRight = !isFacingRight;
		Vector3 Scaler = transform.localScale;
		Scaler.x *= -1;
		transform.localScale = Scaler;
	}

	public void HitSound()
	{
		Aud.Hit();
	}

	public void SetFree()
	{
		free = true;
		evilPS.Stop();
		gameObject.tag = "Untagged";
		gameObject.layer = 10;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "hit1" || col.gameObject.tag == "hit2")
		{
			dead = true;
			anim.SetBool("dead", true);
			Aud.Death();
			// Any hit on the twin also ends the player: health is set to 0 before ggmove.Death
			// runs.
			ggmove.health = 0;
			ggmove.Death();
		}
		if (col.gameObject.tag == "stoptwin")
		{
			end = true;
			rigidbody2D.velocity = Vector2.zero;
			anim.SetBool("move", false);
		}
	}
}
