/*
 * Relays NewDi to F_Stage_Boss.NewDialog, advancing that boss's sequence one step.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mais : MonoBehaviour
{
	public F_Stage_Boss scr;
	
	public void NewDi()
	{
		scr.NewDialog();
	}
}
