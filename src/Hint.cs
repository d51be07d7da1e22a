/*
 * HintOn(n) shows hint n and hides hint n-1, so hints are meant to be stepped through in order.
 */
using UnityEngine;

public class Hint : MonoBehaviour
{
	public GameObject[] hints;

	public void HintOn(int num)
	{
		if (num == 0)
		{
			hints[num].SetActive(true);
		}
		else
		{
			hints[num-1].SetActive(false);
			hints[num].SetActive(true);
		}
	}
}
