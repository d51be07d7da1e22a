/*
 * One part of that meteor group: enabling shows its sprite, animation and smoke. The first Player
 * contact after each enable hides the sprite, swaps the smoke for an explosion and shakes the
 * camera, and get stops later contacts from repeating this.
 */
using UnityEngine;
 
 
public class MeteoCirclePartTonatiu : MonoBehaviour {
	
	public Animator anim;
	
	public SpriteRenderer sprren;
	
	public ParticleSystem smoke;
	
	public ParticleSystem explode;
	
	private bool get;
	
	 
	public void OnEnable () {
		
		sprren.enabled = true;
		
		anim.enabled = true;
		
		smoke.Play();
		
		get = false;
		
	}
	
	
	void OnTriggerEnter2D (Collider2D col) {
		
		if (col.gameObject.tag == "Player" && !get) {
			
			sprren.enabled = false;
			
			smoke.Stop();
			
			explode.Play();
			
			CameraShake.Shake(0.2f, 0.8f, CameraShake.ShakeMode.XY);
			
			get = true;
			
		}
		
	}
	
}
