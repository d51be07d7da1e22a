/*
 * The same breakable wall as JungleWall, except it reacts to trigger entries instead of
 * collisions. It hides the wall, turns off the collider, and plays particles and two clips.
 */
using UnityEngine;

public class JungleWall2 : MonoBehaviour
{
	public GameObject wall;
	public ParticleSystem ps;
	public BoxCollider2D boxcol;
	public AudioSource source;
	public AudioClip root;
	public AudioClip damage;

	void OnEnable()
	{
		wall.SetActive(true);
		boxcol.enabled = true;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "hit1" || col.gameObject.tag == "hit2" || col.gameObject.tag == "hit3" || col.gameObject.tag == "ball")
		{
			wall.SetActive(false);
			boxcol.enabled = false;
			ps.Play();
			source.PlayOneShot(root);
			source.PlayOneShot(damage);
		}
	}
}
