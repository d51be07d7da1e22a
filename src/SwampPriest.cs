/*
 * Toggles swamppriest between the left and right particle markers on each Fire1 press, only while
 * priestscr is not dead and gganim's "state" float equals 7.
 */
using UnityEngine;

public class SwampPriest : MonoBehaviour
{
	public GameObject swamppriest;
	public ParticleSystem left;
	public ParticleSystem right;
	public Priest priestscr;
	public bool rightpos;
	public Animator gganim;
	public AudioSource source;
	public AudioClip teleportSound;
	public float vol;

	void OnEnable()
	{
		// Each enable starts on the left marker, so rightpos false matches the real position.
		rightpos = false;
		swamppriest.transform.position = left.transform.position;
		swamppriest.SetActive(true);
	}

	void Update()
	{
		if (Input.GetButtonDown("Fire1") && !priestscr.dead && gganim.GetFloat("state") == 7)
		{
			source.PlayOneShot(teleportSound, vol);
			
				// The marker being left plays its particles, and rightpos records the side now
				// occupied.
				if (!rightpos)
				{
					swamppriest.transform.position = right.transform.position;
					left.Play();
					rightpos = true;
				}
				else
				{
					swamppriest.transform.position = left.transform.position;
					right.Play();
					rightpos = false;
				}
		}
	}
}
