/*
 * On its first frame, gives the body one push and one spin, then destroys the object after four
 * seconds.
 */
using UnityEngine;

public class TomFly : MonoBehaviour
{
	public Rigidbody2D rb;
	public float speedFlyX;
	public float speedFlyY;
	public float torque;

	void Start()
	{
		rb.AddForce(new Vector2(speedFlyX, speedFlyY)); // прилагаем силу в указанном направлении
		rb.AddTorque(torque);
		Destroy(gameObject, 4);
	}

}
