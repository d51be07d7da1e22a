/*
 * Runs a spinning group of four meteor parts that slides 50 units left from where it starts, then
 * hands over to topor: after timer seconds it activates topor and deactivates itself. Each enable
 * re-shows the four parts and restarts from the start point captured once in Awake.
 */
using UnityEngine;
 
 
public class MeteoCircTonatiu : MonoBehaviour {
	
	public GameObject met1;
	
	public GameObject met2;
	
	public GameObject met3;
	
	public GameObject met4;
	
	public GameObject topor;
	
	public Vector2 startpos;
	
	public Vector2 endpos;
	
	public float timer;
	
	public float speed;
	
	private float _timer;
	
	public int angPerSec;
	
	
	private void Awake() {
		
		startpos = transform.position;

		endpos = new Vector2(startpos.x - 50f, startpos.y);
		
	}


	private void OnEnable () {

		met1.SetActive(true);

		met2.SetActive(true);

		met3.SetActive(true);
 
		met4.SetActive(true);

		transform.position = startpos;
 
		_timer = timer;

    }

 	
	private void Update() {
		
		transform.position = Vector2.MoveTowards(transform.position, endpos, speed * Time.deltaTime);
 
        transform.Rotate(Vector3.forward * angPerSec * Time.deltaTime);
				
		if(_timer <= 0) {
			
			topor.SetActive(true);
			
			gameObject.SetActive(false);
			
		}
		
		else {
			
			_timer -= Time.deltaTime;
			
		}
		
	}
	
}
