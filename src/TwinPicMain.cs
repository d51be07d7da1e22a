/*
 * Runs a pair-matching picture puzzle. On enable it places the 42 pictures on consecutive slots
 * starting at a random offset. Each picture click then reaches Action, which compares the picture
 * with the previously reported one. A matching num marks both as found and counts a pair, a
 * mismatch flips both back, and clicking one picture twice just clears the selection. After 21
 * found pairs the lightning object is switched off and its replacement is shown. Pictures read
 * panelOn, which is set while the player object is inside this trigger, and the same trigger also
 * sets the animator state float.
 */
using UnityEngine;

public class TwinPicMain : MonoBehaviour
{
    /// <summary>
    /// Holds the selection of up to two pictures. Both are null between pairs.
    /// </summary>
    public TwinPicktures prePic;
    public TwinPicktures curPic;
    public int count;
    public Transform[] startposes;
    public GameObject[] pictures;
    
    public bool panelOn;
    public GameObject curs;
    public GameObject lightnings;
    public GameObject afterlightnng;
    public GameObject pan1, pan2, pan3, pan4, pan5;
    public GameObject hunahpu;
    /// <summary>
    /// Set in Awake so that PanelChange always has a panel to hide, even on its first call.
    /// </summary>
    GameObject currentPan;
    float timerPanel = 0.3f;

    public Animator anim;

    public AudioSource source;
    public AudioClip clClick, clYes, clShutDown;

    private void Awake()
    {
        currentPan = pan1;
    }

    private void OnEnable()
    {
        prePic = null;
        curPic = null;
        count = 0;
        StartOsition();
        lightnings.SetActive(true);
        afterlightnng.SetActive(false);
    }

    /// <summary>
    /// Range 0 to 20, and picture i goes to slot i plus the offset. With offset 20, picture 41 uses
    /// slot 61, so startposes needs at least 62 entries. The pictures keep their relative order and
    /// the whole block moves together; for example, offset 5 puts picture 0 on slot 5 and picture
    /// 41 on slot 46.
    /// </summary>
    public void StartOsition()
    {
        int position = Random.Range(0, 21);
        pictures[0].transform.localPosition = startposes[position].localPosition;
        pictures[1].transform.localPosition = startposes[1+position].localPosition;
        pictures[2].transform.localPosition = startposes[2+position].localPosition;
        pictures[3].transform.localPosition = startposes[3+position].localPosition;
        pictures[4].transform.localPosition = startposes[4+position].localPosition;
        pictures[5].transform.localPosition = startposes[5+position].localPosition;
        pictures[6].transform.localPosition = startposes[6+position].localPosition;
        pictures[7].transform.localPosition = startposes[7+position].localPosition;
        pictures[8].transform.localPosition = startposes[8+position].localPosition;
        pictures[9].transform.localPosition = startposes[9+position].localPosition;
        pictures[10].transform.localPosition = startposes[10+position].localPosition;
        pictures[11].transform.localPosition = startposes[11+position].localPosition;
        pictures[12].transform.localPosition = startposes[12+position].localPosition;
        pictures[13].transform.localPosition = startposes[13+position].localPosition;
        pictures[14].transform.localPosition = startposes[14+position].localPosition;
        pictures[15].transform.localPosition = startposes[15 + position].localPosition;
        pictures[16].transform.localPosition = startposes[16 + position].localPosition;
        pictures[17].transform.localPosition = startposes[17 + position].localPosition;
        pictures[18].transform.localPosition = startposes[18 + position].localPosition;
        pictures[19].transform.localPosition = startposes[19 + position].localPosition;
        pictures[20].transform.localPosition = startposes[20 + position].localPosition;
        pictures[21].transform.localPosition = startposes[21 + position].localPosition;
        pictures[22].transform.localPosition = startposes[22 + position].localPosition;
        pictures[23].transform.localPosition = startposes[23 + position].localPosition;
        pictures[24].transform.localPosition = startposes[24 + position].localPosition;
        pictures[25].transform.localPosition = startposes[25 + position].localPosition;
        pictures[26].transform.localPosition = startposes[26 + position].localPosition;
        pictures[27].transform.localPosition = startposes[27 + position].localPosition;
        pictures[28].transform.localPosition = startposes[28 + position].localPosition;
        pictures[29].transform.localPosition = startposes[29 + position].localPosition;
        pictures[30].transform.localPosition = startposes[30 + position].localPosition;
        pictures[31].transform.localPosition = startposes[31 + position].localPosition;
        pictures[32].transform.localPosition = startposes[32 + position].localPosition;
        pictures[33].transform.localPosition = startposes[33 + position].localPosition;
        pictures[34].transform.localPosition = startposes[34 + position].localPosition;
        pictures[35].transform.localPosition = startposes[35 + position].localPosition;
        pictures[36].transform.localPosition = startposes[36 + position].localPosition;
        pictures[37].transform.localPosition = startposes[37 + position].localPosition;
        pictures[38].transform.localPosition = startposes[38 + position].localPosition;
        pictures[39].transform.localPosition = startposes[39 + position].localPosition;
        pictures[40].transform.localPosition = startposes[40 + position].localPosition;
        pictures[41].transform.localPosition = startposes[41 + position].localPosition;



    }

