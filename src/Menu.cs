/*
 * Drives the main menu: on start it unlocks level buttons from the saved "level" progress, marks
 * the saved language, plays the opening menu clip and resets the time scale. The public methods
 * are UI callbacks. Language buttons save a language index and refresh each Lang in langsets.
 * Panel buttons play paired forward and reverse animator clips to swap the main menu with the
 * level, language or credits panels. Level buttons store a level index under "curlevel" before
 * loading scene 1, and every callback except Quit and the level loads plays a sound through the
 * shared AudioSource sor.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

using UnityEngine.UI;

 
public class Menu : MonoBehaviour {

    /// <summary>
    /// anim1 plays the main menu clips Menu1 and Menu2, while anim2, anim3 and anim4 play the level
    /// select, credits and language panel clips respectively.
    /// </summary>
    public Animator anim1;

    public Animator anim2;

    public Animator anim3;

    public Animator anim4;

    /// <summary>
    /// Level buttons in order; Start enables the first progress+1 of them and disables the rest.
    /// </summary>
    public Button l1;

    public Button l2;

    public Button l3;

    public Button l4;

    public Button l5;

    public Button l6;

    /// <summary>
    /// yes1 to yes4 and no1 to no4 are markers for languages 0 to 3: the selected language shows
    /// its yes object and hides its no object, and every other language does the opposite.
    /// </summary>
    public GameObject yes1;

    public GameObject yes2;

    public GameObject yes3;

    public GameObject yes4;

    public GameObject no1;

    public GameObject no2;

    public GameObject no3;

    public GameObject no4;

    public AudioSource sor;

    public AudioClip click;

    public AudioClip onmouse;

    public AudioClip flag;

    /// <summary>
    /// LanguageSet tells each entry to reapply its language; the one-element default is replaced by
    /// whatever the Inspector assigns.
    /// </summary>
    public Lang[] langsets = new Lang[1];

    /// <summary>
    /// Copies of the "level" and "lang" PlayerPrefs values, read only in Start.
    /// </summary>
    private int progress;

    private int lang;

 
    private void Start() {

        this.Flag();

        // PlayerPrefs.GetInt returns 0 when the key is absent, so with no saved progress only the
        // first level button is enabled.
        progress = PlayerPrefs.GetInt("level");

        // Progress N enables buttons l1 through l(N+1); for example progress 2 enables l1, l2 and
        // l3. Values outside 0 to 5 match no case and leave the buttons as set in the scene.
        switch (progress) {

            case 0:

                l1.interactable = true;

                l2.interactable = false;

                l3.interactable = false;

                l4.interactable = false;

                l5.interactable = false;

                l6.interactable = false;

                break;

            case 1:

                l1.interactable = true;

                l2.interactable = true;

                l3.interactable = false;

                l4.interactable = false;

                l5.interactable = false;

                l6.interactable = false;

                break;

            case 2:

                l1.interactable = true;

                l2.interactable = true;

                l3.interactable = true;

                l4.interactable = false;

                l5.interactable = false;

                l6.interactable = false;

                break;

            case 3:

                l1.interactable = true;

                l2.interactable = true;

                l3.interactable = true;

                l4.interactable = true;

                l5.interactable = false;

                l6.interactable = false;

                break;

            case 4:

                l1.interactable = true;

                l2.interactable = true;

                l3.interactable = true;

                l4.interactable = true;

                l5.interactable = true;

                l6.interactable = false;

                break;

            case 5:

                l1.interactable = true;

                l2.interactable = true;

                l3.interactable = true;

                l4.interactable = true;

                l5.interactable = true;

                l6.interactable = true;

                break;

        }

        // The language follows the same pattern: an absent key reads as 0, and values outside 0 to
        // 3 leave the markers untouched. Only the markers change here; LanguageSet is not called.
        lang = PlayerPrefs.GetInt("lang");

        switch (lang) {

            case 0:

                yes1.SetActive(true);

                yes2.SetActive(false);

                yes3.SetActive(false);

                yes4.SetActive(false);

                no1.SetActive(false);

                no2.SetActive(true);

                no3.SetActive(true);

                no4.SetActive(true);

                break;

            case 1:

                yes1.SetActive(false);

                yes2.SetActive(true);

                yes3.SetActive(false);

                yes4.SetActive(false);

                no1.SetActive(true);

                no2.SetActive(false);

                no3.SetActive(true);

                no4.SetActive(true);

                break;

            case 2:

                yes1.SetActive(false);

                yes2.SetActive(false);

                yes3.SetActive(true);

                yes4.SetActive(false);

                no1.SetActive(true);

                no2.SetActive(true);

                no3.SetActive(false);

                no4.SetActive(true);

                break;

            case 3:

                yes1.SetActive(false);

                yes2.SetActive(false);

                yes3.SetActive(false);

                yes4.SetActive(true);

                no1.SetActive(true);

                no2.SetActive(true);

                no3.SetActive(true);

                no4.SetActive(false);

                break;

        }

        // Menu2 is also the clip the Back methods play to return to the main menu.
        anim1.Play("Menu2");

        // Time.timeScale persists across scene loads, so it is set back to 1 here to make menu
        // animations and timers run at normal speed.
        Time.timeScale = 1f;

    }

 
    /// <summary>
    /// Each language button saves its index (0 to 3), applies the same marker pattern as the
    /// matching case in Start, then calls LanguageSet to refresh the texts and play the click.
    /// </summary>
    public void ButtonEnglish() {

        PlayerPrefs.SetInt("lang", 0);

        yes1.SetActive(true);

        yes2.SetActive(false);

        yes3.SetActive(false);

        yes4.SetActive(false);

        no1.SetActive(false);

        no2.SetActive(true);

        no3.SetActive(true);

        no4.SetActive(true);

        LanguageSet();

    }

 
    public void ButtonRussian() {

        PlayerPrefs.SetInt("lang", 1);

        yes1.SetActive(false);

        yes2.SetActive(true);

        yes3.SetActive(false);

        yes4.SetActive(false);

        no1.SetActive(true);

        no2.SetActive(false);

        no3.SetActive(true);

        no4.SetActive(true);

        LanguageSet();

    }

 
    public void ButtonEsp() {

        PlayerPrefs.SetInt("lang", 2);

        yes1.SetActive(false);

        yes2.SetActive(false);

        yes3.SetActive(true);

        yes4.SetActive(false);

        no1.SetActive(true);

        no2.SetActive(true);

        no3.SetActive(false);

        no4.SetActive(true);

        LanguageSet();

    }

 
    public void ButtonChi() {

        PlayerPrefs.SetInt("lang", 3);

        yes1.SetActive(false);

        yes2.SetActive(false);

        yes3.SetActive(false);

        yes4.SetActive(true);

        no1.SetActive(true);

        no2.SetActive(true);

        no3.SetActive(true);

        no4.SetActive(false);

        LanguageSet();

    }

 
    public void LanguageSet() {

        Click();

        // Click plays before the refresh, and the entries are updated in array order.
        foreach (Lang l in langsets) {

            l.SetLang();

        }

    }

 
    /// <summary>
    /// Panel methods come in pairs: opening a panel plays Menu1 on anim1 plus the panel's forward
    /// clip, and the matching Back method plays Menu2 plus the reverse clip, so each Back undoes
    /// its opener.
    /// </summary>
    public void Play() {

        anim1.Play("Menu1");

        anim2.Play("MenuBut");

        Click();

        this.Flag();

    }

 
    public void BackFromLevelChoose() {

        anim2.Play("MenuButRev");

        anim1.Play("Menu2");

        Click();

        this.Flag();

    }

 
    public void LangButton() {

        anim1.Play("Menu1");

        anim4.Play("AnimLang");

        Click();

        this.Flag();

    }

 
    public void BackFromLang() {

        anim1.Play("Menu2");

        anim4.Play("AnimLangRev");

        Click();
        this.Flag();

    }

 
    public void CreditButton() {

        anim1.Play("Menu1");

        anim3.Play("panelAnimCredits");

        Click();

        this.Flag();

    }

 
    public void BackFromCredits() {

        anim1.Play("Menu2");

        anim3.Play("panelAnimCreditsRev");

        Click();

        this.Flag();

    }

 
    /// <summary>
    /// Application.Quit has no effect in the editor, only in a built player.
    /// </summary>
    public void Quit() {

        Application.Quit();

    }

    /// <summary>
    /// All six loaders load build index 1 and differ only in the curlevel value saved first (0 for
    /// Flowers through 5 for Lava), so the value is written before the load.
    /// </summary>
    public void LoadFlowers() {

        PlayerPrefs.SetInt("curlevel", 0);

        SceneManager.LoadScene(1);

    }

 
    public void LoadForest() {

        PlayerPrefs.SetInt("curlevel", 1);

        SceneManager.LoadScene(1);

    }

 
    public void LoadSwamp() {

        PlayerPrefs.SetInt("curlevel", 2);

        SceneManager.LoadScene(1);

    }

 
    public void LoadJungle() {

        PlayerPrefs.SetInt("curlevel", 3);

        SceneManager.LoadScene(1);

    }

 
    public void LoadWinter() {

        PlayerPrefs.SetInt("curlevel", 4);

        SceneManager.LoadScene(1);

    }

 
    public void LoadLava() {

        PlayerPrefs.SetInt("curlevel", 5);

        SceneManager.LoadScene(1);

    }

    /// <summary>
    /// PlayOneShot lets the click overlap other sounds on sor instead of replacing the clip it is
    /// playing.
    /// </summary>
    public void Click() {

        sor.PlayOneShot(click);

    }

   public void OnMouse() {

        sor.PlayOneShot(onmouse);

   }

 
    /// <summary>
    /// Played at half volume; Start and every panel open or Back method call it, and the panel
    /// methods pair it with Click.
    /// </summary>
    public void Flag() {

        sor.PlayOneShot(flag, 0.5f);

    }

}
