/*
 * Runs the in-level UI: it swaps between two control layouts, counts coins, opens and closes the
 * hint panel, and handles the pause and game-over buttons. LoadMenu only shows the fade overlay
 * and raises a flag; Update then counts 1.5 seconds down and loads scene 0 a single time. OnEnable
 * clears that flag and resets the timer, so the delay starts over each time the object is enabled.
 * PlayAgain and PlayAgainTotem both restore normal time and call RestartStage before hiding both
 * panels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class UIscript : MonoBehaviour
{
    public Text coinLabel;
    public int coins;
    public GGMovement ggscript;
    public MainLevel mainscript;
    public GameObject panelPause;
    public GameObject panelGO;
    public GameObject panelLeft;
    public GameObject panelRight;
    public GameObject panelMiddle;
    public GameObject sidesText;
    public GameObject bottomText;
    public GameObject panelhint;
    public GameObject[] hints = new GameObject[1];

    public Button buttonHint;
    public Image circleFill;
    public ParticleSystem ps;
    public AudioSource sor;
    public AudioClip hintOpen;
    public AudioClip hintClose;

    bool end;
    bool stopEnd;
    float timer;

    public GameObject fadePanel;
    public GameObject loadSnake;


    public void ControlsChange()
    {
        // The active middle panel marks the bottom-text layout; each call flips all five objects
        // together to the opposite layout.
        if (panelMiddle.activeInHierarchy)
        {
            panelMiddle.SetActive(false);
            panelLeft.SetActive(true);
            panelRight.SetActive(true);
            sidesText.SetActive(true);
            bottomText.SetActive(false);
        }
        else
        {
            panelMiddle.SetActive(true);
            panelLeft.SetActive(false);
            panelRight.SetActive(false);
            sidesText.SetActive(false);
            bottomText.SetActive(true);
        }
    }

    void OnEnable()
    {
        end = false;
        stopEnd = false;
        timer = 1.5f;
        fadePanel.SetActive(false);
        loadSnake.SetActive(false);
    }

    void Update()
    {
        // stopEnd stops LoadScene from being called again on the frames that run before the new
        // scene replaces this one.
        if(end && !stopEnd)
        {
            if(timer <= 0f)
            {
                SceneManager.LoadScene(0);
                stopEnd = true;
            }
            else
            {
                timer -= Time.deltaTime;
            }
        }
    }

    //Hint Controll
    public void ButtonHintPushed()
    {
        panelhint.SetActive(true);
        sor.PlayOneShot(hintOpen);
    }

    public void BackFromHint()
    {
        // Closing also empties the fill and disables the hint button. Opening only shows the panel
        // and plays a sound.
        circleFill.fillAmount = 0f;
        buttonHint.interactable = false;
        panelhint.SetActive(false);
        ps.Stop();
        DragonFly._enable = true;
        sor.PlayOneShot(hintClose);
    }

    void Start()
    {
        Time.timeScale = 1f;
    }

    public void CoinsIncrease()
    {
        coins += 1;
        coinLabel.text = coins.ToString();
    }

    public void LoadMenu()
    {
        fadePanel.SetActive(true);
        loadSnake.SetActive(true);
        // Time.deltaTime is scaled, so with a time scale of 0 the 1.5 s countdown in Update would
        // never finish.
        Time.timeScale = 1f;
        LevelStatic.menulevel = mainscript.level;
        end = true;
    }

    public void PlayAgain()
    {
        // Clearing both totem references is the only difference from PlayAgainTotem, which
        // restarts with them kept.
        ggscript.goTotem = null;
        ggscript.scrTotem = null;
        Time.timeScale = 1f;
        mainscript.RestartStage();
        panelPause.SetActive(false);
        panelGO.SetActive(false);
    }

    public void PlayAgainTotem()
    {
        Time.timeScale = 1f;
        mainscript.RestartStage();
        panelPause.SetActive(false);
        panelGO.SetActive(false);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
