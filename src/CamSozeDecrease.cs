/*
 * Starts the camera zoomed out when a_Flower.stage is 1 and worldFlowers is active; Update then
 * eases the size back to 7 and the scale back to 1.
 */
using UnityEngine;

public class CamSozeDecrease : MonoBehaviour {

	public Camera cam;
	public A_Flowers_Tutor a_Flower;
	public Vector3 startposcam;
	public GameObject worldFlowers;

	public void Start() {
		if (a_Flower.stage == 1 && worldFlowers.activeInHierarchy) {
			cam.orthographicSize = 14;
			cam.transform.localScale = new Vector3 (2.6f, 2.6f, 1);
			this.transform.position = startposcam;
		}
	}
	
	void Update () {
		if (cam.orthographicSize > 7) {
			// From size 14 at 2 units per second, this takes 3.5 seconds; the snap below lands
			// exactly on 7.
			cam.orthographicSize = Mathf.MoveTowards(cam.orthographicSize, 7, Time.deltaTime*2);
			cam.transform.localScale = Vector3.MoveTowards(cam.transform.localScale, new Vector3 (1, 1, 1), Time.deltaTime*0.65f);
			if (cam.orthographicSize <= 7.005f) {
				cam.orthographicSize = 7;
				cam.transform.localScale = new Vector3 (1, 1, 1);
			}
		}
	}
}
