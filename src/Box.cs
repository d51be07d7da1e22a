/*
 * Re-activates every non-null object in all_objects whenever this object is enabled.
 */
using UnityEngine;

public class Box : MonoBehaviour {


	public GameObject[] all_objects = new GameObject[1];

	void OnEnable () {
		foreach (var obj in all_objects) {
			if (obj != null) {
				obj.SetActive(true);
			}			
		}
	}
}
