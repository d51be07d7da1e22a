/*
 * Exercises the pipe panel. Build adds a tagged main camera, a hero and a panel with one plain and
 * one long cell, then runs a frame that gives each cell its starting rotation. Cells react to the
 * mouse only while the panel is on, which the hero's trigger switches. The animation events
 * SetRotZero, SetRotOne and SetRotTwo decide whether a cell is ok, and all cells ok lights the
 * panel and raises the wall.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J38: the pipe panel (PanelTubes, Cell).</summary>
public class PipePanelTests : SceneTest
{
	PanelTubes panel;
	GameObject hero;

	Cell AddCell(bool looong)
	{
		Cell cell = Wire(New<Cell>("Cell"));
		cell.main = panel;
		cell.looong = looong;
		return cell;
	}

	void Build()
	{
		// The camera is there for the cursor check, where the cursor lands on the mouse position
		// (2,3).
		Add<Camera>(Obj("Main Camera")).gameObject.tag = "MainCamera";
		hero = Obj("Hero");
		Add<BoxCollider2D>(hero);
		panel = Wire(New<PanelTubes>("Panel"));
		panel.hunahpu = hero;
		panel.cells = new[] { AddCell(false), AddCell(true) };
		EngineHost.Frame();
	}

	[Fact]
	public void TurningEveryCellHomeOpensTheWall()
	{
		Build();
		Cell plain = panel.cells[0], longCell = panel.cells[1];
		// The starting rotation is never home: +90, +180 or −90.
		Assert.Contains(EngineHost.State(plain.anim), new[] { "Cell+90", "Cell+180", "Cell-90" });
		Assert.False(panel.curs.activeInHierarchy || panel.lights.activeInHierarchy);

		EngineHost.Trigger(panel.gameObject, hero);
		Assert.True(panel.panelOn && panel.curs.activeInHierarchy);
		Assert.Equal(-1f, panel.anim.GetFloat("state"));
		Assert.False(Cursor.visible);
		EngineHost.MouseButton(0, false, new Vector3(2, 3, 0));
		EngineHost.Frame();
		Assert.Equal(new Vector3(2, 3, 0), panel.curs.transform.position);

		EngineHost.Mouse(plain.gameObject, "Enter");
		Assert.True(plain.ps.isPlaying);
		EngineHost.Mouse(plain.gameObject, "Down");
		Assert.True(plain.anim.GetBool("right"));
		// A click plays cltuberot at volume 0.75; reaching home plays it again at 1.
		Assert.Contains(new KeyValuePair<AudioClip, float>(panel.cltuberot, 0.75f), EngineHost.Played(panel.source));
		EngineHost.Send(plain.gameObject, "SetRotZero");
		Assert.False(plain.anim.GetBool("right"));
		Assert.True(plain.ok);
		Assert.Contains(new KeyValuePair<AudioClip, float>(panel.cltuberot, 1f), EngineHost.Played(panel.source));
		Assert.False(panel.lights.activeInHierarchy);

		// The long cell becomes ok at SetRotTwo, a half turn. With both cells ok the lights come
		// on, the wall animator gets up and the source plays.
		EngineHost.Mouse(longCell.gameObject, "Down");
		EngineHost.Send(longCell.gameObject, "SetRotTwo");
		Assert.True(panel.lights.activeInHierarchy);
		Assert.True(panel.animWall.GetBool("up"));
		Assert.True(EngineHost.Playing(panel.source));

		EngineHost.Trigger(panel.gameObject, hero, "Exit");
		Assert.False(panel.panelOn || panel.curs.activeInHierarchy);
		Assert.True(Cursor.visible);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ClicksWhilePanelIsOffAreIgnored()
	{
		Build();
		Cell cell = panel.cells[0];
		EngineHost.Mouse(cell.gameObject, "Enter");
		EngineHost.Mouse(cell.gameObject, "Down");
		Assert.False(cell.ps.isPlaying);
		Assert.False(cell.anim.GetBool("right"));
		Assert.Empty(EngineHost.Played(panel.source));
	}

	[Fact]
	public void OnlyTheLongCellPassesAtHalfTurn()
	{
		Build();
		// The plain cell is not ok at a half turn, nor the long cell at one step; the long cell is
		// ok at zero too.
		EngineHost.Send(panel.cells[0].gameObject, "SetRotTwo");
		EngineHost.Send(panel.cells[1].gameObject, "SetRotOne");
		Assert.False(panel.cells[0].ok || panel.cells[1].ok);
		EngineHost.Send(panel.cells[1].gameObject, "SetRotZero");
		Assert.True(panel.cells[1].ok);
		Assert.False(panel.lights.activeInHierarchy);
		// Issue 18, find 11: turned on from a home rotation, a cell no longer counts as solved.
		EngineHost.Send(panel.cells[1].gameObject, "SetRotOne");
		EngineHost.Send(panel.cells[0].gameObject, "SetRotZero");
		Assert.False(panel.cells[1].ok);
		Assert.False(panel.lights.activeInHierarchy);
	}
}
