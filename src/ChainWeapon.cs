/*
 * Each enable restores the start position and rotation taken in Awake, and every frame clamps
 * mainbox's x between leftLim and rightLim while keeping its y.
 */
using UnityEngine;

public class ChainWeapon : MonoBehaviour {
	public GameObject mainbox;
	public Vector2 startpos;
	public Transform leftLim;
	public Transform rightLim;

	void Awake() {
		startpos = transform.position;
	}
	void OnEnable() {
		transform.position = startpos;
		transform.rotation = Quaternion.identity;
	}
	void Update() {
		mainbox.transform.position = new Vector2(
			Mathf.Clamp(mainbox.transform.position.x,
			leftLim.position.x, rightLim.position.x), mainbox.transform.position.y);
	}
}
