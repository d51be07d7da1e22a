/*
 * Drives the foot's animator. "kaktus" stays true while a kaktus-tagged collider overlaps, and a
 * Player entering sets "attack". Top and Vj pass straight to FootKaktus.
 */
using UnityEngine;

public class Foot : MonoBehaviour
{
	public Animator anim;
	public FootKaktus fk;

	void OnEnable()
	{
		anim.SetBool("kaktus", false);
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "kaktus")
		{
			anim.SetBool("kaktus", true);
		}

		if (col.gameObject.tag == "Player")
		{
			anim.SetBool("attack", true);
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if (col.gameObject.tag == "kaktus")
		{
			anim.SetBool("kaktus", false);
		}
	}

	public void Top()
	{
		fk.LaufAndQuake();
	}

	public void Vj()
	{
		fk.Vjih();
	}

}
