/*
 * Spawns rocklava every timer seconds at a random x between left and right, at the height of high,
 * and parents each rock to this spawner. Enabling first destroys all existing children, so rocks
 * from an earlier activation are cleared.
 */
using UnityEngine;
 
 
public class RockLavaSpawn : MonoBehaviour {
	
	public GameObject rocklava;
	
	public float timer;
	
	private float _timer;
		
	public Transform left;
	
	public Transform right;
	
	public Transform high;
	
	
	void OnEnable() {
		
		foreach(Transform child in transform) {
			
			// Destroy is deferred to the end of the frame, so removing children while iterating
			// over the transform does not disturb the loop.
			Destroy(child.gameObject);
			
		}
		
		_timer = timer;
		
	}
	
	
	private void Update () {
		
		if(_timer <= 0) {
			
			Instantiatus();
			
		}
		
		else {
			
			_timer -= Time.deltaTime;
			
		}
		
	}
	
	
	private void Instantiatus() {
		
		GameObject a = Instantiate(rocklava, new Vector2(Random.Range(left.position.x, right.position.x), high.position.y), Quaternion.identity);
		
		a.SetActive(true);
		
		a.transform.SetParent(transform);
		
		_timer = timer;
		
	}
	
}
