/*
 * When a collider tagged hit1 enters its trigger, plays the owl's own sound, the Owl animation,
 * its particles and the shared enemy-damage sound.
 */
using UnityEngine;
 
 
public class Owl : MonoBehaviour {
	
	public Animator anim;
	
	public AudioSource sor;
	
	public CircleCollider2D col;

	public ParticleSystem ps;
	
	void OnTriggerEnter2D(Collider2D collider) {
		
		if (collider.gameObject.tag == ("hit1")) {
			
			sor.Play();
			
			anim.Play("Owl");
			
			ps.Play();
			
			Aud.EnemyDamage();
			
		}
		
	}
	
}
