/*
 * A falling lava rock that, each time it is enabled, takes one of thirteen sprites at random, a
 * random sorting order and the tag rock, and plays a swish. Its first contact with layer 8 after
 * that plays the impact sound and a small camera shake. It then clears the tag so later contacts
 * are silent.
 */
using UnityEngine;
 
 
public class RockLava : MonoBehaviour {
	
	public SpriteRenderer spren;
	
	public Sprite spr1;

	public Sprite spr2;

	public Sprite spr3;

	public Sprite spr4;

	public Sprite spr5;

	public Sprite spr6;

	public Sprite spr7;

	public Sprite spr8;

	public Sprite spr9;

	public Sprite spr10;

	public Sprite spr11;

	public Sprite spr12;

	public Sprite spr13;

	
	private void Awake() {
		
		
		
	}
	
	
	private void OnEnable() {
		
		// The int overload excludes 14, so the result runs from 1 to 13 and every case is
		// reachable.
		switch(Random.Range(1, 14)) {

            case 1:
				
				spren.sprite = spr1;
				
				break;
				
			case 2:
				
				spren.sprite = spr2;
				
				break;
				
			case 3:
				
				spren.sprite = spr3;
				
				break;
				
			case 4:
				
				spren.sprite = spr4;
				
				break;
				
			case 5:
				
				spren.sprite = spr5;
				
				break;
				
			case 6:
				
				spren.sprite = spr6;
				
				break;
				
			case 7:
				
				spren.sprite = spr7;
				
				break;
				
			case 8:
				
				spren.sprite = spr8;
				
				break;
				
			case 9:
				
				spren.sprite = spr9;
				
				break;
				
			case 10:
				
				spren.sprite = spr10;
				
				break;
				
			case 11:
				
				spren.sprite = spr11;
				
				break;
				
			case 12:
				
				spren.sprite = spr12;
				
				break;
				
			case 13:
				
				spren.sprite = spr13;
				
				break;
				
		}
		
		
		gameObject.tag = "rock";
		
		Aud.RockSwish(1f);
		
		// A random order from 102 to 107 so that overlapping rocks stack in varied order.
		spren.sortingOrder = Random.Range(102, 108);
		
	}
	
	
    void OnCollisionEnter2D(Collision2D col) {
		
		if(col.gameObject.layer == 8 && gameObject.tag == "rock") {
			
			Aud.MeteorExp();
			
			CameraShake.Shake(0.2f, 0.2f, CameraShake.ShakeMode.XY);
			
			gameObject.tag = "Untagged";
			
		}
		
	}
	
}
