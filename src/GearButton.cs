/*
 * A clickable panel button that only works while main.panelOn is true. Pressing a normal button
 * writes numOfButn into main.currentActGear.numOfActionGear, and pressing the central one calls
 * main.CentralButton. Releasing the button or moving off it resets that number to 0 and restores
 * the sign.
 */
using UnityEngine;

public class GearButton : MonoBehaviour
{
	public GameObject sign;
	public GameObject signpressed;
	public int numOfButn;
	public bool central;
	public ParticleSystem ps;
	public PanelGears main;

	void OnEnable()
	{
		sign.SetActive(true);
		signpressed.SetActive(false);
		ps.Stop();
	}

	void OnMouseEnter()
	{
		if (main.panelOn == true)
		{
			ps.Play();
		}
	}

	void OnMouseExit()
	{
		ps.Stop();
		sign.SetActive(true);
		signpressed.SetActive(false);
		main.currentActGear.numOfActionGear = 0;
	}

	void OnMouseDown()
	{
		if (main.panelOn == true)
		{
			if (central == false)
			{
				main.currentActGear.numOfActionGear = numOfButn;
				sign.SetActive(false);
				signpressed.SetActive(true);
			}
			else
			{
				main.CentralButton();
				sign.SetActive(false);
				signpressed.SetActive(true);
			}
		}
	}

	void OnMouseUp()
	{
		sign.SetActive(true);
		signpressed.SetActive(false);
		main.currentActGear.numOfActionGear = 0;
	}
}
