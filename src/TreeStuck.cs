/*
 * Destroys every child object each time this object is enabled.
 */
using UnityEngine;

public class TreeStuck : MonoBehaviour
{

	void OnEnable()
	{
		foreach (Transform child in transform)
		{
			Destroy(child.gameObject);
		}
	}
}
