/*
 * A meteor aimed once at the player: Start reads the player's position at that moment, rotates the
 * sprite toward it and gives a single push, after which physics carries it. It blows up with a
 * sound on hitting layer 8 or the Player, or silently when timer runs out. In both cases it
 * detaches explode and smoke so they outlive the destroyed meteor.
 */
using UnityEngine;


 

public class MeteorSingle : MonoBehaviour {

	public GameObject player;
 
    public Rigidbody2D rb;
 
    public GameObject explode;
 
    public GameObject smoke;
 
    public float timer;
 
    private float _timer;
 
    private bool dead;

    /// <summary>
    /// Degree offsets added to the aim angle so that the sprite's drawn facing lines up with its
    /// direction of travel.
    /// </summary>
    public enum spriteRotation

    {
		
        up = -90,
 
        right = 0,
 
        down = 90,
 
        left = 180

    };

 
    public spriteRotation initialRotation;
 
    private Vector2 _direction;
 
    private Vector2 playerPosition;
 
    private Transform _transform;
 
    private float _angle;

 

	private void OnEnable() {
		
        Aud.MeteorInst();
		
	}

 

	private void Start () {
		
		_timer = timer;
		
		dead = false;
		
        _transform = transform;

        // Read only once, so the meteor does not follow a player who moves after launch.
        playerPosition = player.transform.position;
 
        _direction = (playerPosition - (Vector2)_transform.position).normalized;
 
        // Mathf.Rad2Deg converts radians to degrees. A player straight below gives -90 before the
        // offset is added.
        _angle = Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg + (int)initialRotation;

        // With initialRotation set to down (90), local down ends up pointing at the player for any
        // direction; for example, straight below gives an angle of 0 and no rotation, so the push
        // along local down heads at the player.
        _transform.rotation = Quaternion.AngleAxis(_angle, Vector3.forward);

        rb.AddRelativeForce(new Vector2(0, -400f));
		
    }

 

	private void Update () {
		
		if (_timer <= 0 && !dead) {
			
            explode.SetActive(true);
			
            explode.transform.SetParent(null);
 
            Destroy(explode, 2f);

            smoke.transform.SetParent(null);

            Destroy(smoke, 1f);
			
			Destroy(gameObject);
			
			dead = true;
			
        }

        else {
			
            _timer -= Time.deltaTime;
			
        }
		
	}

 

    void OnTriggerEnter2D(Collider2D col) {
		
        if(col.gameObject.layer == 8 || col.gameObject.tag == "Player") {
			
            Aud.MeteorExp();
			
            explode.SetActive(true);
			
            explode.transform.SetParent(null);
			
			Destroy(explode, 2f);
			
            smoke.transform.SetParent(null);

            Destroy(smoke, 1f);
			
			Destroy(gameObject);
			
        }
		
    }
	
}
