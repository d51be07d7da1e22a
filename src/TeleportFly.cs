/*
 * When its trigger meets a layer 8 object, stops the body and advances mainscr's wave.
 */
using UnityEngine;

public class TeleportFly : MonoBehaviour
{
	public TeleportSpawn mainscr;
	public Rigidbody2D rb;

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.layer == 8)
		{
			rb.velocity = Vector2.zero; 
			mainscr.WaveChange();
		}
	}
}
