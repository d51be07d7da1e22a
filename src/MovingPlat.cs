/*
 * Moves the object up and down in local space between two offsets from its starting height,
 * turning at each end, with the downward leg faster by the factor downmultiple.
 */
using UnityEngine;
 
 
public class MovingPlat : MonoBehaviour {

    public float startPoint;
 
    public float highPoint;
 
    public float lowPoint;
 
    public float speed;
	
	public float downmultiple = 1.5f;
 
    private float _highPoint;
 
    private float _lowPoint;
	
    public bool up;

    public bool randomDir;

    public bool randomSpeed;
 
 
    private void Start() {
		
        // This overwrites the Inspector value, so highPoint and lowPoint act as offsets: a start y
        // of 2 with highPoint 3 and lowPoint -1 gives a range of 1 to 5.
        startPoint = transform.localPosition.y;
 
        _highPoint = startPoint + highPoint;
 
        _lowPoint = startPoint + lowPoint;
		
		if(randomDir) {
			
			// The int overload of Random.Range(0, 2) yields 0 or 1, so either direction is equally
			// likely.
			int t = Random.Range(0,2);
			
			if(t > 0) up = true;
			
			else up = false; 
			
		}
		
		if(randomSpeed) {
			
			speed = speed + Random.Range(0f, 1.8f);
			
		}
		
    }
 
 
    private void Update () {
		
        if(up) {
			
            // MoveTowards does not overshoot, so y lands exactly on the end point and the
            // comparison below turns the platform around.
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, new Vector2(transform.localPosition.x, _highPoint), Time.deltaTime * speed);
			
            if (transform.localPosition.y >= _highPoint) {
				
                up = false;
				
            }
        }
		
        else {

            transform.localPosition = Vector2.MoveTowards(transform.localPosition, new Vector2(transform.localPosition.x, _lowPoint), Time.deltaTime * speed * downmultiple);

 
            if(transform.localPosition.y <= _lowPoint) {

                up = true;

            }

        }

    }

 

    void OnCollisionEnter2D (Collision2D coll) {


    }


    void OnCollisionExit2D (Collision2D coll) {


    }

}
