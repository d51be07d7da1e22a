/*
 * A fireball that deactivates five seconds after being enabled. A hit on the player, a layer 8
 * object or a "rock"-tagged object hides and freezes it and plays its particles, while the
 * five-second timer keeps running.
 */
using UnityEngine;

public class tezfireball : MonoBehaviour
{
	public ParticleSystem ps;
	public float timer;
	public Rigidbody2D rb;
	public CircleCollider2D circcol;
	public SpriteRenderer spren;

	void Awake()
	{

	}

	void OnEnable()
	{
		timer = 5;
		circcol.enabled = true;
		rb.isKinematic = false;
		spren.enabled = true;
	}

	void Update()
	{
		if (timer <= 0)
		{
			gameObject.SetActive(false);
		}
		else timer -= Time.deltaTime;
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag == "Player" || col.gameObject.layer == 8 || col.gameObject.tag == "rock")
		{
			circcol.enabled = false;
			rb.isKinematic = true;
			spren.enabled = false;
			Aud.MeteorExp();
			ps.Play();

		}
	}
}
