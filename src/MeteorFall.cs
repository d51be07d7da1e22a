/*
 * A falling meteor that plays a spawn sound when enabled and destroys itself after timetodest
 * seconds if nothing is hit first.
 */
using UnityEngine;
 
 
public class MeteorFall : MonoBehaviour {
	
	public GameObject explode;
	
	public GameObject smoke;
	
	public float timetodest;
 
 
    void Start () {
		
		Destroy(this.gameObject, timetodest);
		
    }



    private void OnEnable () {
		
		Aud.MeteorInst();
		
    }
	
 
 
    /// <summary>
    /// On hitting layer 8 or the Player, explode and smoke are unparented so they survive the
    /// meteor's destruction, then they are removed 2 and 1 seconds later.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col) {
		
        if(col.gameObject.layer == 8 || col.gameObject.tag == "Player") {
			
			Aud.MeteorExp();
			
			explode.SetActive(true);
			
			explode.transform.SetParent(null);
			
			smoke.transform.SetParent(null);
			
			Destroy(smoke, 1f);
			
			Destroy(explode, 2f);
			
			Destroy(gameObject);
			
        }
		
    }
	
	
}
