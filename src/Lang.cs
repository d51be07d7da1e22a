/*
 * Shows one of four text objects according to the saved lang preference, once at Start and again
 * whenever SetLang is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lang : MonoBehaviour
{
    public GameObject rustxt;
    public GameObject engtxt;
    public GameObject esptxt;
    public GameObject chitxt;
    
    void Start()
    {
        // The mapping is 0 engtxt, 1 rustxt, 2 esptxt and 3 chitxt. GetInt returns 0 when the key
        // is missing, so a new player sees engtxt. Any other value leaves all four objects as they
        // are.
        switch (PlayerPrefs.GetInt("lang"))
        {
            case 0:
                rustxt.SetActive(false);
                engtxt.SetActive(true);
                esptxt.SetActive(false);
                chitxt.SetActive(false);
                break;
            case 1:
                rustxt.SetActive(true);
                engtxt.SetActive(false);
                esptxt.SetActive(false);
                chitxt.SetActive(false);
                break;
            case 2:
                rustxt.SetActive(false);
                engtxt.SetActive(false);
                esptxt.SetActive(true);
                chitxt.SetActive(false);
                break;
            case 3:
                rustxt.SetActive(false);
                engtxt.SetActive(false);
                esptxt.SetActive(false);
                chitxt.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Uses the same mapping as Start. Call it after lang is changed, so that an object which has
    /// already started shows the new choice.
    /// </summary>
    public void SetLang()
    {
        switch (PlayerPrefs.GetInt("lang"))
        {
            case 0:
                rustxt.SetActive(false);
                engtxt.SetActive(true);
                esptxt.SetActive(false);
                chitxt.SetActive(false);
                break;
            case 1:
                rustxt.SetActive(true);
                engtxt.SetActive(false);
                esptxt.SetActive(false);
                chitxt.SetActive(false);
                break;
            case 2:
                rustxt.SetActive(false);
                engtxt.SetActive(false);
                esptxt.SetActive(true);
                chitxt.SetActive(false);
                break;
            case 3:
                rustxt.SetActive(false);
                engtxt.SetActive(false);
                esptxt.SetActive(false);
                chitxt.SetActive(true);
                break;
        }
    }
}
