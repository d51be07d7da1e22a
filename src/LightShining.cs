/*
 * Flickers a light: each time curtimer runs out, IntensChange sets a random intensity in the min
 * to max range and a random delay before the next change.
 */
using UnityEngine;

public class LightShining : MonoBehaviour
{
	// Для яркости
	public Light lightfortwinkle;
	
	public float maxIntensity, minIntensity, curIntensity;
	public float maxtimer, mintimer, curtimer;
	public bool deactivatable;
	float timer;
	
	public void OnEnable()
	{
		timer = 1;
	}
	
	void Update()
	{
		if (curtimer <= 0)
		{
			IntensChange();
		}
		else
		{
			curtimer -= Time.deltaTime;
		}
		
		// A deactivatable light turns its object off one second after each enable.
		if (deactivatable == true)
		{
			if (timer <= 0)
			{
				gameObject.SetActive(false);
			}
			else 
			{
				timer -= Time.deltaTime;
			}
		}
		
	}
	
	public void IntensChange()
	{
		lightfortwinkle.intensity = Random.Range(minIntensity, maxIntensity);
		curtimer = Random.Range(mintimer, maxtimer);
	}
}
