/*
 * One tile of the head puzzle, holding at most one head in curheadscript. Pushing the button moves
 * a "right"-tagged head to right1 if that tile is free, or else to right2. A "left"-tagged head
 * goes to left1, or else to left2. The head reference passes to the target tile, and
 * HeadPuzzleMain checks the layout. With no head, or no free target, only the button animation and
 * click play.
 */
using UnityEngine;

public class HeadPuzzleFloor : MonoBehaviour
{
	public Animator anim;
	public HeadPuzzleHeadMove curheadscript;
	public HeadPuzzleHeadMove startheadscript;

	public HeadPuzzleFloor left2florscr;
	public HeadPuzzleFloor left1florscr;
	public HeadPuzzleFloor right1florscr;
	public HeadPuzzleFloor right2florscr;

	public float left2dist;
	public float left1dist;
	public float right2dist;
	public float right1dist;

	public HeadPuzzleMain mainscr;
	public AudioSource source;
	public AudioClip clButton;
	public AudioClip clHeadJump;

	public void Awake()
	{
		if (left2florscr != null)
		{
			// Offsets are x distances from this tile and are passed to Move. A tile at x=2 with
			// right1 at x=5 gives right1dist = 3.
			left2dist = left2florscr.gameObject.transform.position.x - transform.position.x;
		}
		if (left1florscr != null)
		{
			left1dist = left1florscr.gameObject.transform.position.x - transform.position.x;
		}
		if (right2florscr != null)
		{
			right2dist = right2florscr.gameObject.transform.position.x - transform.position.x;
		}
		if (right1florscr != null)
		{
			right1dist = right1florscr.gameObject.transform.position.x - transform.position.x;
		}

	}

	public void OnEnable()
	{
		curheadscript = startheadscript;
		anim.Play("HeadPuzzleButton");
	}

	public void PushTheButton()
	{
		if (curheadscript != null)
		{
			anim.Play("HeadPuzzleButton");
			source.PlayOneShot(clButton);
			if (curheadscript.gameObject.tag == "right")
			{
				if (right1florscr != null && right1florscr.curheadscript == null)
				{

					curheadscript.Move(right1dist);
					right1florscr.curheadscript = curheadscript;
					// Clearing this keeps each head owned by a single tile, so this tile can take
					// another head later.
					curheadscript = null;
					source.PlayOneShot(clHeadJump);
					mainscr.Check();
				}
				else if (right2florscr != null && right2florscr.curheadscript == null)
				{
					curheadscript.Move(right2dist);
					right2florscr.curheadscript = curheadscript;
					curheadscript = null;
					source.PlayOneShot(clHeadJump);
					mainscr.Check();
				}
			}
			else if (curheadscript.gameObject.tag == "left")
			{
				if (left1florscr != null && left1florscr.curheadscript == null)
				{
					curheadscript.Move(left1dist);
					left1florscr.curheadscript = curheadscript;
					curheadscript = null;
					source.PlayOneShot(clHeadJump);
					mainscr.Check();
				}
				else if (left2florscr != null && left2florscr.curheadscript == null)
				{
					curheadscript.Move(left2dist);
					left2florscr.curheadscript = curheadscript;
					curheadscript = null;
					source.PlayOneShot(clHeadJump);
					mainscr.Check();
				}
			}
		}
	}
}
