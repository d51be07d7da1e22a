/*
 * Spins this object x degrees per second about z and turns each island the opposite way by the
 * same amount.
 */
using UnityEngine;

public class TriCircle : MonoBehaviour
{
	public float x;
	public Transform island1;
	public Transform island2;
	public Transform island3;

	void Start()
	{

	}

	void Update()
	{
		transform.Rotate(new Vector3(0, 0, x * Time.deltaTime));
		island1.transform.Rotate(new Vector3(0, 0, -x * Time.deltaTime));
		island2.transform.Rotate(new Vector3(0, 0, -x * Time.deltaTime));
		island3.transform.Rotate(new Vector3(0, 0, -x * Time.deltaTime));

	}
}
