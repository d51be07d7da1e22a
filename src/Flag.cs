/*
 * Tracks how many coins and enemies a stage still has, shows the counts on labels, and opens the
 * exit once both reach zero. MinusCoin and MinusEnemy lower the counts and call Check, which sets
 * ready and shows uiFlag when their sum is 0. When the living player enters, the flag shows an
 * interstitial unless nOaD is set, plays the clear effects and calls NextStage. Without newflag,
 * entry also requires ready; with newflag, it awards 1–3 stars in PlayerPrefs. Restart and
 * OnEnable refill the counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Flag : MonoBehaviour
{
    public bool nOaD;
    public string levelnum;

    public GameObject particles;
    public GameObject coinParticles;
    public GameObject enemyParticles;
    public Animator anim;
    public bool ready;
    public GameObject nextStage;
    public GameObject uiFlag;
    public GGMovement ggscr;
    public int ggGo;

    public int coins;
    public int enemies;
    public int curcoins;
    public int curenemies;
    public int points;
    public Text coinsLabel;
    public Text enemiesLabel;
    public Camera2DFollow camscr;
    public bool newflag;

    public float xshiftCat;
    public float yshiftCat;
    public float dampCat;

    public GameObject coinsUI;
    public GameObject enemyUI;

    public Animator animEndLevel;


    void OnEnable()
    {
        coinsUI.SetActive(true);
        enemyUI.SetActive(true);
        particles.SetActive(false);
        anim.SetBool("clear", false);
        ready = false;
        // Both counts start from their configured totals each time the flag is enabled.
        curcoins = coins;
        curenemies = enemies;
        coinsLabel.text = curcoins.ToString();
        enemiesLabel.text = curenemies.ToString();
        uiFlag.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (!newflag)
        {
            if (col.gameObject.tag == "Player" && ready && !ggscr.dead)
            {

                if (!nOaD)
                {
                    ggscr.scrad.ShowInterstitial();
                }

                Aud.FlagEnter();
                camscr.damping = 0.15f;
                anim.SetBool("clear", true);
                particles.SetActive(true);
                enemyParticles.SetActive(false);
                coinParticles.SetActive(false);
                uiFlag.SetActive(false);
                NextStage();
            }
        }
        else
        {
            if (col.gameObject.tag == "Player" && !ggscr.dead)
            {
                if (!nOaD)
                {
                    ggscr.scrad.ShowInterstitial();
                }
                // One star if both counts remain, two if exactly one is cleared, three if both are
                // cleared or ready is set. A later match replays the end animation, and
                // SaveMayaCoins keeps only a higher number, so the last match wins.
                if (curcoins != 0 && curenemies != 0)
                {
                    animEndLevel.Play("ENDCoin1");
                    SaveMayaCoins(1);
                }
                if ((curcoins == 0 && curenemies != 0) || (curcoins != 0 && curenemies == 0))
                {
                    animEndLevel.Play("ENDCoin2");
                    SaveMayaCoins(2);
                }
                if ((ready) || (curcoins == 0 && curenemies == 0))
                {
                    animEndLevel.Play("ENDCoin3");
                    SaveMayaCoins(3);
                }
                Aud.FlagEnter();
                camscr.damping = 0.15f;
                anim.SetBool("clear", true);
                particles.SetActive(true);
                enemyParticles.SetActive(false);
                coinParticles.SetActive(false);
                uiFlag.SetActive(false);
                NextStage();
            }

        }

    }

    public void SaveMayaCoins(int num)
    {
        // The key is "st" followed by levelnum. A missing key reads as 0, so any first award of
        // 1–3 is saved, and a later lower result leaves the stored value alone.
        if (num > PlayerPrefs.GetInt("st" + levelnum.ToString()))
        {
            PlayerPrefs.SetInt("st" + levelnum.ToString(), num);
            PlayerPrefs.Save();
        }
    }

    public void NextStage()
    {
        if (nextStage != null)
        {
            // nextStage is optional; when it is null, only the camera and player settings change.
            nextStage.SetActive(true);
        }
        camscr.xshift = xshiftCat;
        camscr.yshift = yshiftCat;
        camscr.damping = dampCat;
        // Setting notfree, movin and goright together starts the scripted walk that the E_ and
        // F_Stop_Trigger scripts watch for and end.
        camscr.cat = true;
        ggscr.notfree = true;
        ggscr.movin = true;
        ggscr.goright = ggGo;
        ggscr.goTotem = null;
    }
    public void MinusEnemy()
    {
        curenemies--;
        enemiesLabel.text = curenemies.ToString();
        if (curenemies == 0)
        {
            enemyParticles.SetActive(true);
        }
        Check();
    }
    public void MinusCoin()
    {
        curcoins--;
        coinsLabel.text = curcoins.ToString();
        if (curcoins == 0)
        {
            coinParticles.SetActive(true);
        }
        Check();
    }
    public void Check()
    {
        // Sums both counts; for example, 0 coins and 1 enemy left gives 1, so the flag is not
        // ready yet.
        points = curenemies + curcoins;
        if (points == 0)
        {
            ready = true;
            uiFlag.SetActive(true);
            // Plays on every call that finds the sum at 0.
            Aud.FlagReady();
        }
    }
    public void Restart()
    {
        coinsUI.SetActive(true);
        enemyUI.SetActive(true);
        particles.SetActive(false);
        anim.SetBool("clear", false);
        ready = false;
        curcoins = coins;
        curenemies = enemies;
        coinsLabel.text = curcoins.ToString();
        enemiesLabel.text = curenemies.ToString();
        uiFlag.SetActive(false);
        // Unlike OnEnable, Restart also hides the coin and enemy clear indicators.
        coinParticles.SetActive(false);
        enemyParticles.SetActive(false);
    }
}
