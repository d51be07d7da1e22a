/*
 * Runs a catchable dragonfly that feeds a hint button. While spawning is enabled it waits, appears
 * just outside one edge of the limit box, and wanders between random points while fleeing the
 * mouse. A click on it or a trigger tagged hit1 to hit5 catches it, after which it flies to
 * buttonPoint. Touching the buttonhint trigger then kills it and fills circleFill by an eighth.
 * After eight kills spawning stops and the hint button becomes usable until RestartSpawn resets
 * the count and the fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragonFly : MonoBehaviour {
	public Rigidbody2D rb;
	public BoxCollider2D boxcol;
	public ParticleSystem bonesPS;
	public GameObject bodyDF, eyeLeft, eyeRight;
	public GameObject dragonfly;
	public AudioSource sor;
	public AudioClip flyDeathSound;
	public AudioClip flyAwaySound;
	public bool isFacingRight;
	public UIscript uiscr;

	public float flyForce, flyAwayForce;
	public Transform buttonPoint;
	public Transform limLeft, limUp, limRight, limDown;
	public bool _await, _stop, _get;
	/// <summary>
	/// Static, so every DragonFly shares whether spawning and mouse catching are active.
	/// </summary>
	public static bool _enable;
	public float awaitTimer, stopTimer;
	float _awaitTimer, _stopTimer;
	public int count;
	Vector2 endpoint, direction;
	float distance;

	public Image circleFill;
	public Button buttonhint;
	public ParticleSystem once;
	public ParticleSystem loop;
	public ParticleSystem hitPS;
	public Camera _camera;

	void Awake() {dragonfly = this.gameObject;}
	void OnEnable() {
		_await = true;
		_enable = true;
		boxcol.enabled = false;
		bodyDF.SetActive(false);
		_awaitTimer = awaitTimer;
		_stop = false;
		count = 0;
		_get = false;
		circleFill.fillAmount = 0;
		buttonhint.interactable = false;
		loop.Stop();
	}
	void Spawn() {
		_get = false;
		_stopTimer = stopTimer;
		SetNewPoint();
		_await = false;
		// Spawns 10 units past a random one of the four edges, at a random point along that edge,
		// so it enters from outside the limit box.
		switch(Random.Range(1, 5)) {
			case 1:transform.position = new Vector2(limLeft.position.x  - 10, Random.Range(limDown.position.y, limUp.position.y));
			break;
			case 2:transform.position = new Vector2(limRight.position.x + 10, Random.Range(limDown.position.y, limUp.position.y));
			break;
			case 3:transform.position = new Vector2(Random.Range(limLeft.position.x, limRight.position.x), limDown.position.y - 10);
			break;
			case 4:transform.position = new Vector2(Random.Range(limLeft.position.x, limRight.position.x), limUp.position.y + 10);
			break;
		}
		boxcol.enabled = true;
		bodyDF.SetActive(true);
		_stop = false;
	}
	void DFdeath() {
		count++;
		rb.velocity = Vector2.zero;
		rb.gravityScale = 0;
		once.Play();
		// Eight kills at 0.125 each fill the circle from 0 to 1.
		circleFill.fillAmount += 0.125f;
		sor.PlayOneShot(flyDeathSound);
		// On the eighth kill spawning is switched off, the button is made usable and count goes
		// back to 0. Only RestartSpawn turns spawning back on.
		if (count == 8) {
			bonesPS.Play();
			_await = true;
			_enable = false;
			boxcol.enabled = false;
			bodyDF.SetActive(false);
			_awaitTimer = awaitTimer + 5;
			loop.Play();
			buttonhint.interactable = true;
			count = 0;
		} else {
			bonesPS.Play();
			_await = true;
			_enable = true;
			boxcol.enabled = false;
			bodyDF.SetActive(false);
			_awaitTimer = awaitTimer;
		}
	}
	public void RestartSpawn() {
		count = 0;	
		_await = true;
		_enable = true;
		boxcol.enabled = false;
		bodyDF.SetActive(false);
		_awaitTimer = awaitTimer + 5;
		_get = false;
		circleFill.fillAmount = 0;
		buttonhint.interactable = false;
		loop.Stop();
	}
	void Update() {
		if (_enable && _await) {
			if (_awaitTimer <= 0) { Spawn();}
			else { _awaitTimer -= Time.deltaTime;}
		}
		if (Input.GetMouseButtonDown(0) && _enable && !_get) {
			RaycastHit2D _hit = new RaycastHit2D();
			// A ray with zero direction just tests the point under the mouse, so this catches the
			// fly only when the click lands on its own collider.
			_hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if (_hit.collider == boxcol) {
				_get = true;
				rb.gravityScale = 0.5f;
				sor.PlayOneShot(flyAwaySound);
				hitPS.Play();
			}
		}
		if (!_get) {
			float dist = Vector2.Distance(transform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition));
			// Within 1 unit of the mouse the fly is pushed directly away from it.
			if (dist < 1) {
				Vector2 cam = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
				rb.AddForceAtPosition(-cam.normalized * flyForce*2, transform.position);
			}
			if (!_await && _enable) {
			distance = Vector2.Distance(transform.position, endpoint);
			if (!_stop) {
				// Velocity is four times the offset, so the fly slows as it nears its target: 5
				// units from the point it moves at 20 units per second. Inside 1 unit it stops and
				// waits stopTimer seconds before SetNewPoint picks a new target.
				direction = endpoint-(Vector2)transform.position;
				if (distance <= 1) {
					rb.velocity = Vector2.zero;
					_stopTimer = stopTimer;
					_stop = true;
					rb.velocity = Vector2.zero;
				}
				else { rb.velocity = direction*4; }
			} else {
				if (_stopTimer <= 0){ 
					SetNewPoint();
				} else {
					_stopTimer -= Time.deltaTime;
				}
			}}
		} else {
			// Once caught it heads to buttonPoint at three times the offset, easing in as the
			// distance shrinks, while gravity 0.5 pulls on it.
			direction = (Vector2)buttonPoint.position - (Vector2)transform.position;
			rb.velocity = direction*3;
		}
		if (transform.position.x < limLeft.position.x 	|| 
			transform.position.x > limRight.position.x 	||
			transform.position.y < limDown.position.y 	||
			transform.position.y > limUp.position.y ) {
				// Outside the limit box a small force toward the camera's position steers it back.
				Vector2 cam = _camera.transform.position - transform.position;
				rb.AddForceAtPosition(cam.normalized * 0.15f, transform.position);
		}
		if (rb.velocity.x < 0 && isFacingRight) { Flip(); }
		if (rb.velocity.x > 0 && !isFacingRight){ Flip();}
	}
	public void SetNewPoint() {	
		endpoint = new Vector2(Random.Range(limLeft.position.x, limRight.position.x), Random.Range(limDown.position.y, limUp.position.y));
		_stop = false;
	}


	
	public void Flip() {
		isFacingRight = !isFacingRight;
		Vector3 scaler = transform.localScale;
		scaler.x *= -1;
		transform.localScale = scaler;
	}


	
	void OnTriggerEnter2D(Collider2D col) {
		if(_get && col.gameObject.tag == "buttonhint") {
			DFdeath();
		}
		if(col.gameObject.tag == "hit1" ||col.gameObject.tag == "hit2" ||col.gameObject.tag == "hit3" ||col.gameObject.tag == "hit4" ||col.gameObject.tag == "hit5" ) {
			_get = true;
			rb.gravityScale = 0.5f;
			sor.PlayOneShot(flyAwaySound);
			Aud.EnemyDamage();
			hitPS.Play();
		}
	}
}
