/*
 * When the Player enters, it plays the FootRight animation and two clips together and shakes the
 * camera.
 */
using UnityEngine;

public class FootRight : MonoBehaviour
{
	public Animator anim;
	public AudioSource sor;
	public AudioClip vhii;
	public AudioClip haha;

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player")
		{
			anim.Play("FootRight");
			sor.PlayOneShot(vhii);
			sor.PlayOneShot(haha);
			CameraShake.Shake(1.0f, 2.0f, CameraShake.ShakeMode.XY);
		}
	}
}
