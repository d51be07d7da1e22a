/*
 * Runs the winter boss stage as a numbered sequence held in numofSpeech. Restart levels both
 * platforms, resets the player, camera, flag and boss, and starts the timer; each time it expires,
 * NewDialog stops it and advances one step. Steps 1 to 4 show a panel that Jump closes through
 * DialogChange, which restarts the timer. Step 5 starts the fight and tilts the platforms; steps 6
 * and 7 close the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class E_Stage_Boss : MonoBehaviour
{
	public E_Winter mainscr;
	public GameObject ggIndian, box, blabla;
	public Animator animatorGG;
	public GGMovement ggmove;
	public Camera2DFollow camscript;
	public float camXmin, camXmax, camYmin, camYmax;
	public float ggXmin, ggXmax;
	public Flag flagscr;
	public Vector2 ggStartPos;
	public SpriteRenderer fade;
	
	public bool timerOn;
	public float timer;
	float timercur;
	
	public int numofSpeech;
	public GameObject panelDial_1, panelDial_2, panelDial_3, panelDial_4, panelDial_5, skipImage;
	public Animator animTez;
	public GameObject flagUI;
	public Tez tezScr;
	public GameObject rotPlat1, rotPlat2;
	public ParticleSystem par1, par2, flakes1, flakes2;
	
	public void Restart()
	{
		// Undoes the 17 degree tilts applied at step 5.
		rotPlat1.transform.rotation = Quaternion.identity; 
		rotPlat2.transform.rotation = Quaternion.identity;
		flagUI.SetActive(false);
		Aud.ToBossMucic();
		blabla.SetActive(false);
		panelDial_1.SetActive(false); panelDial_2.SetActive(false); panelDial_3.SetActive(false); panelDial_4.SetActive(false); panelDial_5.SetActive(false); skipImage.SetActive(false);
		box.SetActive(false); box.SetActive(true);
		fade.color = Color.clear;
		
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
		camscript.xshift = 1; camscript.yshift = 4; camscript.damping = 0.25f;
		ggmove.minX = ggXmin; ggmove.maxX = ggXmax;
		mainscr.stage = 6;
		flagscr.Restart();
		animTez.SetInteger("state", 0);
		tezScr.state = 0;

		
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
			
			case 3:
			panelDial_3.SetActive(false);
			timerOn = true; timercur = timer;
			break;
			
			case 4:
			panelDial_4.SetActive(false);
			timerOn = true; timercur = timer;
			break;
			
			case 6:
			panelDial_5.SetActive(false);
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
			panelDial_3.SetActive(true);
			break;
			
			case 4:
			panelDial_4.SetActive(true);
			break;
			
			// Step 5 leaves the timer off and DialogChange has no case 5, so this class does not
			// move on by itself; step 6 needs another NewDialog call.
			case 5:
			camscript.cat = false;
			ggmove.notfree = false;
			camscript.limXmax = camXmax; camscript.limXmin = camXmin;
			camscript.limYmax = camYmax; camscript.limYmin = camYmin;
			ggmove.minX = ggXmin; ggmove.maxX = ggXmax;
			skipImage.SetActive(false);
			blabla.SetActive(false);
			animTez.SetInteger("state", 1);
			tezScr.state = 1;
			Aud.EndPlatformFalling();
			// Tilts the two platforms 17 degrees in opposite directions.
			rotPlat1.transform.rotation = Quaternion.Euler(0f, 0f, -17);
			rotPlat2.transform.rotation = Quaternion.Euler(0f, 0f, 17);
			par1.Play(); par2.Play();
			flakes1.Play(); flakes2.Play();
			break;
			
			case 6:
			panelDial_5.SetActive(true); skipImage.SetActive(true);
			blabla.SetActive(true);
			break;
			
			// Step 7 also leaves the timer off with no DialogChange case, so Jump does nothing
			// more from here.
			case 7:
			animTez.SetInteger("state", 5);
			skipImage.SetActive(false);
			blabla.SetActive(false);
			break;
		}
	}
	
	public void SkipDialog()
	{
		// From steps 0 to 4, jumping to 4 makes DialogChange close panel 4 and restart the timer,
		// so the next step is 5, the fight. At step 6 the second branch instead closes panel 5 and
		// leads to 7. After the first branch numofSpeech is 4, so the second cannot also run.
		if (numofSpeech == 0 || numofSpeech == 1 || numofSpeech == 2 || numofSpeech == 3 || numofSpeech == 4)
		{
			numofSpeech = 4;
			panelDial_1.SetActive(false); panelDial_2.SetActive(false); panelDial_3.SetActive(false); panelDial_4.SetActive(false);
			DialogChange();
		}
		if (numofSpeech == 6)
		{
			panelDial_5.SetActive(false);
			DialogChange();
		}
	}
	
	void Update()
	{
		// Skipping is refused during step 5 and needs the skip image, which is shown only from
		// step 1 to 4 and at step 6.
		if (numofSpeech != 5 && Input.GetButtonDown("Fire3") && mainscr.stage == 6 && skipImage.activeInHierarchy == true)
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
}
