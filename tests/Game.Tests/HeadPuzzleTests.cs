/*
 * Drives the head puzzle through a seven-floor scene and checks where heads land, which sounds
 * play and whether the door opens. Build gives each floor links to its neighbours up to two steps
 * away and hands all floors to the main script, so it must run before any Press. Press fires the
 * floor's button trigger with the hero and then runs 1.6 seconds of game time, so the moved head
 * finishes its move before the next press or assertion.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J44: the head puzzle (HeadPuzzleMain, HeadPuzzleFloor, HeadPuzzleHeadMove, HeadPuzzleButtonColliderAds).</summary>
public class HeadPuzzleTests : SceneTest
{
	HeadPuzzleMain main;
	HeadPuzzleFloor[] floors;
	HeadPuzzleButtonColliderAds[] buttons;
	/// <summary>
	/// heads[3] stays null because floor 3 starts empty.
	/// </summary>
	HeadPuzzleHeadMove[] heads;
	GameObject hero;

	/// <summary>Seven floors 3 units apart: heads tagged "right" on floors 0-2, floor 3 empty, "left" heads on 4-6.</summary>
	void Build()
	{
		Aud aud = BuildAud();
		hero = Obj("Hero");
		hero.tag = "Player";
		Add<BoxCollider2D>(hero);
		main = Wire(New<HeadPuzzleMain>("Main"));
		floors = new HeadPuzzleFloor[7];
		buttons = new HeadPuzzleButtonColliderAds[7];
		heads = new HeadPuzzleHeadMove[7];
		for (int i = 0; i < 7; i++)
		{
			floors[i] = Wire(Add<HeadPuzzleFloor>(Obj("Floor" + i, 3 * i, 0)));
			floors[i].mainscr = main;
			buttons[i] = Wire(New<HeadPuzzleButtonColliderAds>("Button" + i));
			buttons[i].headPuzzleFloor = floors[i];
			// Floor 3 gets a button but no head, which leaves the single gap that heads can jump
			// into.
			if (i == 3) continue;
			heads[i] = Wire(New<HeadPuzzleHeadMove>("Head" + i));
			heads[i].gameObject.tag = i < 3 ? "right" : "left";
			heads[i].mainGO.transform.position = new Vector3(3 * i, 1, 0);
			heads[i].speed = 5;
			floors[i].startheadscript = heads[i];
		}
		for (int i = 0; i < 7; i++)
		{
			// Links stop at the row ends, so floor 0 has no left links and floor 6 has no right
			// links, and floors 1 and 5 have only one link on their outer side.
			if (i >= 2) floors[i].left2florscr = floors[i - 2];
			if (i >= 1) floors[i].left1florscr = floors[i - 1];
			if (i <= 5) floors[i].right1florscr = floors[i + 1];
			if (i <= 4) floors[i].right2florscr = floors[i + 2];
		}
		main.florscrs = floors;
		EngineHost.Frame();
	}

	void Press(int floor)
	{
		EngineHost.Trigger(buttons[floor].gameObject, hero);
		// The wait lets the head reach its new floor before the caller reads positions.
		EngineHost.Run(1.6f);
	}

	/// <summary>
	/// Played returns key-value entries keyed by clip, so this counts how often that clip played on
	/// the floor's source.
	/// </summary>
	int Count(HeadPuzzleFloor f, AudioClip clip) => EngineHost.Played(f.source).Count(p => p.Key == clip);

	[Fact]
	public void FifteenPressesSwapTheHeadsAndOpenTheDoor()
	{
		Build();
		Assert.True(main.shut.activeInHierarchy && !main.open.activeInHierarchy);
		// The distances come from floor x positions: floor 2 is at 6 and floor 0 at 0, so
		// left2dist is 0 - 6 = -6, and floor 3 at 9 gives right1dist 9 - 6 = 3.
		Assert.Equal(-6f, floors[2].left2dist);
		Assert.Equal(3f, floors[2].right1dist);

		// Floor 2's head jumps two floors to the empty floor 3 at x 9, passing ownership from
		// floors[2] to floors[3].
		Press(2);
		Assert.Same(heads[2], floors[3].curheadscript);
		Assert.Null(floors[2].curheadscript);
		Assert.Equal(9f, heads[2].mainGO.transform.position.x, 2);
		Assert.Equal("HeadPuzzle", EngineHost.State(heads[2].anim));
		Assert.Equal(1, Count(floors[2], floors[2].clButton));
		Assert.Equal(1, Count(floors[2], floors[2].clHeadJump));
		EngineHost.Send(heads[2].gameObject, "PSplay");
		Assert.True(heads[2].ps.isPlaying);
		Assert.Contains(Aud._stonecollis, Clips(Aud.s_other));

		// These thirteen presses and the final Press(3) make fifteen; the door must still be shut
		// after the thirteenth.
		foreach (int f in new[] { 4, 5, 3, 1, 0, 2, 4, 6, 5, 3, 1, 2, 4 }) Press(f);
		Assert.False(main.open.activeInHierarchy);
		Press(3);
		Assert.True(main.open.activeInHierarchy && !main.shut.activeInHierarchy);
		Assert.True(EngineHost.Playing(main.source));
		for (int i = 0; i < 7; i++)
			if (i != 3) Assert.Equal(3 * i, floors[i].curheadscript.mainGO.transform.position.x, 2);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void EmptyOrBlockedFloorsMoveNothing()
	{
		Build();
		// The empty floor plays nothing, not even its button clip.
		Press(3);
		Assert.Empty(EngineHost.Played(floors[3].source));
		// Floor 0's head has no free floor to reach, so the button clip plays but no jump happens
		// and the head stays at x 0.
		Press(0);
		Assert.Equal(1, Count(floors[0], floors[0].clButton));
		Assert.Equal(0, Count(floors[0], floors[0].clHeadJump));
		Assert.Same(heads[0], floors[0].curheadscript);
		Assert.Equal(0f, heads[0].mainGO.transform.position.x);
		Assert.True(main.shut.activeInHierarchy);
	}
}
