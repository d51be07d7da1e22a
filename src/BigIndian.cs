/*
 * Moves an enemy back and forth between its start x and a point distX away, flipping its sprite at
 * each end, and kills it when specific tagged objects touch it. Death hides and freezes the enemy,
 * calls flagscr.MinusEnemy and plays one of two particle systems. OnEnable undoes all of that, so
 * re-enabling the object brings it back at startPOSIT.
 */
using UnityEngine;

public class BigIndian : MonoBehaviour {

	public bool dead;
	public bool deadjump;
	public float distX;
	
	public float targetposX;
	public float startposX;
	public float speed;
	public bool isFacingLeft;
	
	public Rigidbody2D rb;
	
	public Animator anim;
	public Vector2 startPOSIT;
	public CircleCollider2D circcol;
	private float timer;
	public Flag flagscr;
	public bool teleport;
	public ParticleSystem ps;
	public ParticleSystem firePs;
	public SpriteRenderer spr;

	/// <summary>
	/// With teleport false, the spawn position is captured once here; with teleport true, OnEnable
	/// captures the current position at each enable instead.
	/// </summary>
	void Awake () {
		if (!teleport) {
			startPOSIT = transform.position;
		}



	}

	void OnEnable () {
		Aud.Appear();
		if (teleport) {
			startPOSIT = transform.position;
		}

		transform.position = startPOSIT;


		// startposX is re-read on every enable, but targetposX is set only once in Start, so the
		// far end of the patrol is fixed at the first enable.
		startposX = gameObject.transform.localPosition.x;

		dead = false;
		anim.enabled = true;
		circcol.enabled = true;
		spr.enabled = true;
		rb.isKinematic = false;
	}
	
	void Start () {

		targetposX = gameObject.transform.localPosition.x + distX;



	}
	
	public void FixedUpdate () {
		if (!dead) {
			// A negative distX puts the target left of the start. For example, start 0 and distX
			// -5 give target -5: facing left, it walks to -5 and flips, then walks right until x
			// reaches 0.
			if (distX < 0) {

				if (isFacingLeft) {
					rb.velocity = new Vector2 (-speed, rb.velocity.y);
					if (this.transform.localPosition.x <= targetposX) {
						Flip();
					}
				} else {
					rb.velocity = new Vector2 (speed, rb.velocity.y);
					if (this.transform.localPosition.x >= startposX) {
						Flip();
					}
				}
			} else {
				if (isFacingLeft) {
					rb.velocity = new Vector2 (-speed, rb.velocity.y);
					if (this.transform.localPosition.x <= startposX) {
						Flip();
					}
				} else {
					rb.velocity = new Vector2 (speed, rb.velocity.y);
					if (this.transform.localPosition.x >= targetposX) {
						Flip();
					}
				}
			}
		}
	}
	
	private void Death (int x) {
		Aud.EnemyDamage();
		dead = true;
		anim.enabled = false;
		circcol.enabled = false;

		flagscr.MinusEnemy();
		Aud.BigDeath();

		spr.enabled = false;
		rb.isKinematic = true;
		// A value of 1 plays ps and 2 plays firePs; the trigger and collision handlers choose the
		// value from the tag that hit.
		switch (x) {
		case 1:
			ps.Play();
			break;
		case 2:
			firePs.Play();
			break;
		}
	}
	
	private void Flip ()
	{
		isFacingLeft = ! isFacingLeft;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.tag == "hit3" || col.gameObject.tag == "deathup" || col.gameObject.tag == "rock") {
			Death(1);
		}

		if (col.gameObject.tag == "hit4" || col.gameObject.tag == "hit5" || col.gameObject.tag == "deathfire") {
			Death(2);
		}
	}

	void OnCollisionEnter2D (Collision2D col) {
		if (col.gameObject.tag == "rock" || col.gameObject.tag == "hit3") {
			Death(1);
		}
		
		if (col.gameObject.tag == "bomb") {
			Death(2);
		}
	}
}
