/*
 * Strikes near hunahpu again and again: four seconds after enable, and then every 2.5 to 3
 * seconds, it jumps to between 1 and 10.5 units right of hunahpu's x, keeps its own y and plays
 * the Ray animation.
 */
using UnityEngine;

public class DeathRay : MonoBehaviour {
	public Animator anim;
	public float timer;
	public Vector2 startpos;
	public GameObject hunahpu;
	void Awake() { startpos = transform.position;}
	void OnEnable() {
		transform.position = startpos;
		timer = 4;
	}
	void Update() {
		if (timer <= 0) { Fire();}	
		else { timer -= Time.deltaTime;}
	}
	public void Fire() {
		transform.position =  new Vector2(hunahpu.transform.position.x
			+ Random.Range(1f, 10.5f), transform.position.y);
		anim.Play("Ray");
		timer = Random.Range(2.5f, 3f);
	}
}
