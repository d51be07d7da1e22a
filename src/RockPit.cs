/*
 * A trigger that drops rock once. Awake records the rock's position, and each enable puts it back
 * upright, visible and kinematic. The first Player entry makes the rock dynamic so physics drops
 * it and plays a sound; get blocks repeats until the next enable.
 */
using UnityEngine;
 
 
public class RockPit : MonoBehaviour {
	
	public GameObject rock;
	
	public Vector2 startpos;
	
	public BoxCollider2D boxcol;
	
	public SpriteRenderer sprite;
	
	public Rigidbody2D rbRock;
	
	public bool get;
	
	
	private void Awake() {
		
		startpos = rock.transform.position;
		
	}
		
	private void OnEnable() {
		
		rock.transform.position = startpos;
		
		rock.transform.rotation = Quaternion.identity;
		
		sprite.enabled = true;
		
		boxcol.enabled = true;
		
		rbRock.isKinematic = true;
		
		get = false;
		
	}
	
	
	void OnTriggerEnter2D(Collider2D col) {
		
		if(col.gameObject.tag == "Player" && get == false) {
			
			rbRock.isKinematic = false;
			
			Aud.OtrivRock(0.6f);
			
			get = true;
			
		}
		
	}
}
