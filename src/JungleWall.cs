/*
 * Breaks on a physical collision with an object tagged hit1, hit2, hit3 or ball. It hides the
 * wall, turns off the collider, and plays particles and two clips. OnEnable restores the wall.
 */
using UnityEngine;

public class JungleWall : MonoBehaviour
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

	void OnCollisionEnter2D(Collision2D col)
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
