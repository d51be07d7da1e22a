/*
 * Parallax layer: each frame its x and y follow the camera scaled by parspeed, keeping z; for
 * example, with 0.5 a camera at x 10 puts the layer at x 5.
 */
using UnityEngine;

 
 
public class ParalaxBacks : MonoBehaviour {
	
	public GameObject cam;
	
	public float parspeed;
 

	 
	void Update () {
		
		transform.position = new Vector3(cam.transform.position.x * parspeed, cam.transform.position.y * parspeed, transform.position.z);
		
	}
	
}
