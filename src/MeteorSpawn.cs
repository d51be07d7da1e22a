/*
 * Spawns metpref every timer seconds at height high and a random x between leftborder and
 * rightborder; the first spawn comes timer seconds after Start.
 */
using UnityEngine;
 
 
public class MeteorSpawn : MonoBehaviour {
	
	public GameObject metpref;
	
	public float high;
	
	public float leftborder;
	
	public float rightborder;
	
	public float timer;
	
	private float _timer;


	private void Start () {

		_timer = timer;

    }
 	
 
	private void Update () {
		
		if(_timer <= 0) {
			
			Instantiate(metpref, new Vector2(Random.Range(leftborder, rightborder), high), Quaternion.identity);
			
			_timer = timer;
			
		}
		
		else {
			
			_timer -= Time.deltaTime;
			
		}
		
	}
	
}
