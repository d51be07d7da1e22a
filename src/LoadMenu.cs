/*
 * Starts asynchronously loading the build-index-zero scene at startup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMenu : MonoBehaviour
{
    IEnumerator Start()
    {
        var async = SceneManager.LoadSceneAsync(0);
        // Waits one frame; loading continues without this.
        yield return true;
    }
}