    /// <summary>
    /// Shifts the selection each call. Click A gives prePic null and curPic A, so nothing is
    /// compared. Click B then gives prePic A and curPic B, and the pair is judged.
    /// </summary>
    public void Action(TwinPicktures scr)
    {
        prePic = curPic;
        curPic = scr;

        // After any judged pair both references are cleared, so the next click starts a fresh
        // pair.
        if(prePic!= null && curPic != null)
        {
            if (prePic != curPic)
            {
                // Setting get on both makes the pictures ignore further clicks and hovers.
                if (prePic.num == curPic.num)
                {
                    prePic.get = true;
                    curPic.get = true;
                    prePic = null;
                    curPic = null;                    
                    source.PlayOneShot(clYes, 1f);
                    Check();                    
                }
                else
                {
                    // Restarts the TwinPic animation and sets back on both, so the next click on
                    // either one turns it up again.
                    prePic.anim.Play("TwinPic");
                    prePic.anim.SetBool("back", true);
                    prePic.back = true;

                    curPic.anim.Play("TwinPic");
                    curPic.anim.SetBool("back", true);
                    curPic.back = true;

                    prePic = null;
                    curPic = null;
                }
            }
            else
            {
                // The same picture clicked twice has already been turned back by its own click
                // handler, so only the selection is cleared.
                prePic = null;
                curPic = null;
            }
        }
    }

    public void SoundClick()
    {
        source.PlayOneShot(clClick, 1f);
    }

    /// <summary>
    /// The test is an exact match on 21, so the finish effects run once. Later increments pass 21
    /// without repeating them.
    /// </summary>
    public void Check()
    {
        count++;
        if(count == 21)
        {
            lightnings.SetActive(false);      
            source.PlayOneShot(clShutDown, 1f);
            afterlightnng.SetActive(true);
        }
    }
    
    void Update()
    {
        
    }

    public void PanelChange()
    {
        currentPan.SetActive(false);

        // Picks panels 1 to 5 equally. The same panel can be chosen again, in which case it is
        // hidden and shown again.
        switch (Random.Range(1, 6))
        {
            case 1: currentPan = pan1; break;
            case 2: currentPan = pan2; break;
            case 3: currentPan = pan3; break;
            case 4: currentPan = pan4; break;
            case 5: currentPan = pan5; break;
        }
        currentPan.SetActive(true);
        timerPanel = 0.3f;
    }

    /// <summary>
    /// Only the player object changes panelOn and the animator state. Other colliders are ignored
    /// on both enter and exit.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject == hunahpu)
        {
            panelOn = true;
            anim.SetFloat("state", -1f);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.gameObject == hunahpu)
        {
            panelOn = false;
            anim.SetFloat("state", 0f);
        }
    }
}
