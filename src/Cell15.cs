/*
 * Runs a sliding-tile power puzzle on a grid of CellPoint slots holding CellCell tiles. On enable
 * it shuffles the tiles into the slots, leaves one slot empty and floods power from slot 13
 * through StartCheck, which slots also call after each move. Entering or leaving the trigger with
 * hunahpu switches panelOn, which gates slot clicks and swaps the system cursor for the curs
 * object. Separately, every 0.3 seconds Update hides the shown panel object and shows one of five
 * picked at random.
 */
using UnityEngine;

public class Cell15 : MonoBehaviour { 
	public CellPoint[] points;
	public CellCell[] cells;
	public CellPoint cellPoint13;
	public bool panelOn;
	public GameObject pan1;
	public GameObject pan2;
	public GameObject pan3;
	public GameObject pan4;
	public GameObject pan5;
	public GameObject hunahpu;
	public GameObject curs;
	public GameObject lightningCoin;
	public GameObject lightningExit;
	GameObject currentPan;
	public Animator anim;
	public AudioSource source;
	public AudioClip clShutDown;
	public AudioClip clClick;
	float timerPanel = 0.3f;

	public void SoundClick()	{ source.PlayOneShot(clClick	, 0.5f); }
	public void SoundShutDown()	{ source.PlayOneShot(clShutDown	, 0.5f); }
	void OnEnable() {
		Shuffle(points);
		currentPan = pan1;
		panelOn = false;
		curs.SetActive(false);
		Cursor.visible = true;
		lightningCoin.SetActive(true);
		lightningExit.SetActive(true);
	}
	void Update() {
		if (timerPanel <= 0) {
			PanelChange();
		} else { timerPanel -= Time.deltaTime; }
		if (panelOn) {
			// Casting to Vector2 drops the camera-derived z, so the cursor is placed at z 0.
			curs.transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
	}
	/// <summary>
	/// Each slot is swapped with a random index, which changes which slot object sits at each array
	/// position. The first Length-1 positions then get cells in order, and the slot that ended up
	/// at index 15 becomes the empty one. This expects 16 points and at least 15 cells.
	/// </summary>
	void Shuffle(CellPoint[] points) {
		for (int t = 0; t < points.Length; t++ )
		{
			CellPoint tmp = points[t];
            int r = Random.Range(0, points.Length);
            points[t] = points[r];
            points[r] = tmp;
        }
		for (int i = 0 ; i < points.Length-1 ; i++) {
			cells[i].gameObject.transform.position = points[i].gameObject.transform.position;
			points[i].empty = false;
			points[i].numOfCell = cells[i].cellnum;
			points[i].curcell = cells[i];
		}
		points[15].curcell = null;
		points[15].empty = true;
		StartCheck();
	}
	/// <summary>
	/// All fired flags are cleared first because the flood stops at fired slots and neighbours read
	/// fired as power. Stale flags from the previous layout would let slots that lost their
	/// connection still count as powered.
	/// </summary>
	public void StartCheck() {
		foreach(CellPoint cp in points) {
			cp.fired = false;
		}
		cellPoint13.CheckForFired();
	}
	public void OnTriggerEnter2D(Collider2D collision) {
		if(collision.gameObject == hunahpu) {
			panelOn = true;
			curs.SetActive(true);
			anim.SetFloat("state", -1);
			Cursor.visible = false;
		}
	}
	public void OnTriggerExit2D(Collider2D collision) {
		if(collision.gameObject == hunahpu) {
			panelOn = false;
			curs.SetActive(false);
			anim.SetFloat("state", 0);
			Cursor.visible = true;
		}
	}
	void PanelChange() {
		currentPan.SetActive(false);
		// Range 1 to 5 covers the five panels. The current one can be picked again, in which case
		// it is hidden and shown again.
		switch (Random.Range(1,6)) {
			case 1:
				currentPan = pan1;
				break;
			case 2:
				currentPan = pan2;
				break;
			case 3:
				currentPan = pan3;
				break;
			case 4:
				currentPan = pan4;
				break;
			case 5:
				currentPan = pan5;
				break;
		}
		currentPan.SetActive(true);
		timerPanel = 0.3f;
	}
}
