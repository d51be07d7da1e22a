/*
 * Shows the English or Russian object in Awake. A "Lang" value of 0, or no saved key (GetInt
 * returns 0), selects English; any other value selects Russian.
 */
using UnityEngine;

public class LangEngRus : MonoBehaviour
{
    public GameObject rus;
    public GameObject eng;

    void Awake()
    {
        if (PlayerPrefs.GetInt("Lang") == 0)
        {
            rus.SetActive(false);
            eng.SetActive(true);
        }
        else
        {
            rus.SetActive(true);
            eng.SetActive(false);
        }

    }
}
