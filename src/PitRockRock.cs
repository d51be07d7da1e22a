/*
 * A rock that breaks on hitting the Player or layer 8: it plays particles, hides its sprite and
 * collider, turns kinematic so it stops falling, shakes the camera and plays a rock sound.
 * Re-enabling restores the collider, sprite and physics only when chuck is set.
 */
using UnityEngine;
 
 
public class PitRockRock : MonoBehaviour {
	
	public ParticleSystem particles;
	
	public BoxCollider2D boxcol;
	
	public Rigidbody2D rb;
	
	public SpriteRenderer sprite;
	
	public bool chuck;
	
	private void OnEnable() {
		
		if (chuck) {
			
			boxcol.enabled = true;
			
			sprite.enabled = true;
			
			rb.isKinematic = false;
			
		}
		
	}
	
	
	private void OnCollisionEnter2D (Collision2D col) {
		
		if(col.gameObject.tag == "Player" || col.gameObject.layer == 8) {
			
			particles.Play();
			
			boxcol.enabled = false;
			
			sprite.enabled = false;
			
			rb.isKinematic = true;
			
			CameraShake.Shake(0.2f, 0.8f, CameraShake.ShakeMode.XY); 
			
			Aud.RockCollis(0.8f);
			
		}
		
	}
	
	
}
