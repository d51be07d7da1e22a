/*
 * Restores its start position and enables its hinge on each enable; a trigger tagged hit2 disables
 * the hinge and plays the enemy damage sound.
 */
using UnityEngine;

public class deadtreebox : MonoBehaviour {
	Vector3 startpos;
	public HingeJoint2D hj;
	void Awake() { startpos = transform.position;}
	void OnEnable() {
		transform.position = startpos;
		hj.enabled = true;
	}
	void OnTriggerEnter2D(Collider2D col) {
		if(col.gameObject.tag == "hit2") {
			hj.enabled = false;
			Aud.EnemyDamage();
		}
	}
}
