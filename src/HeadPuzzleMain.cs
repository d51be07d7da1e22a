/*
 * Runs after each head move. It swaps shut for open and plays the sound once tile 3 is empty,
 * tiles 0 to 2 hold "left" heads and tiles 4 to 6 hold "right" heads. florscrs needs at least
 * seven entries.
 */
using UnityEngine;

public class HeadPuzzleMain : MonoBehaviour
{
	public HeadPuzzleFloor[] florscrs;
	public GameObject shut;
	public GameObject open;
	public AudioSource source;

	void OnEnable()
	{
		shut.SetActive(true);
		open.SetActive(false);
	}

	public void Check()
	{
		if (florscrs[3].curheadscript == null
			&& florscrs[0].curheadscript.gameObject.tag == "left"
			&& florscrs[1].curheadscript.gameObject.tag == "left"
			&& florscrs[2].curheadscript.gameObject.tag == "left"
			&& florscrs[4].curheadscript.gameObject.tag == "right"
			&& florscrs[5].curheadscript.gameObject.tag == "right"
			&& florscrs[6].curheadscript.gameObject.tag == "right")
		{
			source.Play();
			shut.SetActive(false);
			open.SetActive(true);
		}
	}
}
