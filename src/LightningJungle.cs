/*
 * Flashes lightning at random. After a wait between mintime and maxtime, Thunder plays the clip,
 * fires particles near the camera and shows the sprite for 0.03 seconds, and then a new wait
 * begins.
 */
using UnityEngine;

public class LightningJungle : MonoBehaviour
{
	public AudioSource source;
	public AudioClip thunder;
	public GameObject camera;
	public GameObject spr;
	public ParticleSystem lightningParts;
	public float vol, mintime, maxtime, timer;
	public bool on;
	
	void OnEnable()
	{
		timer = Random.Range(mintime, maxtime);
	}
	
    void Update()
    {
		if (on == false)
		{
			if (timer <= 0)
			{
				Thunder();
			}
			else
			{
				timer -=Time.deltaTime;
			}
		}
		else
		{
			if (timer <= 0)
			{
				timer = Random.Range(mintime, maxtime);
				spr.SetActive(false);
				on = false;
			}
			else
			{
				timer -=Time.deltaTime;
			}
		}
    }
	
	public void Thunder()
	{
		source.PlayOneShot(thunder, vol);
		// Integer Random.Range excludes its maximum, so the x offset is a whole number from -9 to
		// 8.
		lightningParts.transform.position = new Vector2(camera.transform.position.x + Random.Range(-9, 9),camera.transform.position.y + 8);
		lightningParts.Play();
		spr.SetActive(true);
		timer = 0.03f; on = true;
	}
}
