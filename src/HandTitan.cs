/*
 * An open hand that turns into a fist the first time anything enters its trigger. Its collider
 * then stays off until OnEnable turns it back on.
 */
using UnityEngine;

public class HandTitan : MonoBehaviour
{
	public SpriteRenderer hand;
	public SpriteRenderer fist;
	public bool fisted;
	public BoxCollider2D boxcol;

	void OnEnable()
	{
		fisted = false;
		hand.enabled = true;
		fist.enabled = false;
		boxcol.enabled = true;
	}

	void OnTriggerEnter2D()
	{
		if (fisted == false)
		{
			hand.enabled = false;
			fist.enabled = true;
			boxcol.enabled = false;
			fisted = true;
		}
	}
}
