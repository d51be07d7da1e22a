/*
 * A puzzle tile that turns when clicked. On enable it clears ok and plays one of three starting
 * turn animations. While the PanelTubes panel is on, hovering plays particles, and a click plays
 * the rotation sound and sets the animator's "right" flag. The SetRot methods store the
 * quarter-turn index 0 to 3, clear that flag and run GoToCheck, which sets ok and calls main.Check
 * when the tile is aligned.
 */
using UnityEngine;

public class Cell : MonoBehaviour {
	public Animator anim;
	public PanelTubes main;
	public int numOfCell;
	public int _rotation;
	public ParticleSystem ps;
	public bool looong;
	public bool ok;

	void Awake() {

	}

	void OnEnable() {
		ok = false;
		// The integer Random.Range excludes its upper bound, so this yields 1, 2 or 3 and one turn
		// animation always plays.
		switch (Random.Range(1,4)) {
			case 1:
				anim.Play("Cell+90");
				break;
			case 2:
				anim.Play("Cell+180");
				break;
			case 3:
				anim.Play("Cell-90");
				break;
		}
	}
	void Update() {

	}
	public void OnMouseEnter() {
		if(main.panelOn) {
			ps.Play();
		}
	}
	public void OnMouseExit() {
		ps.Stop();
	}
	public void OnMouseDown() {
		if(main.panelOn) {
			main.RotationSound();
			anim.SetBool("right",true);
		}
	}
	public void SetRotZero() {
		_rotation = 0;
		anim.SetBool("right",false);
		GoToCheck();
	}	
	public void SetRotOne() {
		_rotation = 1;
		anim.SetBool("right",false);
		GoToCheck();
	}
	public void SetRotTwo() {
		_rotation = 2;
		anim.SetBool("right",false);
		GoToCheck();
	}	
	public void SetRotThre() {
		_rotation = 3;
		anim.SetBool("right",false);
		GoToCheck();
	}

	/// <summary>
	/// Long cells count as solved at rotation 0 or 2, others only at 0. Any other rotation clears
	/// ok.
	/// </summary>
	public void GoToCheck() {
		ok = false;
		if (!looong) {
			if (_rotation == 0) {
				ok = true;
				main.Check();	
			}
		} else if (_rotation == 0 || _rotation == 2) {
			ok = true;
			main.Check();
		}
	}
}
