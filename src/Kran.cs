/*
 * Drives a two-axis crane from a control code and a magnet toggle. Buttons write numOfAction, and
 * every frame Update moves fullPanel toward up or down, or magnetPanel toward right or left, at a
 * constant speed for as long as that code stays set. CentralButton switches the point effector,
 * the lights and the magnet sound on or off together. OnEnable puts the magnet back to off and
 * silences all three sources, so each enable starts from the same state.
 */
using UnityEngine;

public class Kran : MonoBehaviour
{
    public GameObject curs;
    public GameObject lights;
    public GameObject fullPanel;
    public GameObject magnetPanel;
    /// <summary>
    /// Codes 1 and 3 move fullPanel up and down, and 2 and 4 move magnetPanel right and left; 0 or
    /// any other value leaves both panels still.
    /// </summary>
    public int numOfAction;   

    public PointEffector2D magnit;
    public bool panelOn;

    public Transform left, right, up, down;
    public float horspeed, vertspeed;

    bool magnetOn;

    public AudioSource sourceHorMag;
    public AudioSource sourceVerMag;
    public AudioSource sourceMag;

    private void OnEnable()
    {
        sourceHorMag.Stop();
        sourceVerMag.Stop();
        sourceMag.Stop();
        magnetOn = false;
        lights.SetActive(false);
        magnit.enabled = false;
    }

    void Update()
    {
        if (panelOn)
        {
            // The cast to Vector2 sets z to 0, so the cursor stays on the 2D plane instead of
            // taking the camera's depth.
            curs.transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        switch (numOfAction) {
            //choose kran 
            case 1:
                // MoveTowards stops exactly on the target without overshooting; for example,
                // vertspeed 2 at 0.02 s per frame moves 0.04 units per frame.
                fullPanel.transform.localPosition = Vector2.MoveTowards(fullPanel.transform.localPosition, up.localPosition, vertspeed * Time.deltaTime);
                break;
            case 3:
                fullPanel.transform.localPosition = Vector2.MoveTowards(fullPanel.transform.localPosition, down.localPosition, vertspeed * Time.deltaTime);
                break;
            case 2:
                magnetPanel.transform.localPosition = Vector2.MoveTowards(magnetPanel.transform.localPosition, right.localPosition, horspeed * Time.deltaTime);
                break;
            case 4:
                magnetPanel.transform.localPosition = Vector2.MoveTowards(magnetPanel.transform.localPosition, left.localPosition, horspeed * Time.deltaTime);
                break;
        }
    }

    /// <summary>
    /// The magnetOn flag is what keeps the effector, the lights and the sound switching as one
    /// unit.
    /// </summary>
    public void CentralButton()
    {
        if (!magnetOn)
        {
            sourceMag.Play();
            magnit.enabled = true;
            lights.SetActive(true);
            magnetOn = true;
        }
        else
        {
            sourceMag.Stop();
            magnit.enabled = false;
            lights.SetActive(false);
            magnetOn = false;
        }

    }
}
