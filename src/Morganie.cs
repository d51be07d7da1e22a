/*
 * Blinks morg on a cycle: when timer runs out it shows morg for shuttime seconds, playing clip at
 * volume vol if sor is set. It then hides morg for a random 10 to 19 whole seconds, and mig
 * records which phase is active.
 */
using UnityEngine;

public class Morganie : MonoBehaviour {
	
	public GameObject morg;
	
	public float timer;
	
	public float shuttime;
	
	public float vol;
	
	public bool mig;

	public AudioSource sor;
	
	public AudioClip clip;
	
 
	void Update () {
		
		if (timer <= 0) {
			
			if (!mig) {
				
				morg.SetActive(true);
				
				if (sor != null) {
										
					sor.PlayOneShot(clip, vol);
					
				}
				
				mig = true;
				
				timer = shuttime;
				
			}
			
			else {
				
				morg.SetActive(false);
				
				mig = false;
				
				timer = Random.Range(10, 20);
				
			}
			
		}
		
		else {
			
			timer -= Time.deltaTime;
			
		}
		
	}
	
}
