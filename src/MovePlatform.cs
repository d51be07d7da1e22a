/*
 * Carries whatever collides with it by making it a child of this transform, and returns it to the
 * scene root on exit.
 */
using UnityEngine;

 

public class MovePlatform : MonoBehaviour {

 

    void OnCollisionEnter2D (Collision2D coll) {

        coll.transform.parent = transform;

    }


    void OnCollisionExit2D (Collision2D coll) {

        coll.transform.parent = null;

    }

}
