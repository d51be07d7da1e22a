/*
 * Drives the player character: public input methods set flags and axis values, Update handles
 * death checks, the slide timer and the mode switches keyed on the animator's "state" float, and
 * FixedUpdate turns those values into Rigidbody2D velocity and ground checks. The Animator is
 * shared state: "state", "attack", "damage" and "pushing" are read here as well as written.
 * Collision, trigger and particle callbacks match the other object's tag. Some tags take away
 * health and call Death. Others run an immediate death that throws the held gear, plays a bones
 * effect and deactivates the object. Public methods with no caller here, such as the Throw methods
 * and the flag resetters, are entry points for other components.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Security;

public class GGMovement : MonoBehaviour
{
	public ADhunahpu scrad;

	public Vector2 vel;
	/// <summary>
	/// Scaled by multSpeed while "state" is 11 and divided back when it leaves 11; also sets the
	/// jet climb speed.
	/// </summary>
	public float maxSpeed = 10f;
	public float jumpForce;
	public Animator anim;
	public Rigidbody2D rigidbody2D;
	public bool isGrounded;
	public Transform groundCheck;
	public LayerMask whatIsGround;
	public bool isFacingRight = true;

	public SpriteRenderer fade;
	/// <summary>
	/// Rate factor for the fade toward dark while inside a "death_floor" trigger.
	/// </summary>
	public float smooth;

	public bool slide;
	/// <summary>
	/// Slide duration in seconds; Sliding copies it into timer, and Update counts timer down to end
	/// the slide.
	/// </summary>
	public float slidetimer;
	public float timer;
	public float slidepower;

	public bool hitted;
	/// <summary>
	/// Reaching 0 only triggers Death once the player is grounded; the fall-speed check in Update
	/// and "death_floor" also force it to 0.
	/// </summary>
	public int health = 1;

	public GameObject spear;
	public GameObject spearEM;
	public GameObject tom;
	public GameObject tomEM;

	public GameObject spearFlip;
	public GameObject spearEMFlip;
	public GameObject tomFlip;
	public GameObject tomEMFlip;

	public Transform weaponPos;

	public bool dead;

	public PolygonCollider2D circCol;
	public PolygonCollider2D polCol;

	public Camera2DFollow cameraScript;

	/// <summary>
	/// Radius of the overlap circle at groundCheck that decides isGrounded each physics step.
	/// </summary>
	private float groundRadius = 0.6f;

	public UIscript uiscript;
	public GameObject panel;
	public GameObject paneldeath;
	public bool paused;

	/// <summary>
	/// While true, horizontal motion comes from movin and goright instead of the move input, and
	/// input actions are blocked.
	/// </summary>
	public bool notfree;
	public bool movin;
	public int goright;

	/// <summary>
	/// x range the body is clamped to every physics step while alive and not in notfree mode.
	/// </summary>
	public float minX;
	public float maxX;
	public float camY;

	public bool up;
	public bool down;

	public ParticleSystem particles;
	public ParticleSystem torch;
	public ParticleSystem laser;

	public ParticleSystem bonesPS;
	public ParticleSystem bonesPSRight;
	public ParticleSystem bonesPSLeft;
	public ParticleSystem bonesPSMiddle;
	public ParticleSystem bonesFirePS;

	public ParticleSystem jetfire;
	public bool jet;
	public float jetforce;
	public AudioSource source;
	public GameObject jetlight;
	/// <summary>
	/// Compared against velocity.y with &lt;=, so because falling speeds are negative a value such
	/// as -30 means falling faster than 30 units/s is lethal.
	/// </summary>
	public float deadfallspeed;
	public GameObject gearthrow;

	public SpriteRenderer sprGearThrow;
	public Sprite _1shield;
	public Sprite _2club;
	public Sprite _3clubEM;
	public Sprite _4spear;
	public Sprite _5spearEM;
	public Sprite _6tom;
	public Sprite _7tomEM;
	public Sprite _8Torch;
	public Sprite _9Laser;
	public Sprite _10jetpack;
	public Sprite _12rocket;

	public GameObject _11raptor;

	/// <summary>
	/// Force (x, y) and torque applied to the thrown gear clone in GearThrowAway.
	/// </summary>
	public int xthrow;
	public int ythrow;
	public int zthrow;

	public GameObject fireOfTorch;
	public GameObject punchCol;
	public GameObject clubCol;
	public GameObject clubEmcol;
	public GameObject torchCol;
	public GameObject LaserCol;

	public bool veloceraptor;
	public bool rocket;

	public PolygonCollider2D veloceraptorcol;
	public PolygonCollider2D veloceraptorcolSlide;
	public PolygonCollider2D rocketcol;

	/// <summary>
	/// Multipliers applied to maxSpeed, jumpForce and slidepower when "state" becomes 11 and
	/// divided out when it leaves.
	/// </summary>
	public float multSpeed;
	public float multJump;
	public float multSlide;

	public float moveVert;
	public float move;

	public GameObject veloceraptorObj;
	public GameObject rocketObj;
	public GameObject veloceraptorPunchCol;

	public bool shadowed;

	public GameObject goTotem;
	public Totem scrTotem;
	/// <summary>
	/// Clears the pushing animation and any running jet, since the object is deactivated on many
	/// deaths and may be re-enabled later.
	/// </summary>
	private void OnEnable()
	{
		anim.SetBool("pushing",false);
		jet = false;
		jetlight.SetActive(false);
	}

	public void PauseMenu()
	{
		if (paused == false)
		{
			panel.SetActive(true);
			// A time scale of 0 stops FixedUpdate and zeroes Time.deltaTime, which freezes the
			// slide timer and physics until the menu is toggled off.
			Time.timeScale = 0f;
			paused = true;
		}
		else
		{
			panel.SetActive(false);
			Time.timeScale = 1f;
			paused = false;
		}
	}

	public void Jumping()
	{
		if (rocket == false)
		{
			if (!slide && !hitted && !dead && !notfree)
			{
				if (isGrounded)
				{
					anim.SetBool("ground", false);
					// isGrounded is cleared right away so a repeated call before the next ground
					// check cannot add the jump force twice.
					rigidbody2D.AddForce(new Vector2(0, jumpForce));

					Aud.Jump();

					isGrounded = false;
				}
			}

			// Runs even straight after a ground jump, so with "state" 10 a single call both jumps
			// and starts the jet.
			if (isGrounded == false && jet == false)
			{
				if (anim.GetFloat("state") == 10f)
				{
					jet = true;

					jetfire.Play();
					source.Play();
					jetlight.SetActive(true);
				}
			}
		}
		else
		{
			// In rocket mode jump input becomes upward steering, read by FixedUpdate as moveVert *
			// 7.
			moveVert = 1f;
		}
	}

	public void Hitting()
	{
		if (!slide && !hitted && !dead && !notfree && !rocket)
		{
			if (anim.GetBool("pushing") == false)
			{
				// The hit sound plays only when "attack" goes from false to true;
				// SetAttackBoolFalse clears it for the next hit.
				if (anim.GetBool("attack") == false)
				{
					Aud.Hit();
				}

				anim.SetBool("attack", true);
			}
		}
	}

	public void Sliding()
	{
		if (!slide && !hitted && !dead && !notfree && !rocket)
		{
			if (isGrounded == true)
			{
				// The impulse is added once; the sign follows facing, so a slidepower of 800 gives
				// (800, 0) facing right and (-800, 0) facing left.
				if (isFacingRight)
				{
					rigidbody2D.AddForce(new Vector2(slidepower, 0f));
				}
				else
				{
					rigidbody2D.AddForce(new Vector2(-slidepower, 0f));
				}

				anim.SetBool("slide", true);
				Aud.Slide();
				timer = slidetimer;

				// Swaps to the slide collider of the current form; Update swaps back when timer
				// runs out.
				if (veloceraptor == false)
				{
					circCol.enabled = false;
					polCol.enabled = true;
				}
				else
				{
					veloceraptorcol.enabled = false;
					veloceraptorcolSlide.enabled = true;
				}

				slide = true;
			}
		}

		if (rocket == true)
		{
			// In rocket mode slide input becomes downward steering.
			moveVert = -1f;
		}
	}

	public void SetMovePozitive()
	{
		move = 1;
	}

	public void SetMoveHorZero()
	{
		move = 0;
	}

	/// <summary>
	/// Releasing vertical input also ends the jet, stopping its particles, sound and light.
	/// </summary>
	public void SetMoveVerZero()
	{
		if (jet == true)
		{
			jet = false;

			jetfire.Stop();
			source.Stop();
			jetlight.SetActive(false);
		}

		moveVert = 0;
	}

	public void SetMoveNegative()
	{
		move = -1;	
	}

	private void Update()
	{
		if (isGrounded == true)
		{
			// Death waits for landing, so health that drops to 0 in the air only takes effect on
			// the ground.
			if (health == 0)
			{
				if (dead == false)
				{
					Death();
				}
			}
		}

		if (dead == false)
		{
			// A fast fall sets the camera's deadfall flag, zeroes health and plays the fall sound
			// once; Death then runs on landing.
			if (rigidbody2D.velocity.y <= deadfallspeed)
			{
				cameraScript.deadfall = true;

				if (health != 0)
				{
					health = 0;
					Aud.DeathFall();
				}
			}
		}

		if (slide)
		{
			if (timer <= 0f)
			{
				slide = false;

				anim.SetBool("slide", false);

				if (veloceraptor == false)
				{
					polCol.enabled = false;
					circCol.enabled = true;
				}
				else
				{
					veloceraptorcol.enabled = true;
					veloceraptorcolSlide.enabled = false;
				}
			}
			else
			{
				timer -= Time.deltaTime;
			}
		}

		// Entering form 11 multiplies and leaving divides by the same factors, e.g. maxSpeed 10
		// with multSpeed 1.5 gives 15, then 10 again, as long as the multipliers stay the same and
		// non-zero between the two.
		if (veloceraptor == false)
		{
			if (anim.GetFloat("state") == 11f)
			{
				circCol.enabled = false;
				veloceraptorcol.enabled = true;

				maxSpeed = maxSpeed * multSpeed;
				jumpForce = jumpForce * multJump;
				slidepower = slidepower * multSlide;

				veloceraptor = true;
			}
		}
		else
		{
			if (anim.GetFloat("state") != 11f)
			{
				circCol.enabled = true;
				veloceraptorcol.enabled = false;
				veloceraptorcolSlide.enabled = false;

				veloceraptorPunchCol.SetActive(false);

				maxSpeed = maxSpeed / multSpeed;
				jumpForce = jumpForce / multJump;
				slidepower = slidepower / multSlide;

				veloceraptor = false;
			}
		}

		if (rocket == false)
		{
			// Rocket mode turns off gravity, adds drag and forces a right-facing sprite;
			// FixedUpdate then sets velocity directly.
			if (anim.GetFloat("state") == 12f)
			{
				circCol.enabled = false;
				rocketcol.enabled = true;
				polCol.enabled = false;

				anim.SetBool("rocket", true);
				rigidbody2D.gravityScale = 0f;
				rigidbody2D.drag = 0.5f;
				anim.SetFloat("run", 0f);

				if (isFacingRight == false)
				{
					Flip();
				}

				rocket = true;
			}
		}
		else
		{
			if (anim.GetFloat("state") != 12f)
			{
				circCol.enabled = true;
				rocketcol.enabled = false;

				anim.SetBool("rocket", false);
				// Leaving rocket mode sets gravity 7 and drag 0 as fixed values rather than
				// restoring earlier ones.
				rigidbody2D.gravityScale = 7f;
				rigidbody2D.drag = 0f;

				rocket = false;
			}
		}
	}

	private void FixedUpdate()
	{
		if (jet == true)
		{
			if (anim.GetFloat("state") == 10f)
			{
				// The jet holds vertical speed at maxSpeed / 1.5, e.g. 10 gives about 6.67 upward,
				// and keeps horizontal speed.
				rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, maxSpeed / 1.5f);
			}
		}

		// This check runs before isGrounded is refreshed below, so the landing sound plays only on
		// the first step the ground circle touches ground.
		if (isGrounded == false)
		{
			if (Physics2D.OverlapCircle(groundCheck.position,groundRadius, whatIsGround))
			{
				if (rocket == false)
				{
					Aud.JumpDown();
				}
			}
		}
		// Ground state is not refreshed in rocket mode, so isGrounded keeps its last value while
		// flying.
		if (rocket == false)
		{
			isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
			anim.SetBool("ground", isGrounded);
			anim.SetFloat("vSpeed", rigidbody2D.velocity.y);
		}

		if (notfree == true)
		{
			// Scripted movement: goright of 1 or -1 drives the body at full speed and faces it
			// that way; 0 stops it entirely.
			if (movin == true)
			{
				anim.SetFloat("run", Mathf.Abs(goright));
				rigidbody2D.velocity = new Vector2(goright * maxSpeed, rigidbody2D.velocity.y);

				if (goright > 0 && !isFacingRight)
				{
					Flip();
				}
				else if (goright < 0 && isFacingRight)
				{
					Flip();
				}
			}
			else
			{
				rigidbody2D.velocity = Vector2.zero;
				anim.SetFloat("run", goright);
			}
		}
		else
		{
			if (dead == false)
			{
				transform.position = new Vector2(Mathf.Clamp(transform.position.x, minX, maxX), transform.position.y);
			}
		}

		// Normal input: horizontal speed is move * maxSpeed (e.g. -1 * 10 = -10) and the sprite
		// flips to face the move direction.
		if (slide == false && hitted == false && dead == false && notfree == false && rocket == false)
		{
			anim.SetFloat("run", Mathf.Abs(move));
			rigidbody2D.velocity = new Vector2(move * maxSpeed, rigidbody2D.velocity.y);
			if (move > 0 && !isFacingRight)
			{
				Flip();
			}
			else if (move < 0 && isFacingRight)
			{
				Flip();
			}
		}

		if (dead == true)
		{
			if (isGrounded == true)
			{
				// Each step keeps 90% of the horizontal speed, e.g. 10, 9, 8.1, so a grounded
				// corpse slides to a halt.
				rigidbody2D.velocity = new Vector2(Mathf.Lerp(rigidbody2D.velocity.x, 0f, 0.1f), rigidbody2D.velocity.y);
			}
		}

		if (rocket == true)
		{
			anim.SetFloat("rocketVer", moveVert);
			anim.SetFloat("rocketHor", move);

			// x = move * 15 + 20 gives 5 to 35 for move -1 to 1, so the rocket always moves right;
			// y = moveVert * 7.
			rigidbody2D.velocity = new Vector2(move * 15f + 20f, moveVert * 7f);
		}
	}

	public void SetVelocityZero()
	{
		rigidbody2D.velocity = Vector2.zero;
	}

	public void Flip()
	{
		// Negating localScale.x mirrors the sprite and everything under this transform.
		isFacingRight = !isFacingRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}

	/// <summary>
	/// Handles both a survivable hit and death; callers lower health first and then call this.
	/// </summary>
	public void Death()
	{
		if (Cursor.visible == false)
		{
			Cursor.visible = true;
		}

		paused = false;
		// When one hit point is left, "state" resets to 0.
		if (health == 1)
		{
			anim.SetFloat("state", 0f);
		}
		if (health > 0)
		{
			Aud.Damage();
		}
		// The dead check keeps gear throwing, colliders and the death panel to a single run.
		if (health <= 0)
		{
			if(dead == false)
			{
				GearThrowAway(anim.GetFloat("state"));

				torchCol.SetActive(false);
				LaserCol.SetActive(false);
				punchCol.SetActive(false);
				clubCol.SetActive(false);
				clubEmcol.SetActive(false);
				anim.SetBool("dead", true);
				Aud.Death();
				dead = true;
				paneldeath.SetActive(true);
			}
		}
	}

	private void OnCollisionEnter2D(Collision2D col)
	{
		// These instant deaths do not check dead; each one throws the gear, plays a
		// direction-specific bones effect at the player position and deactivates the object, so
		// OnEnable runs again if it is re-enabled.
		if(col.gameObject.tag == "deathright")
		{
			Aud.OtrivRock(1f);
			Aud.Death();

			GearThrowAway(anim.GetFloat("state"));

			bonesPSRight.transform.position = this.transform.position;
			bonesPSRight.Play();

			dead = true;
			paneldeath.SetActive(true);
			this.gameObject.SetActive(false);
		}

		if (col.gameObject.tag == "deathmiddle")
		{
			Aud.OtrivRock(1f);
			Aud.Death();

			GearThrowAway(anim.GetFloat("state"));

			bonesPSMiddle.transform.position = this.transform.position;
			bonesPSMiddle.Play();

			dead = true;
			paneldeath.SetActive(true);
			this.gameObject.SetActive(false);
		}

		if (col.gameObject.tag == "deathup")
		{
			Aud.OtrivRock(1f);
			Aud.Death();

			GearThrowAway(anim.GetFloat("state"));

			bonesPS.transform.position = this.transform.position;
			bonesPS.transform.rotation = Quaternion.identity;
			bonesPS.Play();

			dead = true;
			paneldeath.SetActive(true);
			this.gameObject.SetActive(false);
		}

		if (col.gameObject.tag == "death_floor")
		{

		}
		if (dead == false)
		{
			if (col.gameObject.tag == "laser")
			{
				GearThrowAway(anim.GetFloat("state"));

				Aud.OtrivRock(1f);
				Aud.Death();

				bonesFirePS.transform.position = this.transform.position;
				bonesFirePS.transform.rotation = Quaternion.identity;
				bonesFirePS.Play();

				dead = true;
				paneldeath.SetActive(true);
				this.gameObject.SetActive(false);
			}

			if (col.gameObject.tag == "jumper")
			{

			}

			if (col.gameObject.tag == "enemy")
			{
				health -= 1;
				hitted = true;
				anim.SetBool("damage", true);
				// Knockback goes away from the enemy in proportion to the offset, e.g. an enemy 2
				// units to the right gives a force of (-1000, 0).
				Vector2 vel = col.gameObject.transform.position - gameObject.transform.position;
				rigidbody2D.AddForce(-vel * 500f);
				Death();
			}

			if (col.gameObject.tag == "rock")
			{
				// health is an int, so > 1.5f means at least 2: the rock only takes a hit point.
				// At exactly 1 it is an instant bones death, and at 0 nothing happens.
				if (health > 1.5f)
				{
					health -= 1;
					hitted = true;
					anim.SetBool("damage", true);
					Death();
				}
				else if (health == 1)
				{
					bonesPS.transform.position = this.transform.position;
					bonesPS.transform.rotation = Quaternion.identity;
					bonesPS.Play();
					Aud.OtrivRock(1f);
					Aud.Death();

					dead = true;
					paneldeath.SetActive(true);
					this.gameObject.SetActive(false);
				}
			}
		}
	}

	private void OnTriggerStay2D(Collider2D col)
	{
		if (col.gameObject.tag == "death_floor")
		{
			// Lerping by deltaTime * smooth each frame moves the overlay colour a fraction of the
			// way toward black at 0.8 alpha, so it darkens smoothly for as long as the player
			// stays inside.
			fade.color = Color.Lerp(fade.color,new Color(0f, 0f, 0f, 0.8f),Time.deltaTime * smooth);
		}
	}

	private void OnTriggerExit2D(Collider2D col)
	{
		if(col.gameObject.tag == "shadow")
		{
			shadowed = false;
		}
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "shadow")
		{
			shadowed = true;
		}

		if (col.gameObject.tag == "deathup")
		{
			Aud.OtrivRock(1f);
			Aud.Death();

			GearThrowAway(anim.GetFloat("state"));

			bonesPS.transform.position = this.transform.position;
			bonesPS.transform.rotation = Quaternion.identity;
			bonesPS.Play();

			dead = true;
			paneldeath.SetActive(true);
			this.gameObject.SetActive(false);
		}

		if (col.gameObject.tag == "deathfire")
		{
			Aud.OtrivRock(1f);
			Aud.Death();

			GearThrowAway(anim.GetFloat("state"));

			bonesFirePS.transform.position = this.transform.position;
			bonesFirePS.transform.rotation = Quaternion.identity;
			bonesFirePS.Play();

			dead = true;
			paneldeath.SetActive(true);
			this.gameObject.SetActive(false);
		}

		if (col.gameObject.tag == "deathleft")
		{
			Aud.OtrivRock(1f);
			Aud.Death();

			GearThrowAway(anim.GetFloat("state"));

			bonesPSLeft.transform.position = this.transform.position;
			bonesPSLeft.Play();

			dead = true;
			paneldeath.SetActive(true);
			this.gameObject.SetActive(false);
		}

		if (col.gameObject.tag == "deathright")
		{
			Aud.OtrivRock(1f);
			Aud.Death();

			GearThrowAway(anim.GetFloat("state"));

			bonesPSRight.transform.position = this.transform.position;
			bonesPSRight.Play();

			dead = true;
			paneldeath.SetActive(true);
			this.gameObject.SetActive(false);
		}

		if (col.gameObject.tag == "deathmiddle")
		{
			Aud.OtrivRock(1f);
			Aud.Death();

			GearThrowAway(anim.GetFloat("state"));

			bonesPSMiddle.transform.position = this.transform.position;
			bonesPSMiddle.Play();

			dead = true;
			paneldeath.SetActive(true);
			this.gameObject.SetActive(false);
		}

		if (col.gameObject.tag == "rock")
		{
			if (health > 1.5f)
			{
				health -= 1;
				hitted = true;
				anim.SetBool("damage", true);
				Death();
			}
			else if (health == 1)
			{
				bonesPS.transform.position = this.transform.position;
				bonesPS.transform.rotation = Quaternion.identity;
				bonesPS.Play();

				dead = true;
				paneldeath.SetActive(true);
				this.gameObject.SetActive(false);
			}
		}

		if (col.gameObject.tag == "boss")
		{
			health -= 1;
			hitted = true;
			anim.SetBool("damage", true);
			Vector2 vel = col.gameObject.transform.position - gameObject.transform.position;
			rigidbody2D.AddForce(-vel * 500f);
			Death();
		}

		// Unlike the other deaths, the object stays active so the "DeathFall" animation and camera
		// deadfall can play. The sound is skipped if health was already zeroed by the fall-speed
		// check, which plays the same sound.
		if (col.gameObject.tag == "death_floor")
		{
			GearThrowAway(anim.GetFloat("state"));

			anim.SetFloat("state", 0f);

			if (health != 0)
			{
				Aud.DeathFall();
			}

			cameraScript.deadfall = true;

			health = 0;
			anim.SetBool("dead", true);
			anim.Play("DeathFall");

			dead = true;
			paneldeath.SetActive(true);
		}

		if (col.gameObject.tag == "drotic")
		{
			health -= 1;
			// The projectile is destroyed on contact so it cannot hit again.
			Destroy(col.gameObject);
			hitted = true;
			anim.SetBool("damage", true);
			Death();
		}
	}

	public void SetAttackBoolFalse()
	{
		anim.SetBool("attack", false);
	}

	/// <summary>
	/// Clears the hitted lock that blocks movement, jumping, sliding and attacks after damage.
	/// </summary>
	public void SetHittedAndDSamagedFalse()
	{
		anim.SetBool("damage", false);
		hitted = false;
	}

	public void ThrowSpear()
	{
		// Picks the prefab for the current facing; the spawned instance is not kept.
		if (isFacingRight == true)
		{
			var SpearClone = Instantiate(spear, weaponPos.position, Quaternion.identity);
		}
		else
		{
			var SpearClone = Instantiate(spearFlip, weaponPos.position, Quaternion.identity);
		}
	}

	public void ThrowSpearEM()
	{
		if (isFacingRight == true)
		{
			var SpearEMClone = Instantiate(spearEM, weaponPos.position, Quaternion.identity);
		}
		else
		{
			var SpearEMClone = Instantiate(spearEMFlip, weaponPos.position, Quaternion.identity);
		}
	}

	public void ThrowTom()
	{
		if (isFacingRight == true)
		{
			var TomClone = Instantiate(tom, weaponPos.position, Quaternion.identity);
		}
		else
		{
			var TomClone = Instantiate(tomFlip, weaponPos.position, Quaternion.identity);
		}
	}

	public void ThrowTomEM()
	{
		if (isFacingRight == true)
		{
			var TomEMClone = Instantiate(tomEM, weaponPos.position, Quaternion.identity);
		}
		else
		{
			var TomEMClone = Instantiate(tomEMFlip, weaponPos.position, Quaternion.identity);
		}
	}

	public void SetStateOne()
	{
		anim.SetFloat("state", 0f);
	}

	public void Sparcles()
	{
		particles.Play();

	}

	public void OnParticleCollision(GameObject other)
	{
		if (other.tag == "rain")
		{
			// Rain only takes one hit point and only while alive; the other particle tags kill
			// instantly even if already dead.
			if (dead == false)
			{
				health -= 1;
				hitted = true;
				anim.SetBool("damage", true);
				Death();
			}
		}

		if (other.tag == "deathright")
		{
			Aud.OtrivRock(1f);
			Aud.Death();

			GearThrowAway(anim.GetFloat("state"));

			bonesPSRight.transform.position = this.transform.position;
			bonesPSRight.Play();

			dead = true;
			paneldeath.SetActive(true);
			this.gameObject.SetActive(false);
		}

		if (other.tag == "deathmiddle")
		{
			Aud.OtrivRock(1f);
			Aud.Death();

			GearThrowAway(anim.GetFloat("state"));

			bonesPSMiddle.transform.position = this.transform.position;
			bonesPSMiddle.Play();

			dead = true;
			paneldeath.SetActive(true);
			this.gameObject.SetActive(false);
		}

		if (other.tag == "laser")
		{
			Aud.OtrivRock(1f);
			Aud.Death();

			GearThrowAway(anim.GetFloat("state"));

			bonesFirePS.transform.position = this.transform.position;
			bonesFirePS.transform.rotation = Quaternion.identity;
			bonesFirePS.Play();

			dead = true;
			paneldeath.SetActive(true);
			this.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Same sequence as a "deathmiddle" hit, for other components to call.
	/// </summary>
	public void MechanoidDeath()
	{
		Aud.OtrivRock(1f);
		Aud.Death();

		GearThrowAway(anim.GetFloat("state"));

		bonesPSMiddle.transform.position = this.transform.position;
		bonesPSMiddle.Play();

		dead = true;
		paneldeath.SetActive(true);
		this.gameObject.SetActive(false);
	}

	public void PlayTorchParticles()
	{
		torch.Play();
	}

	public void PlayLaserParticles()
	{
		laser.Play();
	}
	public void GearThrowAway(float x)
	{
		veloceraptorObj.SetActive(false);
		rocketObj.SetActive(false);

		// Truncates the animator float, e.g. 4.0 gives case 4.
		var num = (int)x;

		switch (num)
		{
			// States 0 and 11 clear the sprite. Values outside 0 to 12 leave the previous sprite
			// in place, which then decides whether a clone is thrown.
			case (0):
				{
					sprGearThrow.sprite = null;
					break;
				}
			case (1):
				{
					sprGearThrow.sprite = _1shield;
					break;
				}
			case (2):
				{
					sprGearThrow.sprite = _2club;
					break;
				}
			case (3):
				{
					sprGearThrow.sprite = _3clubEM;
					break;
				}
			case (4):
				{
					sprGearThrow.sprite = _4spear;
					break;
				}
			case (5):
				{
					sprGearThrow.sprite = _5spearEM;
					break;
				}
			case (6):
				{
					sprGearThrow.sprite = _6tom;
					break;
				}
			case (7):
				{
					sprGearThrow.sprite = _7tomEM;
					break;
				}
			case (8):
				{
					sprGearThrow.sprite = _8Torch;
					break;
				}
			case (9):
				{
					sprGearThrow.sprite = _9Laser;
					break;
				}
			case (10):
				{
					sprGearThrow.sprite = _10jetpack;
					break;
				}
			case (11):
				{
					sprGearThrow.sprite = null;
					break;
				}
			case (12):
				{
					sprGearThrow.sprite = _12rocket;
					break;
				}
		}

		if(sprGearThrow.sprite != null)
		{
			var TotemGearClone = Instantiate(gearthrow, this.gameObject.transform.position, Quaternion.identity);
			// The clone is activated explicitly, then pushed and spun by xthrow, ythrow and
			// zthrow.
			TotemGearClone.SetActive(true);

			TotemGearClone.GetComponent<Rigidbody2D>().AddForce(new Vector2(xthrow, ythrow));
			TotemGearClone.GetComponent<Rigidbody2D>().AddTorque(zthrow);
		}
		else
		{
			if(num == 11)
			{
				// _11raptor is active only around the Instantiate call, so the clone copies it in
				// its active state. It is switched off again, and no torque is added in this case.
				_11raptor.SetActive(true);
				var TotemGearClone = Instantiate(gearthrow, this.gameObject.transform.position, Quaternion.identity);
				TotemGearClone.SetActive(true);

				TotemGearClone.GetComponent<Rigidbody2D>().AddForce(new Vector2(xthrow, ythrow));
				_11raptor.SetActive(false);
			}
		}
	}
}
