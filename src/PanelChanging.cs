/*
 * Swaps among five panel objects at random every 0.3 seconds. While hunahpu is inside the trigger,
 * it sets kran.panelOn, shows kran.curs, turns on four lights, sets the animator "state" to -1 and
 * hides the system cursor. Leaving the trigger or re-enabling the object undoes all of this.
 */
using UnityEngine;

public class PanelChanging : MonoBehaviour
{
    public GameObject pan1,
                      pan2,
                      pan3,
                      pan4,
                      pan5;

    /// <summary>
    /// The panel now shown; PanelChange hides it before activating the next one.
    /// </summary>
    private GameObject currentPan;

    public GameObject hunahpu;

    public Kran kran;
    public Animator anim;

    public Light f1, f2, f3, f4;

    private float timerPanel = 0.3f;

    private void Awake()
    {
        currentPan = pan1;
    }

    private void OnEnable()
    {
        kran.panelOn = false;
        kran.curs.SetActive(false);
        f1.enabled = false;
        f2.enabled = false;
        f3.enabled = false;
        f4.enabled = false;
        Cursor.visible = true;
    }

    void Update()
    {
        if (timerPanel <= 0)
        {
            PanelChange();
        }
        else
        {
            timerPanel -= Time.deltaTime;
        }
    }

    private void PanelChange()
    {
        currentPan.SetActive(false);
        // Range with int bounds excludes the maximum, so n runs from 1 to 5 and every case
        // matches; the same panel can be picked twice in a row.
        int n = UnityEngine.Random.Range(1, 6);
        switch (n)
        {
            case 1:
                currentPan = pan1;
                break;
            case 2:
                currentPan = pan2;
                break;
            case 3:
                currentPan = pan3;
                break;
            case 4:
                currentPan = pan4;
                break;
            case 5:
                currentPan = pan5;
                break;
        }
        currentPan.SetActive(true);
        timerPanel = 0.3f;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject == hunahpu)
        {
            kran.panelOn = true;
            kran.curs.SetActive(true);
            anim.SetFloat("state", -1f);
            f1.enabled = true;
            f2.enabled = true;
            f3.enabled = true;
            f4.enabled = true;
            Cursor.visible = false;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject == hunahpu)
        {
            kran.panelOn = false;
            kran.curs.SetActive(false);
            anim.SetFloat("state", 0f);
            f1.enabled = false;
            f2.enabled = false;
            f3.enabled = false;
            f4.enabled = false;
            Cursor.visible = true;
        }
    }
}
