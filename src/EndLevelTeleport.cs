/*
 * When the Player enters, this hides the player and the optional twin, shows the fade and loading
 * objects and plays a sound. After 1.5 seconds it stores menulev in LevelStatic and loads scene 0;
 * with finalMovie it also sets cutlevel to 7 and loads scene 1 instead.
 */
using UnityEngine;

public class EndLevelTeleport : MonoBehaviour {
	public bool finalMovie;
	bool end,stopEnd;
	float timer;
	public AudioSource sor;
	public UIscript csrUI;
	public GameObject twin;
	public GameObject fadePanel;
	public GameObject loadSnake;
	public int menulev;

	void OnEnable() {
		end = false;
		stopEnd = false;
		timer = 1.5f;
	}
	void Update() {
		if (end && !stopEnd) {
			if (timer <= 0) {
				if (!finalMovie) {
					LevelStatic.menulevel = menulev;
					UnityEngine.SceneManagement.SceneManager.LoadScene(0);
					// stopEnd makes the load happen only once, since end stays true and Update
					// keeps running until the scene changes.
					stopEnd = true;
				} else {
					LevelStatic.menulevel = menulev;
					LevelStatic.cutlevel = 7;
					UnityEngine.SceneManagement.SceneManager.LoadScene(1);
					stopEnd = true;
				}
			} else { timer -= Time.deltaTime; }
		}
	}
	void OnTriggerEnter2D(Collider2D col) {
		if(col.gameObject.tag == "Player") {
			col.gameObject.SetActive(false);
			if(twin != null) {twin.SetActive(false);}
			fadePanel.SetActive(true);
			loadSnake.SetActive(true);
			sor.Play();
			end = true;
		}
	}
}
