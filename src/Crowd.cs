/*
 * Stages an alert around the player scrGG. Enable stops all sounds and particles, hides both
 * crowds and the ray, and puts the crowds back at their local start positions. Alert moves this
 * object onto the player, re-places the crowds there and starts them. From then on Update moves
 * both crowds toward a point 15 units above the player, at speed units per second, until the
 * player is dead.
 */
using UnityEngine;

public class Crowd : MonoBehaviour {
	public GameObject leftcrowd, rightcrowd, ray;
	public ParticleSystem leftPS, rightPS;
	public Vector2 leftStartPos, rightStartPos;
	public bool redalert;
	public GGMovement scrGG;
	public float speed;
	public AudioSource sorLeftCrowd, sorRightCrowd, sorSirena;

	void OnEnable() {
		sorLeftCrowd.Stop();
		sorRightCrowd.Stop();
		sorSirena.Stop();
		leftcrowd.SetActive(false);
		rightcrowd.SetActive(false);
		leftPS.Stop();
		rightPS.Stop();
		leftcrowd.transform.localPosition = leftStartPos;
		rightcrowd.transform.localPosition = rightStartPos;
		redalert = false;
		ray.SetActive(false);
	}
	void Update() {
		if (redalert && !scrGG.dead) {
			leftcrowd.transform.position = Vector2.MoveTowards(leftcrowd.transform.position
				, new Vector2(scrGG.gameObject.transform.position.x
				, scrGG.gameObject.transform.position.y+15), speed*Time.deltaTime);
			rightcrowd.transform.position = Vector2.MoveTowards(rightcrowd.transform.position 
				, new Vector2(scrGG.gameObject.transform.position.x
				, scrGG.gameObject.transform.position.y+15), speed*Time.deltaTime);
		}
	}
	public void Alert() {
		// Moving the parent before resetting local positions makes the crowds start around the
		// player's spot at alert time.
		transform.position = scrGG.gameObject.transform.position;
		leftcrowd.transform.localPosition = leftStartPos;
		rightcrowd.transform.localPosition = rightStartPos;		
		redalert = true;
		leftcrowd.SetActive(true);
		rightcrowd.SetActive(true);
		leftPS.Play();
		rightPS.Play();
		sorRightCrowd.Play();
		sorLeftCrowd.Play();
		sorSirena.Play();
		ray.SetActive(true);
	}
}
