/*
 * Drives a gear puzzle. While hunahpu is in the trigger, curs follows the mouse in world space and
 * the system cursor is hidden. CentralButton steps the highlighted ActionGear through actGear in a
 * six-step cycle. Each frame, Update checks the four GearStatic done flags: it hides exit with a
 * sound once all are done and shows it again otherwise. The panels change at random every 0.3
 * seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelGears : MonoBehaviour
{
    public GameObject pan1,
                      pan2,
                      pan3,
                      pan4,
                      pan5;

    private GameObject currentPan;

    public GameObject hunahpu;

    public GameObject curs;

    public Animator anim;

    public Light lightPan;

    private float timerPanel = 0.3f;

    public bool panelOn;

    public int numOfAction;

    /// <summary>
    /// Index of the highlighted gear in actGear, from 0 to 5. The local n in PanelChange is a
    /// separate variable.
    /// </summary>
    private int n;

    public ActionGear currentActGear;
    public ActionGear[] actGear;

    public GearStatic gearST1, gearST2, gearST3, gearST4;

    public GameObject exit;

    public AudioSource sor;

    public AudioClip clExitOff, clGearChange;

    private void Awake()
    {
        currentPan = pan1;
    }

    /// <summary>
    /// Each enable stops every gear's particles and restarts the cycle at actGear[0], so actGear
    /// must have an element 0.
    /// </summary>
    private void OnEnable()
    {
        sor.Stop();
        lightPan.enabled = false;
        Cursor.visible = true;
        curs.SetActive(false);
        foreach (ActionGear act in actGear)
        {
            act.PSStop();
        }
        n = 0;
        currentActGear = actGear[0];
        currentActGear.PSStart();
        exit.SetActive(true);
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
        if (panelOn)
        {
            curs.transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        if (gearST1.done && gearST2.done && gearST3.done && gearST4.done)
        {
            // The activeInHierarchy check makes the sound play once, on the transition, and not
            // every frame while all four gears are done.
            if (exit.activeInHierarchy == true)
            {
                sor.PlayOneShot(clExitOff, 0.35f);
                exit.SetActive(false);
            }
        }
        else
        {
            if (exit.activeInHierarchy == false)
            {
                exit.SetActive(true);
            }
        }
    }

    private void PanelChange()
    {
        currentPan.SetActive(false);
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
            panelOn = true;
            anim.SetFloat("state", -1f);
            curs.SetActive(true);
            lightPan.enabled = true;
            Cursor.visible = false;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject == hunahpu)
        {
            panelOn = false;
            anim.SetFloat("state", 0f);
            curs.SetActive(false);
            lightPan.enabled = false;
            Cursor.visible = true;
        }
    }

    /// <summary>
    /// Stops the current gear, picks the next one and advances n, wrapping from 5 to 0; this cycle
    /// needs at least six elements in actGear. Example: n 5 selects actGear[0] and resets n to 0.
    /// </summary>
    public void CentralButton()
    {
        currentActGear.PSStop();
        sor.PlayOneShot(clGearChange); 
        switch(n)
        {
            case 0:
                currentActGear = actGear[1];
                break;
            case 1:
                currentActGear = actGear[2];
                break;
            case 2:
                currentActGear = actGear[3];
                break;
            case 3:
                currentActGear = actGear[4];
                break;
            case 4:
                currentActGear = actGear[5];
                break;
            case 5:
                currentActGear = actGear[0];
                break;
        }
        currentActGear.PSStart();
        if (n == 5)
        {
            n = 0;
        }
        else
        {
            n++;
        }
    }
}
