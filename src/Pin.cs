/*
 * A projectile reused by enabling: each enable returns it to the position recorded in Awake and
 * pushes it along its local up by speed. It deactivates itself after timer seconds or on touching
 * the Player.
 */
using UnityEngine;
 
 
public class Pin : MonoBehaviour {
	
	public Vector2 startpos;
	
	public Rigidbody2D rb;
	
	public float speed;
		
	public float timer;
	
	private float _timer;
 
	
	private void Awake() {
		
		startpos = transform.position;
		
	}
	
	
	private void OnEnable () {
		
		transform.position = startpos;
 
        rb.AddRelativeForce(new Vector2(0, speed));
		
		_timer = timer;
		
	}
	
 	 
	private void Update () {
		
		if(_timer <= 0) {
			
			gameObject.SetActive(false);
			
		}
		
		else {
			
			_timer -= Time.deltaTime;
			
		}
		
	}
	
	
	void OnTriggerEnter2D (Collider2D col) {
		
		if (col.gameObject.tag == "Player") {
			
			gameObject.SetActive(false);
			
		}
		
	}
	
	
}
