/*
 * Loads scene index 2 in the background with activation held back. After one frame it swaps the
 * loadpre display for loadafter, and it lets the scene activate once Jump is pressed.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using UnityEngine;

public class SincLoad : MonoBehaviour
{
    public GameObject loadpre;
    public GameObject loadafter;
    private AsyncOperation async;

    IEnumerator Start()
    {
        async = SceneManager.LoadSceneAsync(2);
        async.allowSceneActivation = false;

        if (!loadpre.activeInHierarchy)
        {
            loadpre.SetActive(true);
            loadafter.SetActive(false);
        }

        yield return true;

        if (loadpre.activeInHierarchy)
        {
            loadpre.SetActive(false);
            loadafter.SetActive(true);
        }
    }

    void Update()
    {
        if (Input.GetButtonDown("Jump"))
        {
            // If Jump is pressed before loading completes, the scene switches as soon as loading
            // finishes.
            async.allowSceneActivation = true;
        }
    }
}
