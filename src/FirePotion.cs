/*
 * Lights the potion when an object tagged "hit4" enters its trigger, then spawns a bubble every
 * spawntime seconds for as long as it burns. Re-enabling the object puts the fire out again.
 */
using UnityEngine;

public class FirePotion : MonoBehaviour
{
	public ParticleSystem ps;
	public Light lightfire;
	public bool onFire;
	public GameObject bubblePref;
	public AudioSource source;
	public float timer;
	public float spawntime;

	void OnEnable()
	{
		ps.Stop();
		source.Stop();
		lightfire.enabled = false;
		onFire = false;
	}

	void Update()
	{
		if (onFire)
		{
			if (timer <= 0)
			{
				BubbleSpawn();
			}
			else
			{
				timer -= Time.deltaTime;
			}
		}
	}

	void BubbleSpawn()
	{
		// Each copy starts at the prefab's own position, with no parent, and is activated.
		GameObject bubble = Instantiate(bubblePref, bubblePref.transform.position, Quaternion.identity);
		bubble.transform.SetParent(null);
		bubble.SetActive(true);
		timer = spawntime;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "hit4")
		{
			ps.Play();
			source.Play();
			lightfire.enabled = true;
			onFire = true;
		}
	}

}
