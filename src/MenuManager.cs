/*
 * Runs a level-select menu. On enable it picks the language from PlayerPrefs "Lang", resets the
 * load flags and sets the animator's "level" integer from LevelStatic.menulevel. Start then reads
 * "biglevel" to show the right locks and takes what was already paid off mc. The OpenLock methods
 * buy the next chapter in order; each needs the previous "biglevel" value, enough coins and an
 * active lastlevcoin object. The play buttons show a fade panel and arm a one-second timer, which
 * Update counts down before loading scene 2 or 1.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{

    /// <summary>
    /// Its "level" integer is set from lev in OnEnable and in the arrow methods, so the animator
    /// always reflects the selected level.
    /// </summary>
    public Animator anim;

    /// <summary>
    /// Selected menu level, kept in 0..6 by ArrowUp and ArrowDown; 0 is the only value at which the
    /// coin panel is hidden.
    /// </summary>
    public int lev;

    public GameObject panelMayaCoins;

    public GameObject panelTOOHARD;

    public AudioSource sor;

    public AudioClip vjuh;

    public AudioClip buttonDown, buttonEnter, buttonNegative, lockopen;

    public GameObject fadeToBlackPanel;

    /// <summary>
    /// Set by PlayGame or the PlayNCut methods. Both flags share timer, so arming one restarts the
    /// countdown of the other.
    /// </summary>
    private bool loadingGame = false;
    private bool loadingCut = false;
    private float timer;

    /// <summary>
    /// Paired text objects swapped by SetLanguageEng and SetLanguageRus; after either call exactly
    /// one set of five is active.
    /// </summary>
    public GameObject rus1, rus2, rus3, en1, en2, en3,
                      r4, r5, e4, e5;
                      
    public Text txtMayaCoins;

    /// <summary>
    /// Coin balance shown in txtMayaCoins. CoinsCout adds to it, and Start and the OpenLock methods
    /// subtract chapter costs from it.
    /// </summary>
    public int mc;

    /// <summary>
    /// lock2 to lock6 cover chapters 2 to 6; each lock is hidden once "biglevel" reaches its number
    /// minus one.
    /// </summary>
    public GameObject lock2, lock3, lock4, lock5, lock6;

    /// <summary>
    /// Each OpenLock method sells its lock only while the matching one of these objects is active
    /// in the hierarchy.
    /// </summary>
    public GameObject lastlevcoin1, lastlevcoin2, lastlevcoin3, lastlevcoin4, lastlevcoin5;

    public void Awake()
    {

    }

    /// <summary>
    /// Runs every time the menu object is enabled, so the language, fade panel, load flags and time
    /// scale are reset on each return to the menu.
    /// </summary>
    public void OnEnable()
    {
        if (Cursor.visible == false)
        {
            Cursor.visible = true;
        }
        //LANGUAGE
        if (PlayerPrefs.GetInt("Lang") == 0)
        {
            // A missing "Lang" key reads as 0, so English is the default; both setters also write
            // the key back.
            SetLanguageEng();
        }
        else
        {
            SetLanguageRus();
        }

        // The fade panel is hidden so that a re-entered menu does not start black.
        fadeToBlackPanel.SetActive(false);

        loadingGame = false;

        loadingCut = false;

        //ANIMATION

        anim.SetInteger("level", LevelStatic.menulevel);
        // Update's countdown uses scaled Time.deltaTime, so a time scale left at 0 would stop it
        // from ever reaching zero.
        Time.timeScale = 1;
        lev = LevelStatic.menulevel;
        // Level 0 hides the coin panel and any other level shows it, matching what ArrowUp and
        // ArrowDown do.
        if (lev != 0)
        {
            panelMayaCoins.SetActive(true);
        }
        else
        {
            panelMayaCoins.SetActive(false);
        }
    }

    /// <summary>
    /// Runs once, after the first OnEnable. It hides the locks of chapters already bought and
    /// rebuilds the shown balance by subtracting their running cost total from mc. A "biglevel"
    /// outside 0..5 matches no case and leaves the locks and text as they were.
    /// </summary>
    public void Start()
    {
        switch (PlayerPrefs.GetInt("biglevel"))
        {
            case 0:
                lock2.SetActive(true);
                lock3.SetActive(true);
                lock4.SetActive(true);
                lock5.SetActive(true);
                lock6.SetActive(true);
                txtMayaCoins.text = mc.ToString();
                break;
            case 1:
                lock2.SetActive(false);
                lock3.SetActive(true);
                lock4.SetActive(true);
                lock5.SetActive(true);
                lock6.SetActive(true);
                // The total paid for opened chapters is taken off mc, then mc is shown: 17, then
                // 17+18=35, +19=54, +20=74, +21=95, the same as the OpenLock costs.
                txtMayaCoins.text = (mc -= 17).ToString();
                break;
            case 2:
                lock2.SetActive(false);
                lock3.SetActive(false);
                lock4.SetActive(true);
                lock5.SetActive(true);
                lock6.SetActive(true);
                txtMayaCoins.text = (mc -= 35).ToString();
                break;
            case 3:
                lock2.SetActive(false);
                lock3.SetActive(false);
                lock4.SetActive(false);
                lock5.SetActive(true);
                lock6.SetActive(true);
                txtMayaCoins.text = (mc -= 54).ToString();
                break;
            case 4:
                lock2.SetActive(false);
                lock3.SetActive(false);
                lock4.SetActive(false);
                lock5.SetActive(false);
                lock6.SetActive(true);
                txtMayaCoins.text = (mc -= 74).ToString();
                break;
            case 5:
                lock2.SetActive(false);
                lock3.SetActive(false);
                lock4.SetActive(false);
                lock5.SetActive(false);
                lock6.SetActive(false);
                txtMayaCoins.text = (mc -= 95).ToString();
                break;

        }
    }

    /// <summary>
    /// Buys chapter 2 only when mc covers its cost of 17, nothing has been bought yet and
    /// lastlevcoin1 is active; otherwise only the negative sound plays. Example: mc 20 becomes 3,
    /// and "biglevel" becomes 1.
    /// </summary>
    public void OpenLock2()
    {
        
        if (mc >= 17 && PlayerPrefs.GetInt("biglevel") == 0 && lastlevcoin1.activeInHierarchy == true)
        {
            mc -= 17;
            txtMayaCoins.text = mc.ToString();
            PlayerPrefs.SetInt("biglevel", 1);
            lock2.SetActive(false);
            sor.PlayOneShot(lockopen);
        }
        else
        {
            sor.PlayOneShot(buttonNegative);
        }
    }

    /// <summary>
    /// Same pattern one step later: costs 18, needs "biglevel" 1 and lastlevcoin2, and sets
    /// "biglevel" to 2, so chapters can only be bought in order.
    /// </summary>
    public void OpenLock3()
    {
        if (mc >= 18 && PlayerPrefs.GetInt("biglevel") == 1 && lastlevcoin2.activeInHierarchy == true)
        {
            mc -= 18;
            txtMayaCoins.text = mc.ToString();
            PlayerPrefs.SetInt("biglevel", 2);
            lock3.SetActive(false);
            sor.PlayOneShot(lockopen);
        }
        else
        {
            sor.PlayOneShot(buttonNegative);
        }
    }

    public void OpenLock4()
    {
        if (mc >= 19 && PlayerPrefs.GetInt("biglevel") == 2 && lastlevcoin3.activeInHierarchy == true)
        {
            mc -= 19;
            txtMayaCoins.text = mc.ToString();
            PlayerPrefs.SetInt("biglevel", 3);
            lock4.SetActive(false);
            sor.PlayOneShot(lockopen);
        }
        else
        {
            sor.PlayOneShot(buttonNegative);
        }
    }

    public void OpenLock5()
    {
        if (mc >= 20 && PlayerPrefs.GetInt("biglevel") == 3 && lastlevcoin4.activeInHierarchy == true)
        {
            mc -= 20;
            txtMayaCoins.text = mc.ToString();
            PlayerPrefs.SetInt("biglevel", 4);
            lock5.SetActive(false);
            sor.PlayOneShot(lockopen);
        }
        else
        {
            sor.PlayOneShot(buttonNegative);
        }
    }

    /// <summary>
    /// Last step: costs 21 and moves "biglevel" from 4 to 5, the value at which Start opens every
    /// lock.
    /// </summary>
    public void OpenLock6()
    {
        if (mc >= 21 && PlayerPrefs.GetInt("biglevel") == 4 && lastlevcoin5.activeInHierarchy == true)
        {
            mc -= 21;
            txtMayaCoins.text = mc.ToString();
            PlayerPrefs.SetInt("biglevel", 5);
            lock6.SetActive(false);
            sor.PlayOneShot(lockopen);
        }
        else
        {
            sor.PlayOneShot(buttonNegative);
        }
    }

    /// <summary>
    /// Adds m to mc when m is 1, 2 or 3; any other value leaves mc unchanged. The text is not
    /// refreshed here, so the new total appears only when Start or an OpenLock call writes
    /// txtMayaCoins.
    /// </summary>
    public void CoinsCout(int m)
    {
        switch (m)
        {
            case 1:
                mc++;
                break;
            case 2:
                mc += 2;
                break;
            case 3:
                mc += 3;
                break;
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Stores 0 under "Lang", which OnEnable reads next time, then shows the en/e objects and hides
    /// the rus/r ones.
    /// </summary>
    public void SetLanguageEng()
    {
        PlayerPrefs.SetInt("Lang", 0);

        rus1.SetActive(false);
        rus2.SetActive(false);
        rus3.SetActive(false);
        r4.SetActive(false);
        r5.SetActive(false);
        en1.SetActive(true);
        en2.SetActive(true);
        en3.SetActive(true);
        e4.SetActive(true);
        e5.SetActive(true);
    }

    public void SetLanguageRus()
    {
        PlayerPrefs.SetInt("Lang", 1);

        rus1.SetActive(true);
        rus2.SetActive(true);
        rus3.SetActive(true);
        r4.SetActive(true);
        r5.SetActive(true);
        en1.SetActive(false);
        en2.SetActive(false);
        en3.SetActive(false);
        e4.SetActive(false);
        e5.SetActive(false);
    }

    public void OpenTOOHARDPanel()
    {
        if (!panelTOOHARD.activeInHierarchy)
        {
            panelTOOHARD.SetActive(true);
        }
        else
        {
            panelTOOHARD.SetActive(false);
        }
    }

    /// <summary>
    /// While a load is pending, counts the shared timer down in scaled seconds. It then loads build
    /// index 2 after PlayGame or 1 after a PlayNCut call, and clears the flag so the load happens
    /// once.
    /// </summary>
    private void Update()
    {
        if (loadingGame)
        {
            if (timer <= 0)
            {
                SceneManager.LoadScene(2);
                loadingGame = false;
            }
            else
            {
                timer -= Time.deltaTime;
            }
        }

        if (loadingCut)
        {
            if (timer <= 0)
            {
                SceneManager.LoadScene(1);
                loadingCut = false;
            }
            else
            {
                timer -= Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Shows the fade panel and arms a one-second delay; Update performs the actual load.
    /// </summary>
    public void PlayGame()
    {
        fadeToBlackPanel.SetActive(true);
        timer = 1;
        loadingGame = true;
    }

    /// <summary>
    /// Stores the number in LevelStatic.cutlevel and then arms the same one-second load as
    /// PlayGame. The field is static, so its value outlives the scene change. Play2Cut to Play7Cut
    /// differ only in that number.
    /// </summary>
    public void Play1Cut()
    {
        fadeToBlackPanel.SetActive(true);
        LevelStatic.cutlevel = 1;
        timer = 1;
        loadingCut = true;
    }

    public void Play2Cut()
    {
        fadeToBlackPanel.SetActive(true);
        LevelStatic.cutlevel = 2;
        timer = 1;
        loadingCut = true;
    }

    public void Play3Cut()
    {
        fadeToBlackPanel.SetActive(true);
        LevelStatic.cutlevel = 3;
        timer = 1;
        loadingCut = true;
    }

    public void Play4Cut()
    {
        fadeToBlackPanel.SetActive(true);
        LevelStatic.cutlevel = 4;
        timer = 1;
        loadingCut = true;
    }

    public void Play5Cut()
    {
        fadeToBlackPanel.SetActive(true);
        LevelStatic.cutlevel = 5;
        timer = 1;
        loadingCut = true;
    }

    public void Play6Cut()
    {
        fadeToBlackPanel.SetActive(true);
        LevelStatic.cutlevel = 6;
        timer = 1;
        loadingCut = true;
    }

    public void Play7Cut()
    {
        fadeToBlackPanel.SetActive(true);
        LevelStatic.cutlevel = 7;
        timer = 1;
        loadingCut = true;
    }

    public void ButtonDown()
    {
        sor.PlayOneShot(buttonDown);
    }

    public void ButtonEnter()
    {
        sor.PlayOneShot(buttonEnter);
    }

    public void PlayVjuh()
    {
        sor.PlayOneShot(vjuh, 0.5f);
    }

    /// <summary>
    /// Moves the selection one level on, capped at 6. The panel is always shown because the result
    /// is at least 1. Example: lev 6 stays 6, but the sound still plays.
    /// </summary>
    public void ArrowDown()
    {
        lev += 1;
        if (lev > 6)
        {
            lev = 6;
        }
        anim.SetInteger("level", lev);
        if (panelMayaCoins.activeInHierarchy == false)
        {
            panelMayaCoins.SetActive(true);
        }
        sor.PlayOneShot(vjuh, 0.5f);
    }

    /// <summary>
    /// Steps back one level, floored at 0, and hides the coin panel only on reaching 0.
    /// </summary>
    public void ArrowUp()
    {
        lev -= 1;
        if (lev < 0)
        {
            lev = 0;
        }
        anim.SetInteger("level", lev);
        if (lev < 1)
        {
            panelMayaCoins.SetActive(false);
        }
        sor.PlayOneShot(vjuh, 0.5f);
    }
}
