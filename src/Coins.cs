/*
 * A coin that, when the player or a "bubble"-tagged object touches it, swaps the coin sprite for a
 * flash, lowers the Flag's coin count and hides itself one second later. taken stops one coin from
 * being counted twice, and OnEnable clears it so the coin can be collected again after a reset.
 */
using UnityEngine;

public class Coins : MonoBehaviour
{
    public GameObject flash;
    public GameObject coin;
    public bool taken;
    public Flag flagscr;
    bool get;
    float timer = 1;

    void OnEnable()
    {
        taken = false;
        flash.SetActive(false);
        coin.SetActive(true);
        timer = 1;
        get = false;
    }
    void Update()
    {
        if (get)
        {
            if (timer <= 0)
            {
                gameObject.SetActive(false);
            }
            else
            {
                timer -= Time.deltaTime;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        // && binds tighter than ||, so this reads (Player and not taken) or (bubble and not
        // taken).
        if (col.gameObject.tag == "Player" && !taken || col.gameObject.tag == "bubble" && !taken)
        {
            if (!get)
            {
                Aud.GetCoin();
            }
            flash.SetActive(true);
            coin.SetActive(false);
            flagscr.MinusCoin();
            taken = true;
            get = true;
        }
    }
}
