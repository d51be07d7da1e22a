/*
 * Runs the jungle boss stage as a timed dialogue. Restart resets the player, camera and boss,
 * locks input and starts the timer. When the timer runs out, NewDialog stops it and advances
 * numofSpeech. Steps 1 and 2 open a panel that Jump closes through DialogChange, which restarts
 * the timer. Step 3 frees the player and sets the boss state to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class D_Stage_Boss : MonoBehaviour
{
	public D_Jungle mainscr;
	public GameObject ggIndian, box, blabla;
	public Animator animatorGG;
	public GGMovement ggmove;
	public Camera2DFollow camscript;
	public float camXmin, camXmax, camYmin, camYmax;
	public float ggXmin, ggXmax;
	public Vector2 ggStartPos;
	public SpriteRenderer fade;
	
	bool timerOn;
	public float timer;
	float timercur;
	
	public int numofSpeech;
	public GameObject panelDial_1, panelDial_2, skipImage;
	public Animator animWi;
	public GameObject flagUI;
	public WicliPucly wiscr;
	
	public void Restart()
	{
		flagUI.SetActive(false);
		Aud.ToBossMucic();
		blabla.SetActive(false);
		panelDial_1.SetActive(false); panelDial_2.SetActive(false); skipImage.SetActive(false);
		box.SetActive(false); box.SetActive(true);
		fade.color = Color.clear;
		
		// mainscr.stage is still 5 when the stage-5 trigger leads in, so the player keeps its
		// place; any other value moves it to ggStartPos.
		if (mainscr.stage != 5)
		{
			ggIndian.transform.position = ggStartPos; ggmove.Sparcles();
		}
		
		ggmove.notfree = true;
		ggmove.SetVelocityZero();
		ggmove.dead = false;
		ggmove.health = 1;
		animatorGG.SetBool("dead", false);
		animatorGG.SetFloat("state", 0);
		camscript.limXmin = camXmin; camscript.limXmax = camXmax;
		camscript.limYmin = camYmin; camscript.limYmax = camYmax;
		camscript.deadfall = false; camscript.cat = false;
		camscript.xshift = 0; camscript.yshift = 4; camscript.damping = 0.25f;
		ggmove.minX = ggXmin; ggmove.maxX = ggXmax;
		mainscr.stage = 6;
		animWi.SetInteger("state", 0);
		wiscr.state = 0; 
		
		numofSpeech = 0;
		timerOn = true; timercur = timer;
	}
	
	public void DialogChange()
	{
		switch (numofSpeech)
		{
			case 1:
			panelDial_1.SetActive(false);
			timerOn = true; timercur = timer;
			break;
		
			case 2:
			panelDial_2.SetActive(false);
			timerOn = true; timercur = timer;
			break;
		}
	}
	
	public void NewDialog()
	{
		timerOn = false;
		numofSpeech++;
		
		switch (numofSpeech)
		{
			case 1:
			panelDial_1.SetActive(true); skipImage.SetActive(true);
			blabla.SetActive(true);
			break;
			
			case 2:
			panelDial_2.SetActive(true);
			break;
			
			case 3:
			camscript.cat = false;
			ggmove.notfree = false;
			camscript.limXmax = camXmax; camscript.limXmin = camXmin;
			camscript.limYmax = camYmax; camscript.limYmin = camYmin;
			ggmove.minX = ggXmin; ggmove.maxX = ggXmax;
			skipImage.SetActive(false);
			blabla.SetActive(false);
			animWi.SetInteger("state", 1);
			wiscr.state = 1;
			break;
		}
	}
	
	public void SkipDialog()
	{
		// Forcing step 2 makes DialogChange close panel 2 and restart the full timer, so the next
		// NewDialog is step 3, the fight.
		numofSpeech = 2;
		panelDial_1.SetActive(false); panelDial_2.SetActive(false);
		DialogChange();
	}
	
	void Update()
	{
		// Skip works only while the skip image is shown, and not once step 3 has hidden it.
		if (numofSpeech != 3 && Input.GetButtonDown("Fire3") && mainscr.stage == 6 && skipImage.activeInHierarchy == true)
		{
			SkipDialog();
		}
		
		if (timerOn == true)
		{
			if (timercur <= 0)
			{
				NewDialog();
			}
			else
			{
				timercur -= Time.deltaTime;
			}
		}
		else
		{
			// At step 3 DialogChange has no matching case, so Jump no longer does anything here.
			if (Input.GetButtonDown("Jump"))
			{
				DialogChange();
			}
		}
	}
}
