/*
 * Tells its HeadPuzzleFloor to push its button when the Player enters. OnEnable restores the start
 * position and turns the collider back on.
 */
using UnityEngine;

public class HeadPuzzleButtonColliderAds : MonoBehaviour
{
	public HeadPuzzleFloor headPuzzleFloor;
	public CircleCollider2D col;
	public Vector2 startpos;

	void Awake()
	{
		startpos = transform.position;
	}

	void OnEnable()
	{
		transform.position = startpos;
		col.enabled = true;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player")
		{
			headPuzzleFloor.PushTheButton();
		}
	}

}
