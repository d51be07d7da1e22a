/*
 * When a Player-tagged collider enters while the movement script is both not free and moving,
 * deactivates the previous stage, restarts this stage and copies the two inspector flags into the
 * movement script's movin and notfree. It also zeroes goright and clears the totem references.
 */
using UnityEngine;

public class StopTrig : MonoBehaviour
{
    public GGMovement ggmove;
    public Stage stage;
    public GameObject previousStage;
    public bool _Movin;
    public bool _Notfree; 

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Entries made while the player is free or standing still are ignored, so the reset only
        // happens during that state.
        if(ggmove.notfree == true && ggmove.movin == true)
        {
            if(col.gameObject.tag == "Player")
            {
                previousStage.SetActive(false);
                stage.Restart();
                ggmove.movin = _Movin;
                ggmove.goright = 0;
                ggmove.notfree = _Notfree;
                ggmove.goTotem = null;
                ggmove.scrTotem = null;
            }            
        }        
    }
}
