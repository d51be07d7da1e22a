/*
 * Drifts by speed and vertspeed per second in local space while ggmove is not dead, and jumps back
 * to its Awake position on each enable.
 */
using UnityEngine;
 
 
public class PoisonCloud : MonoBehaviour {
	
	public float speed;
	
	public float vertspeed;
	
	public Vector2 startPos;
	
	public GGMovement ggmove;
	
	
	private void Awake() {
		
	    startPos = transform.position;
		
	}
	
	
    private void OnEnable () {
		
        transform.position = startPos;
		
	}
	
 
    private void Update () {
		
		if(!ggmove.dead) transform.Translate(new Vector2(speed, vertspeed) * Time.deltaTime);
		
    }
	
}
