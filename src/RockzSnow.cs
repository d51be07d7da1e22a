/*
 * Deactivates the object as soon as its world y reaches min or lower.
 */
using UnityEngine;
 
 
public class RockzSnow : MonoBehaviour {
	
	public float min;
		
	
    void Start () {
		
        
		
    }
 	
 
    void Update () {
		
        if (transform.position.y <= min) {
			
			gameObject.SetActive(false);
			
        }
		
    }
	
}
