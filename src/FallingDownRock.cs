/*
 * A rock that resets on enable and reacts to landing. On enable it returns to its start pose, gets
 * a random sorting order, turns kinematic and drops its tag. On hitting layer 8 or 12 it joins
 * layer 12 and, the first time only, shakes the camera and plays the stone sound.
 */
using UnityEngine;

public class FallingDownRock : MonoBehaviour {
	public SpriteRenderer spren;
	public Rigidbody2D rb;
	Vector2 startpos;
	public bool downed;

	void Awake() {
		startpos = transform.position;
	}
	void OnEnable() {
		transform.position = startpos;
		// Integer range, so the order is 111 to 119.
		spren.sortingOrder = Random.Range(111, 120);
		transform.rotation = Quaternion.identity;
		rb.isKinematic = true;
		gameObject.tag = "Untagged";
		downed = false;
	}
	void Update() {
		
	}
 	void OnCollisionEnter2D(Collision2D collis) {
		 if(collis.gameObject.layer == 8 || collis.gameObject.layer == 12) {
			// Joining layer 12 lets other rocks that land on this one count it as ground.
			gameObject.layer = 12;
			gameObject.tag = "Untagged";
			if (!downed) {
				CameraShake.Shake(0.1f, 0.3f, CameraShake.ShakeMode.XY);
				downed = true;
				Aud.Stone();
			}
		 }
	 }
}
