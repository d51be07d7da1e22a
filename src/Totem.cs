/*
 * Works as a checkpoint lit by the player object. The first entry turns on the light, the fire
 * particles and the active colour. On that entry, and on any later entry while the player's
 * current totem is a different one, it registers itself on the player's movement script, stores
 * the animator's state float and calls Aud.GetPoison.
 */
using UnityEngine;

public class Totem : MonoBehaviour
{
    public Light shine;
    public ParticleSystem psFire;
    public SpriteRenderer spren;
    public GGMovement scrHunahpu;
    public GameObject hunahpu;
    public Animator animGG;
    public bool active;
    public Color startColor;
    public Color activeColor;
    public float ggState;


    private void OnEnable()
    {
        active = false;        
        psFire.Stop();
        shine.enabled = false;
        spren.color = startColor;
        ggState = 0;
    }

   

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if(active == false)
        {
            if (coll.gameObject == hunahpu)
            {
                shine.enabled = true;
                psFire.Play();
                spren.color = activeColor;

                scrHunahpu.goTotem = gameObject;
                scrHunahpu.scrTotem = this;

                // Records the player's animator state float at the moment this totem becomes
                // current.
                ggState = animGG.GetFloat("state");

                Aud.GetPoison();

                active = true;
            }
        }
        else
        {
            // Entering the totem that is already current does nothing, so the sound and the stored
            // state only refresh after the player has touched another totem.
            if(scrHunahpu.goTotem != gameObject)
            {
                if (coll.gameObject == hunahpu)
                {
                    scrHunahpu.goTotem = gameObject;
                    scrHunahpu.scrTotem = this;
                    ggState = animGG.GetFloat("state");

                    Aud.GetPoison();
                }
            }
        }
    }

   
}
