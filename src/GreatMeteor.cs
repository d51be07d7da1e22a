/*
 * Rolls a meteor by adding constant torque and force every physics step while the player is alive,
 * and deactivates it below y = -45. OnEnable puts it back at its Awake position. A "rockjump"
 * collision adds jumpforce and a "rock" trigger adds stopforce. Hits on layer 8 play a sound and
 * shake the camera, at most once per 0.5 seconds through the cansound timer.
 */
using UnityEngine;

public class GreatMeteor : MonoBehaviour
{
	public Rigidbody2D rb;
	public Vector2 startpos;
	public float torque;
	public Vector2 force;
	public Vector2 jumpforce;
	public Vector2 stopforce;
	public GGMovement ggmove;

	private bool cansound;
	private float timer = 0.5f;
	void Awake()
	{
		startpos = this.transform.position;
	}
	private void OnEnable()
	{
		this.transform.position = startpos;
	}
	void Update()
    {
        if(!cansound)
		{
			if(timer <= 0f)
			{
				cansound = true;
			}
			else
			{
				timer -= Time.deltaTime;
			}
		}
    }

	private void FixedUpdate()
	{
		if (ggmove.dead == false)
		{
			rb.AddTorque(torque);
			rb.AddForce(force);

			if(this.transform.position.y < -45f)
			{
				this.gameObject.SetActive(false);
			}
		}
	}

	private void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag == "rockjump")
		{
			rb.AddForce(jumpforce);
		}

		if(col.gameObject.layer == 8)
		{
			if(cansound == true)
			{
				Aud.BigMeteoCollis(2f);
				timer = 0.5f;
				CameraShake.Shake(0.1f, 0.5f, CameraShake.ShakeMode.XY);
				cansound = false;
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "rock")
		{
			rb.AddForce(stopforce);
		}
	}
}
