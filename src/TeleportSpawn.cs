/*
 * Runs a launch-and-land cycle. After a countdown, flyTeleport is launched sideways. When
 * TeleportFly reports a layer 8 contact, WaveChange drops the next gobject entry at the fly's
 * position and re-arms the countdown. The on flag gates the cycle: ShootFlyTeleport clears it so
 * one fly is in the air at a time, and WaveChange sets it again for waves 1 to 12.
 */
using UnityEngine;

public class TeleportSpawn : MonoBehaviour
{
	public GameObject flyTeleport;
	public GameObject[] gobject;
	public Rigidbody2D rbfly;
	private int num;
	private int wave;
	public float timer;
	public float forceflyMin;
	public float forceflyMax;
	private float _timer;
	private bool on;

	void OnEnable()
	{
		wave = 0;
		// The first launch comes 0.5 to 1.5 seconds after enabling; later gaps are derived from
		// timer.
		_timer = Random.Range(0.5f, 1.5f);
		on = true;
		flyTeleport.SetActive(false);
		// Null entries are skipped; every other entry is hidden and returned to its parent's
		// origin.
		foreach (GameObject go in gobject)
		{
			if (go != null)
			{
				go.SetActive(false);
				go.transform.localPosition = Vector2.zero;
			}
		}
	}

	void Update()
	{
		if (on)
		{
			// The countdown runs only while on is true, so the delay chosen at launch starts
			// counting after the fly lands.
			if (_timer <= 0) ShootFlyTeleport();
			else _timer -= Time.deltaTime;
		}
	}

	public void ShootFlyTeleport()
	{
		flyTeleport.transform.localPosition = Vector2.zero;
		flyTeleport.SetActive(true);
		rbfly.AddForce(new Vector2(Random.Range(forceflyMin, forceflyMax), 0));
		// The next delay is timer plus or minus one second; with timer 3 it falls between 2 and 4.
		_timer = Random.Range(timer - 1, timer + 1);
		Aud.TeleportInst2Stage(1f);
		on = false;
	}

	public void WaveChange()
	{
		wave++;
		// Wave n places gobject[n - 1], so gobject needs at least 13 entries to reach the last
		// wave; any wave past 13 matches no case and changes nothing.
		switch (wave)
		{
			case 1:
				gobject[0].transform.position = flyTeleport.transform.position;
				gobject[0].SetActive(true);
				flyTeleport.SetActive(false);
				on = true;
				break;
			case 2:
				gobject[1].transform.position = flyTeleport.transform.position;
				gobject[1].SetActive(true);
				flyTeleport.SetActive(false);
				on = true;
				break;
			case 3:
				gobject[2].transform.position = flyTeleport.transform.position;
				gobject[2].SetActive(true);
				flyTeleport.SetActive(false);
				on = true;
				break;
			case 4:
				gobject[3].transform.position = flyTeleport.transform.position;
				gobject[3].SetActive(true);
				flyTeleport.SetActive(false);
				on = true;
				break;
			case 5:
				gobject[4].transform.position = flyTeleport.transform.position;
				gobject[4].SetActive(true);
				flyTeleport.SetActive(false);
				on = true;
				break;
			case 6:
				gobject[5].transform.position = flyTeleport.transform.position;
				gobject[5].SetActive(true);
				flyTeleport.SetActive(false);
				on = true;
				break;
			case 7:
				gobject[6].transform.position = flyTeleport.transform.position;
				gobject[6].SetActive(true);
				flyTeleport.SetActive(false);
				on = true;
				break;
			case 8:
				gobject[7].transform.position = flyTeleport.transform.position;
				gobject[7].SetActive(true);
				flyTeleport.SetActive(false);
				on = true;
				break;
			case 9:
				gobject[8].transform.position = flyTeleport.transform.position;
				gobject[8].SetActive(true);
				flyTeleport.SetActive(false);
				on = true;
				break;
			case 10:
				gobject[9].transform.position = flyTeleport.transform.position;
				gobject[9].SetActive(true);
				flyTeleport.SetActive(false);
				on = true;
				break;
			case 11:
				gobject[10].transform.position = flyTeleport.transform.position;
				gobject[10].SetActive(true);
				flyTeleport.SetActive(false);
				on = true;
				break;
			case 12:
				gobject[11].transform.position = flyTeleport.transform.position;
				gobject[11].SetActive(true);
				flyTeleport.SetActive(false);
				on = true;
				break;
			case 13:
				gobject[12].transform.position = flyTeleport.transform.position;
				gobject[12].SetActive(true);
				flyTeleport.SetActive(false);
				// Wave 13 leaves on false, so no further fly is launched.
				on = false;
				break;

		}
	}
}
