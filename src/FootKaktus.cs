/*
 * Effects for the foot landing on a kaktus: particles at the kaktus, a pain sound, a camera shake
 * and the enemy-damage sound. Foot.Top calls LaufAndQuake and Foot.Vj calls Vjih.
 */
using UnityEngine;

public class FootKaktus : MonoBehaviour
{
	public Animator anim;
	public ParticleSystem ps;
	public AudioSource sor;
	public AudioClip lauf;
	public AudioClip vjih;
	public AudioClip top;
	public AudioClip pain;

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "kaktus")
		{
			anim.SetBool("kaktus", true);
			ps.transform.position = col.gameObject.transform.position;
			ps.Play();
			sor.PlayOneShot(pain);
			CameraShake.Shake(1.0f, 2.0f, CameraShake.ShakeMode.XY);
			Aud.EnemyDamage();
		}
	}

	void OnTriggerExit2D()
	{

	}

	public void LaufAndQuake()
	{
		CameraShake.Shake(1.0f, 2.0f, CameraShake.ShakeMode.XY);
		sor.PlayOneShot(top);
		sor.PlayOneShot(lauf);
		Aud.EnemyDamage();
	}

	public void Vjih()
	{
		sor.PlayOneShot(vjih);
	}

}
