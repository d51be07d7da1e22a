/*
 * Runs a tube puzzle panel. When hunahpu enters the trigger, curs follows the mouse and the system
 * cursor is hidden. Check counts the cells whose ok is set, and when all of them are it raises
 * animWall and turns on lights. Panels switch at random every 0.3 seconds; OnEnable lowers the
 * wall and resets the cursor and lights.
 */
using UnityEngine;

public class PanelTubes : MonoBehaviour
{
    public GameObject pan1,
                      pan2,
                      pan3,
                      pan4,
                      pan5;

    private GameObject currentPan;

    public GameObject hunahpu;

    public GameObject curs;

    public GameObject lights;

    private float timerPanel = 0.3f;

    public bool panelOn;

    public Animator anim;
    public Animator animWall;

    public Cell[] cells;

    public AudioSource source;

    public AudioClip cltuberot;

    private void Awake()
    {
        currentPan = pan1;
    }

    private void OnEnable()
    {
        animWall.SetBool("up", false);
        panelOn = false;
        curs.SetActive(false); 
        lights.SetActive(false);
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

        if (panelOn)
        {
            curs.transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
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
            curs.SetActive(true);
            anim.SetFloat("state", -1f);
            Cursor.visible = false;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject == hunahpu)
        {
            panelOn = false;
            curs.SetActive(false);
            anim.SetFloat("state", 0f);
            Cursor.visible = true;
        }
    }

    /// <summary>
    /// Plays the rotation clip at 0.75 volume; Check plays the same clip at full volume.
    /// </summary>
    public void RotationSound()
    {
        source.PlayOneShot(cltuberot, 0.75f);
    }

    /// <summary>
    /// Each call plays the rotation clip and recounts every cell from scratch, so the wall opens on
    /// the first call made while all cells are ok. An empty cells array gives 0 == 0 and also opens
    /// it. source.Play then starts the clip assigned to the source itself, not cltuberot.
    /// </summary>
    public void Check()
    {
        int u = 0;
        source.PlayOneShot(cltuberot, 1f);
        foreach (Cell t in cells)
        {
            if (t.ok == true)
            {
                u++;
            }
        }
        if (u == cells.Length)
        {
            lights.SetActive(true);
            animWall.SetBool("up", true);
            source.Play();
        }
    }
}
