/*
 * A rock that drops from above the player with a random sprite. It bursts on hitting the player or
 * a layer 8 object and deactivates two seconds later.
 */
using UnityEngine;

public class TonatiuRock : MonoBehaviour
{
	public SpriteRenderer sprrender;
	public Sprite spr1;
	public Sprite spr2;
	public Sprite spr3;
	public GameObject player;
	public Rigidbody2D rb;
	public BoxCollider2D boxcol;
	public ParticleSystem particles;
	public ParticleSystem smoke;
	private float timer;
	private bool fallen;

	void OnEnable()
	{
		smoke.Play();
		fallen = false;
		//смена спрайтов
		timer = 2;
		sprrender.enabled = true;
		// Integer Random.Range(1, 4) yields 1, 2 or 3, one value for each sprite.
		switch (Random.Range(1, 4))
		{
			case 1:
				sprrender.sprite = spr1;
				break;
			case 2:
				sprrender.sprite = spr2;
				break;
			case 3:
				sprrender.sprite = spr3;
				break;
		}
		boxcol.enabled = true;
		rb.isKinematic = false;
		// Spawns at height 15, anywhere from 5 left to 5.2 right of the player.
		transform.position = new Vector2(Random.Range(player.transform.position.x - 5, player.transform.position.x + 5.2f), 15);
		transform.rotation = Quaternion.identity;
		Aud.FallPlatform(0.6f);
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag == "Player" || col.gameObject.layer == 8)
		{
			particles.Play();
			// The rock is hidden and frozen rather than deactivated, so the burst particles can
			// finish during the two-second wait.
			boxcol.enabled = false;
			sprrender.enabled = false;
			rb.isKinematic = true;
			CameraShake.Shake(0.2f, 0.8f, CameraShake.ShakeMode.XY);
			smoke.Stop();
			Aud.RockCollis(1f);
			fallen = true;
		}
	}

	void Update()
	{
		if (fallen)
		{
			if (timer <= 0)
			{
				gameObject.SetActive(false);
			}
			else timer -= Time.deltaTime;
		}
	}
}
