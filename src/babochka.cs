/*
 * Plays the bab particles when Player enters, unless they are already playing.
 */
using UnityEngine;

public class babochka : MonoBehaviour {

	public ParticleSystem bab;
	public bool ready;

	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.tag == "Player") {
			if (!bab.isPlaying) {
				bab.Play();
			}



		}
	}
}
