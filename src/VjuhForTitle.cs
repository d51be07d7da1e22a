/*
 * Public entry point that forwards PlayVjuh to the assigned MenuManager.
 */
using UnityEngine;

public class VjuhForTitle : MonoBehaviour
{
    public MenuManager scr;

    public void PlayVjuh()
    {
        scr.PlayVjuh();
    }
}
