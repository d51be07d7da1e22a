/*
 * Goes back to the menu through UIscript.LoadMenu when an object tagged Player collides with it.
 */
using UnityEngine;

public class DemoLoader : MonoBehaviour {
	public UIscript scr;

	public void OnCollisionEnter2D(Collision2D collision) {
		if (collision.gameObject.tag == "Player") {
			scr.LoadMenu();
		}
	}
}
