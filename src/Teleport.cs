/*
 * Moves any entering object to the paired port, except the object this port just received and
 * objects tagged push or dragonfly. Before the move it sets the pair's obj and get, so the arrival
 * does not send the object straight back.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    public GameObject obj;
    public Transform anotherPort;
    public Teleport anotherScript;
    public AudioSource source; 
    public AudioClip teleportsound;
    public bool get = false;
  
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (get == false && col.gameObject != obj && col.gameObject.tag != "push" && col.gameObject.tag != "dragonfly")
        {
            anotherScript.obj = col.gameObject;
            anotherScript.get = true;
            col.gameObject.transform.position = anotherPort.position;
            source.PlayOneShot(teleportsound, 1.5f);
        }
    }

    /// <summary>
    /// Clears both fields on any exit, whichever collider left, which lets this port send objects
    /// again.
    /// </summary>
    private void OnTriggerExit2D(Collider2D col)
    {
        obj = null;
        get = false;
    }

}
