using UnityEngine;

namespace Game.Tests;

/// <summary>J40: the sliding power puzzle (Cell15, CellPoint, CellCell) on a 4x4 grid numbered 1-16 from the top left.</summary>
public class SlidingPowerTests : SceneTest
{
	Cell15 panel;
	GameObject hero;
	readonly CellPoint[] grid = new CellPoint[17];

	/// <summary>
	/// The seed decides which tile lands on which point: a first deal shows it, each tile then gets the type wanted at
	/// its point, and the panel deals again from the same order and seed.
	/// </summary>
	void Build(int seed, Dictionary<int, int> types)
	{
		hero = Obj("Hero");
		Add<BoxCollider2D>(hero);
		panel = Wire(New<Cell15>("Panel"));
		panel.hunahpu = hero;
		for (int n = 1; n <= 16; n++)
		{
			CellPoint p = Wire(New<CellPoint>("Point" + n, panel.gameObject));
			p.transform.position = new Vector3((n - 1) % 4 * 2, -(n - 1) / 4 * 2, 0);
			p.numOfPoint = n;
			p.mainscr = panel;
			grid[n] = p;
		}
		for (int n = 1; n <= 16; n++)
		{
			if ((n - 1) % 4 > 0) grid[n].scrleft = grid[n - 1];
			if ((n - 1) % 4 < 3) grid[n].scrright = grid[n + 1];
			if (n > 4) grid[n].scrup = grid[n - 4];
			if (n < 13) grid[n].scrdown = grid[n + 4];
		}
		panel.cellPoint13 = grid[13];
		panel.cells = Enumerable.Range(0, 15).Select(i => New<CellCell>("Tile" + i, panel.gameObject)).ToArray();
		panel.points = grid.Skip(1).ToArray();
		EngineHost.Seed(seed);
		EngineHost.Load();
		for (int i = 0; i < 15; i++) panel.cells[i].cellnum = types.GetValueOrDefault(panel.points[i].numOfPoint);
		panel.gameObject.SetActive(false);
		panel.points = grid.Skip(1).ToArray();
		EngineHost.Seed(seed);
		panel.gameObject.SetActive(true);
	}

	int ShutDowns => EngineHost.Played(panel.source).Count(p => p.Key == panel.clShutDown);

	[Fact]
	public void SlidingTheLastTileOntoThePathCutsTheCoinLightning()
	{
		// Seed 10 leaves the gap at point 5: 13 left-up, 9 up-down, [5], 1 right-down, 2 left-right, 3 left-up; 6 up-down.
		Build(10, new Dictionary<int, int> { [13] = 4, [9] = 6, [6] = 6, [1] = 2, [2] = 5, [3] = 4 });
		Assert.True(grid[5].empty);
		Assert.Null(grid[5].curcell);
		Assert.Equal(grid[1].transform.position, grid[1].curcell.transform.position);
		Assert.True(panel.lightningCoin.activeInHierarchy && panel.lightningExit.activeInHierarchy);
		Assert.True(grid[9].fired);
		Assert.False(grid[1].fired);

		EngineHost.Trigger(panel.gameObject, hero);
		Assert.True(panel.panelOn && panel.curs.activeInHierarchy);
		Assert.Equal(-1f, panel.anim.GetFloat("state"));
		CellCell tile = grid[6].curcell;
		EngineHost.Mouse(grid[6].gameObject, "Down");
		Assert.Equal(grid[5].transform.position, tile.transform.position);
		Assert.Same(tile, grid[5].curcell);
		Assert.True(grid[6].empty && !grid[5].empty);
		Assert.Equal(6, grid[5].numOfCell);
		Assert.Contains(new KeyValuePair<AudioClip, float>(panel.clClick, 0.5f), EngineHost.Played(panel.source));
		Assert.True(grid[1].fired && grid[2].fired);
		Assert.False(panel.lightningCoin.activeInHierarchy);
		Assert.Equal(1, ShutDowns);
		Assert.True(panel.lightningExit.activeInHierarchy);
		Assert.Empty(EngineHost.Errors);
	}

	// Issue 18, finds 17 and 1: power turns from 10 down into 14 though the powered 13 beside 14 faces away, and the
	// checks going back and forth between the powered 10 and 14 end.
	[Fact]
	public void PowerFollowsTheTileAboveWhenThePoweredTileBesideFacesAway()
	{
		// Seed 10 leaves the gap at point 5: 13 left-up, 9 right-down, 10 left-down, 14 up-right, 15 and 16 left-right.
		Build(10, new Dictionary<int, int> { [13] = 4, [9] = 2, [10] = 3, [14] = 1, [15] = 5, [16] = 5 });
		EngineHost.Trigger(panel.gameObject, hero);
		EngineHost.Mouse(grid[1].gameObject, "Down");
		Assert.True(grid[5].curcell != null && grid[1].empty);
		Assert.True(grid[14].fired && grid[15].fired);
		Assert.False(panel.lightningExit.activeInHierarchy);
	}

	[Fact]
	public void TileAwayFromTheGapOrWithThePanelOffStays()
	{
		Build(10, new Dictionary<int, int>());
		CellCell tile = grid[6].curcell;
		EngineHost.Mouse(grid[6].gameObject, "Down");
		Assert.Same(tile, grid[6].curcell);
		EngineHost.Trigger(panel.gameObject, hero);
		tile = grid[16].curcell;
		EngineHost.Mouse(grid[16].gameObject, "Down");
		Assert.Same(tile, grid[16].curcell);
		Assert.Equal(grid[16].transform.position, tile.transform.position);
		Assert.True(grid[5].empty);
		Assert.Empty(EngineHost.Played(panel.source));
	}

	[Fact]
	public void StraightDroppedIntoTheBottomRowCutsTheExitLightning()
	{
		// Seed 11 leaves the gap at point 14, under the straight at 10.
		Build(11, new Dictionary<int, int> { [13] = 5, [10] = 5, [15] = 5, [16] = 5 });
		Assert.True(panel.lightningExit.activeInHierarchy);
		EngineHost.Trigger(panel.gameObject, hero);
		EngineHost.Mouse(grid[10].gameObject, "Down");
		Assert.True(grid[10].empty);
		Assert.True(grid[15].fired);
		Assert.False(panel.lightningExit.activeInHierarchy);
		Assert.True(panel.lightningCoin.activeInHierarchy);
		Assert.Equal(1, ShutDowns);
	}
}
