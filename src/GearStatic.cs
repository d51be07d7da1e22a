/*
 * Shows green while the rigidbody's angular velocity (degrees per second, positive
 * counter-clockwise) is above requiredRot, and red otherwise. done records which sprite is shown,
 * so the swap happens only when the state changes.
 */
using UnityEngine;

public class GearStatic : MonoBehaviour
{
	public Rigidbody2D rb;
	public bool done;
	public float rot;
	public float requiredRot;
	public GameObject red;
	public GameObject green;
	public PanelGears main;

	void OnEnable()
	{
		red.SetActive(true);
		green.SetActive(false);
		done = false;
	}

	void Update()
	{
		rot = rb.angularVelocity;
		if (rot > requiredRot)
		{
			if (done == false)
			{
				red.SetActive(false);
				green.SetActive(true);
				done = true;
			}
		}
		else
		{
			if (done == true)
			{
				red.SetActive(true);
				green.SetActive(false);
				done = false;
			}
		}
	}
}
