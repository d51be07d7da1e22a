/*
 * While the Player is inside this object's trigger and the priest pr is alive, two independent
 * countdowns drop meteors from 15 units above the player. One drops at a random x and the other
 * straight over the player. After each spawn, that countdown restarts at a random value between 1
 * and its maximum.
 */
using UnityEngine;


 

public class Meteor_Spawn : MonoBehaviour {

    public GameObject meteor;

    public GameObject player;

    public float timer;

    public float maxtimer;

    public float timer2;

    public float maxtimer2;

    public bool fire;

    public Priest pr;

 

    private void Start () {}

 	
    private void Update () {
		
        if (!pr.dead && fire) {
			
			if (timer <= 0) {
				
				InstMeteor();
				
				timer = Random.Range(1f, maxtimer);
				
			}
			
			else {
				
				timer -= Time.deltaTime;
				
			}
			
			
			if (timer2 <= 0) {
				
				InstMeteor2();
				
				timer2 = Random.Range(1f, maxtimer2);
				
			}
			
			else {
				
				timer2 -= Time.deltaTime;
				
			}
			
		}
		
    }

 

	private void InstMeteor() {
		
		// The int overload of Random.Range excludes its max, so x is a whole number from 390 to
		// 418.
		GameObject m = Instantiate(meteor, new Vector3(Random.Range(390, 419), player.transform.position.y + 15f, 0), Quaternion.identity);
		
	}
		

	private void InstMeteor2() {
		
		GameObject m = Instantiate(meteor, new Vector3(player.transform.position.x, player.transform.position.y + 15f, 0), Quaternion.identity);
		
	}	
		

	void OnTriggerEnter2D(Collider2D col) {
		
		if (col.gameObject.tag == "Player") {
			
			fire = true;
			
		}
		
	}
	

	void OnTriggerExit2D(Collider2D col) {
		
		if (col.gameObject.tag == "Player") {
			
			fire = false;
			
		}
		
	}

}
