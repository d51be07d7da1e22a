/*
 * Spawns a projectile at droticPoint, plays its sound and aims it along droticPoint's right axis.
 * When papa's x scale is not positive, it also sets a fixed rotation. StopShoot clears the
 * animator's "shoot" flag.
 */
using UnityEngine;

public class DroticInstance : MonoBehaviour
{
    public GameObject drotic;
    public Transform droticPoint;
    public Animator anim;
    public GameObject papa;


    public void Shot()
    {
        GameObject d = Instantiate(drotic, droticPoint.position, Quaternion.identity);
        Aud.Drotik();
        if (papa.transform.localScale.x > 0f)
        {
            d.transform.right = droticPoint.right;
        }
        else
        {
            d.transform.right = droticPoint.right;
            d.transform.rotation = new Quaternion(0f, 0f, 0.5f, 0f);
        }
    }
    public void StopShoot()
    {
        anim.SetBool("shoot", false);
    }
}
