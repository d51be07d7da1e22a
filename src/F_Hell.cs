/*
 * Sequences the hell level. The stage number picks which stage object to show, which earlier one
 * to hide and which Restart to call, and the called stage writes its number back. Awake runs this
 * at load, and keypad Enter or R reruns it after resetting the time scale and hiding both panels.
 */
using UnityEngine;

public class F_Hell : MonoBehaviour
{
	public int stage;
	public GameObject stage_1, stage_2, stage_3, stage_4, stage_5, stage_6;
	public F_Stage scr1, scr2, scr3, scr4, scr5;
	public F_Stage_Boss scr6;
	public GameObject pan1, pan2;
	
    void Awake()
    {
        RestartStage();
    }
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.R))
		{
			Time.timeScale = 1;
			pan1.SetActive(false); pan2.SetActive(false);
			RestartStage();
		}
	}
	
	public void RestartStage()
	{
		switch (stage)
		{
			case 1:
			stage_1.SetActive(true); scr1.Restart();
			break;
			
			case 2:
			stage_1.SetActive(false); stage_2.SetActive(true); scr2.Restart();
			break;
			
			case 3:
			stage_2.SetActive(false); stage_3.SetActive(true); scr3.Restart();
			break;
			
			case 4:
			stage_3.SetActive(false); stage_4.SetActive(true); scr4.Restart();
			break;
			
			case 5:
			stage_4.SetActive(false); stage_5.SetActive(true); scr5.Restart();
			break;
			
			case 6:
			stage_5.SetActive(false); stage_6.SetActive(true); scr6.Restart();
			break;
		}
	}
}
