/*
 * Drives one level button in the menu. A click stores its level and stage in LevelStatic and asks
 * MenuManager to start play. On enable it reads the saved coin count for that level and stage,
 * shows that many coins, unlocks the next button once at least one coin is earned, and reports the
 * count to MenuManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonLevel : MonoBehaviour
{
    public int lev, stage;
    public MenuManager scr;
    public Button nextButton;
    public GameObject nextLocker;

    int st; //  st = 0,1,2,3
    bool counted; // the coins go to the balance on the first enable only
    public GameObject coin1, coin2, coin3;

    public void OnMouseDown()
    {
        // Level and stage are stored before PlayGame is called, so they are already set when play
        // starts.
        LevelStatic.level = lev;
        LevelStatic.stage = stage;
        scr.PlayGame();
    }

    public void OnEnable()
    {

        // The key joins the numbers with no separator, so lev 1 stage 12 and lev 11 stage 2 both
        // read "st112". A missing key reads 0, which hides all coins and locks the next button.
        st = PlayerPrefs.GetInt("st" + lev.ToString() + stage.ToString());
        switch (st)
        {
            case 0:
                coin1.SetActive(false);
                coin2.SetActive(false);
                coin3.SetActive(false);
                // With no nextButton assigned, the locker is left untouched.
                if (nextButton != null)
                {
                    nextButton.interactable = false;
                    nextLocker.SetActive(true);
                }
                break;
            case 1:
                coin1.SetActive(true);
                coin2.SetActive(false);
                coin3.SetActive(false);
                if (nextButton != null)
                {
                    nextButton.interactable = true;
                    nextLocker.SetActive(false);
                }
                // The coin count is reported to MenuManager on the first enable.
                if (!counted) scr.CoinsCout(1);
                break;
            case 2:
                coin1.SetActive(true);
                coin2.SetActive(true);
                coin3.SetActive(false);
                if (nextButton != null)
                {
                    nextButton.interactable = true;
                    nextLocker.SetActive(false);
                }
                if (!counted) scr.CoinsCout(2);
                break;
            case 3:
                coin1.SetActive(true);
                coin2.SetActive(true);
                coin3.SetActive(true);
                if (nextButton != null)
                {
                    nextButton.interactable = true;
                    nextLocker.SetActive(false);
                }
                if (!counted) scr.CoinsCout(3);
                break;
        }
        // Set for every st, including 0 and values outside 0 to 3, so later enables never report
        // coins again.
        counted = true;
    }
}
