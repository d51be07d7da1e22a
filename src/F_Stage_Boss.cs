/*
 * Runs the final boss stage as a step sequence in numofSpeech. A timer calls NewDialog when it
 * expires, and Jump calls DialogChange to close the open panel and restart the timer. Step 3 frees
 * the player and starts the boss; steps 4 to 8 show more panels and the mais object. Step 9 shows
 * the end panel, sets end and plays the Flowers animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class F_Stage_Boss : MonoBehaviour
{
	public F_Hell mainscr;
	public GameObject ggIndian, box, blabla;
	public Animator animatorGG;
	public GGMovement ggmove;
	public Camera2DFollow camscript;
	public Transform camXmin, camXmax, camYmin, camYmax;
	public Transform ggXmin, ggXmax;
	public Flag flagscr;
	public Transform ggStartPos;
	public SpriteRenderer fade;
	
	bool timerOn;
	public float timer;
	float timercur;
	
	public int numofSpeech;
	public GameObject panelDial_1, panelDial_2, panelDial_3, panelDial_4, panelDial_5, panelDial_6, panelEnd, skipImage;
	public Animator animAh, animMais, anim;
	public GameObject mais;
	public GameObject flagUI;
	public AhPuch ahScr;
	public bool end;
	
	public void Restart()
	{
		end = false;
		mais.SetActive(false);
		flagUI.SetActive(false);
		Aud.ToBossMucic();
		blabla.SetActive(false);
		panelEnd.SetActive(false);
		panelDial_1.SetActive(false); panelDial_2.SetActive(false); panelDial_3.SetActive(false); panelDial_4.SetActive(false); panelDial_5.SetActive(false); panelDial_6.SetActive(false); skipImage.SetActive(false);
		box.SetActive(false); box.SetActive(true);
		fade.color = Color.clear;
		
		if (mainscr.stage != 5)
		{
			ggIndian.transform.position = ggStartPos.position; ggmove.Sparcles();
		}
		
		ggmove.notfree = true;
		ggmove.SetVelocityZero();
		ggmove.dead = false;
		ggmove.health = 1;
		animatorGG.SetBool("dead", false);
		animatorGG.SetFloat("state", 0);
		
		camscript.limXmin = camXmin.position.x + 12.5f; camscript.limXmax = camXmax.position.x - 12.5f;
		camscript.limYmin = camYmin.position.y; camscript.limYmax = camYmax.position.y;
		camscript.deadfall = false; camscript.cat = false;
		// The camera sits 3 units up during the opening dialogue; step 3 raises it to 4.
		camscript.xshift = 0; camscript.yshift = 3; camscript.damping = 0.25f;
		ggmove.minX = ggXmin.position.x; ggmove.maxX = ggXmax.position.x;
		mainscr.stage = 6;
		flagscr.Restart();
		animAh.SetInteger("state", 0);
		ahScr.state = 0; 

		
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
			
			case 4:
			panelDial_3.SetActive(false);
			timerOn = true; timercur = timer;
			break;
			
			case 5:
			panelDial_4.SetActive(false);
			timerOn = true; timercur = timer;
			break;
			
			case 7:
			panelDial_5.SetActive(false);
			timerOn = true; timercur = timer;
			break;
			
			case 8:
			panelDial_6.SetActive(false);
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
			
			// Step 3 leaves the timer off and DialogChange has no case 3, so the sequence waits
			// for an outside NewDialog call, such as Mais.NewDi.
			case 3:
			camscript.cat = false;
			ggmove.notfree = false;
			camscript.limXmin = camXmin.position.x + 12.5f; camscript.limXmax = camXmax.position.x - 12.5f;
			camscript.limYmin = camYmin.position.y; camscript.limYmax = camYmax.position.y;
			camscript.xshift = 0; camscript.yshift = 4;
			ggmove.minX = ggXmin.position.x; ggmove.maxX = ggXmax.position.x;
			skipImage.SetActive(false);
			blabla.SetActive(false);
			animAh.SetInteger("state", 1);
			ahScr.state = 1;
			break;
			
			case 4:
			panelDial_3.SetActive(true);
			blabla.SetActive(true);
			break;
			
			case 5:
			panelDial_4.SetActive(true);
			blabla.SetActive(true);
			break;
			
			// Step 6 also stops with the timer off and no DialogChange case, and waits for the
			// next outside call.
			case 6:
			mais.SetActive(true);
			blabla.SetActive(false);
			break;
			
			case 7:
			panelDial_5.SetActive(true);
			blabla.SetActive(true);
			break;
			
			case 8:
			panelDial_6.SetActive(true);
			blabla.SetActive(true);
			break;
			
			// With skipImage shown again, Fire3 now reaches SkipDialog, where end makes it load
			// scene 0.
			case 9:
			panelEnd.SetActive(true); skipImage.SetActive(true);
			blabla.SetActive(false);
			end = true;
			anim.Play("Flowers");
			break;
		}
	}
	
	public void SkipDialog()
	{
		// Applies only while the boss is still in state 0. Forcing step 2 lets DialogChange close
		// panel 2 and restart the timer, so the next step is 3.
		if (ahScr.state == 0)
		{
			numofSpeech = 2;
			panelDial_1.SetActive(false); panelDial_2.SetActive(false);
			DialogChange();
		}
		if (end)
		{
			// Loads the scene at build index 0.
			Application.LoadLevel(0);
		}
	}
	
	void Update()
	{
		// Blocked at step 3 and only works while the skip image shows, which is at steps 1 and 2
		// and at step 9.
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
			if (Input.GetButtonDown("Jump"))
			{
				DialogChange();
			}
		}
	}
	
	/// <summary>
	/// Public hook that just calls the static Aud.Appear.
	/// </summary>
	public void Chpok()
	{
		Aud.Appear();
	}
}
