/*
 * Counts ignition reports for a set of FireablePart objects. Enable puts all parts on layer 11 and
 * resets the count. Each Check call adds one and plays the fire sound. When the count equals the
 * number of parts, all parts move to layer 10, become solid non-kinematic bodies and turn black.
 */
using UnityEngine;

public class Fireable : MonoBehaviour {
	public FireablePart[] fireableparts;
	public int numberoffired;
	public AudioSource source;
	public AudioClip newfire;
	public AudioClip firedestroy;
	public void OnEnable() {
		numberoffired = 0;
		foreach(FireablePart fp in fireableparts)
			fp.gameObject.layer = 11;
	}
	public void Check() {
		numberoffired++;
		// Exact equality means the collapse runs once: with 3 parts the third call triggers it and
		// later calls pass the length. Repeated calls from one part count too.
		if(numberoffired == fireableparts.Length) {
			source.PlayOneShot(firedestroy);
			foreach(FireablePart fp in fireableparts) {
				fp.gameObject.layer = 10;
				fp.boxcol.isTrigger = false;
				fp.rb.isKinematic = false;
				fp.spr.color = Color.black;
			}
		}
		source.PlayOneShot(newfire, 0.4f);
	}
	public void FireSound() {
		source.PlayOneShot(newfire, 0.4f);
	}
}
