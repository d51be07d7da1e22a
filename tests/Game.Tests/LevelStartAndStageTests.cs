/*
 * Tests for starting a level and moving between its stages: a menu button loads scene 2, where
 * LevelManager turns on the chosen MainLevel and background and that level puts the hero at the
 * chosen stage with its camera and movement limits. Within a stage, coins and beaten enemies count
 * down on the Flag; once both reach zero the flag sends the hero walking right, requests an
 * interstitial unless nOaD is set, and enables the next stage's StopTrig, which hides the old
 * stage and hands control back. The fields hold the pieces BuildLevel and BuildStages make, so the
 * tests read them after building.
 */
using AppodealAds.Unity.Api;
using UnityEngine;

namespace Game.Tests;

/// <summary>
/// J4: starting a level (MenuButtonLevel.OnMouseDown -> MenuManager.PlayGame -> scene 2 -> LevelManager -> MainLevel -> Stage).
/// J6: stage progression (Flag, Coins, MinusEnemy, Flag.NextStage, StopTrig, Stage, ADhunahpu).
/// </summary>
public class LevelStartAndStageTests : SceneTest
{
	/// <summary>
	/// Shared between the builders and the tests; each test rebuilds them.
	/// </summary>
	GGMovement gg;
	Flag flag;
	Aud aud;
	MainLevel level;
	Coins[] coins;

	/// <summary>A level of two stages, stage 0 shown: each its Stage, Flag and markers, stage 1 one hundred units on.</summary>
	MainLevel BuildLevel(GameObject parent = null)
	{
		aud = BuildAud();
		gg = BuildHero(3, 0);
		gg.goTotem = null; // Wire gave it an object; a scene starts with no totem reached.
		MainLevel main = Wire(New<MainLevel>("Level", parent));
		main.scrGG = gg;
		main.scrUI = Wire(New<UIscript>("UI"));
		main.stages = new GameObject[2];
		main.scripts = new Stage[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject root = main.stages[i] = Obj("stage" + i, main.gameObject);
			// Only stage 0 starts shown; stage 1 waits to be switched to.
			root.SetActive(i == 0);
			Stage s = main.scripts[i] = Add<Stage>(root);
			s.stage = i;
			s.mainscr = main;
			s.ggIndian = gg.gameObject;
			s.animatorGG = gg.anim;
			s.ggmove = gg;
			s.camscript = gg.cameraScript;
			s.scrHint = New<Hint>("Hint" + i);
			s.scrHint.hints = new[] { Obj("hint" + i) };
			Flag f = s.flagscr = New<Flag>("Flag" + i, root);
			f.coins = 2;
			f.enemies = 1;
			f.ggGo = 1;
			f.ggscr = gg;
			f.camscr = gg.cameraScript;
			Wire(s);
			Wire(f);
			// For stage 1, x is 100, so the markers sit at camera x 90 to 160, hero x 92 to 170
			// and start (105, 2), which the first test checks against the camera and hero limits.
			float x = 100 * i;
			s.camXmin.position = new Vector3(x - 10, 0, 0);
			s.camXmax.position = new Vector3(x + 60, 0, 0);
			s.camYmax.position = new Vector3(0, 30, 0);
			s.ggXmin.position = new Vector3(x - 8, 0, 0);
			s.ggXmax.position = new Vector3(x + 70, 0, 0);
			s.ggStartPos.position = new Vector3(x + 5, 2, 0);
		}
		flag = main.scripts[0].flagscr;
		// Only stage 0's flag knows a next stage; stage 1 is the last.
		flag.nextStage = main.stages[1];
		return main;
	}

	[Fact]
	public void ClickedLevelButtonLoadsSceneTwoWhichStartsThatLevelAndStage()
	{
		MenuManager menu = Wire(New<MenuManager>("Menu"));
		MenuButtonLevel button = Wire(New<MenuButtonLevel>("Button21"));
		button.lev = 2;
		button.stage = 1;
		button.scr = menu;
		EngineHost.Frame();
		// The click fades to black after about a second and loads scene 2 once about a second
		// later.
		EngineHost.Mouse(button.gameObject, "Down");
		EngineHost.Run(1.1f);
		Assert.True(menu.fadeToBlackPanel.activeInHierarchy);
		EngineHost.Run(1f);
		Assert.Equal(new[] { 2 }, EngineHost.Scenes);
		// The menu objects are switched off so they take no part in the scene-2 half.
		menu.gameObject.SetActive(false);
		button.gameObject.SetActive(false);

		// Scene 2, built with LevelStatic as the menu left it.
		LevelManager manager = New<LevelManager>("LevelManager");
		GameObject levels = Obj("Levels");
		foreach (string f in new[] { "lev1", "lev2", "lev3", "lev4", "lev5", "lev6" })
		{
			// Only lev2 is built in full; the six level fields are filled by name through
			// reflection.
			MainLevel level = f == "lev2" ? BuildLevel(levels) : New<MainLevel>(f, levels);
			level.gameObject.SetActive(false);
			typeof(LevelManager).GetField(f).SetValue(manager, level);
		}
		Wire(manager);
		manager.backDay.SetActive(false);
		manager.backEvening.SetActive(false);
		manager.backNight.SetActive(false);
		// Health starts at 2 so the level start is seen to set it to 1.
		gg.health = 2;
		EngineHost.Frame();

		Stage stage = manager.lev2.scripts[1];
		// Level 2 is expected to use the evening background and no other.
		Assert.True(manager.lev2.gameObject.activeInHierarchy && manager.backEvening.activeInHierarchy);
		Assert.False(manager.lev1.gameObject.activeInHierarchy || manager.backDay.activeInHierarchy || manager.backNight.activeInHierarchy);
		Assert.Equal(1, manager.lev2.stage);
		Assert.True(manager.lev2.stages[1].activeInHierarchy);
		Assert.False(manager.lev2.stages[0].activeInHierarchy);
		Assert.Equal((105f, 2f), (gg.transform.position.x, gg.transform.position.y));
		Camera2DFollow cam = gg.cameraScript;
		// The camera limits of 109.5 to 140.5 come from the stage's camera markers at 90 and 160,
		// while the hero's 92 and 170 copy its markers.
		Assert.Equal(new[] { 109.5f, 140.5f, 0f, 30f }, new[] { cam.limXmin, cam.limXmax, cam.limYmin, cam.limYmax });
		Assert.Equal(92f, gg.minX);
		Assert.Equal(170f, gg.maxX);
		Assert.Equal(0f, gg.anim.GetFloat("state"));
		Assert.Equal(1, gg.health);
		Assert.True(gg.gameObject.activeInHierarchy);
		// The flag's counters start from its coins and enemies, and the label shows the coin
		// count.
		Assert.Equal(2, stage.flagscr.curcoins);
		Assert.Equal(1, stage.flagscr.curenemies);
		Assert.Equal("2", EngineHost.Text(stage.flagscr.coinsLabel));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LevelOutsideOneToSixActivatesNothing()
	{
		// A level number of 7 falls outside the six fields, so no level and no background should
		// be switched on.
		LevelStatic.level = 7;
		LevelManager manager = New<LevelManager>("LevelManager");
		foreach (string f in new[] { "lev1", "lev2", "lev3", "lev4", "lev5", "lev6" })
		{
			MainLevel level = New<MainLevel>(f);
			level.gameObject.SetActive(false);
			typeof(LevelManager).GetField(f).SetValue(manager, level);
		}
		Wire(manager);
		foreach (GameObject back in new[] { manager.backDay, manager.backEvening, manager.backNight }) back.SetActive(false);
		EngineHost.Frame();

		Assert.DoesNotContain(new[] { manager.lev1, manager.lev2, manager.lev3, manager.lev4, manager.lev5, manager.lev6 }, l => EngineHost.ActiveSelf(l.gameObject));
		Assert.False(EngineHost.ActiveSelf(manager.backDay) || EngineHost.ActiveSelf(manager.backEvening) || EngineHost.ActiveSelf(manager.backNight));
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>The level with two coins on stage 0 and the StopTrig of stage 1, started at stage 0.</summary>
	StopTrig BuildStages()
	{
		MainLevel main = level = BuildLevel();
		coins = new Coins[2];
		for (int i = 0; i < 2; i++)
		{
			coins[i] = Wire(New<Coins>("Coin" + i, main.stages[0]));
			coins[i].flagscr = flag;
		}
		StopTrig stop = New<StopTrig>("StopTrig", main.stages[1]);
		stop.ggmove = gg;
		stop.stage = main.scripts[1];
		stop.previousStage = main.stages[0];
		// One frame runs the start-up code before the tests trigger anything.
		EngineHost.Frame();
		return stop;
	}

	[Fact]
	public void ClearedFlagSendsTheHeroOnAndTheStopTriggerStartsTheNextStage()
	{
		StopTrig stop = BuildStages();
		// Each coin takes the label down by one, but the flag is only ready once the enemy is
		// beaten too.
		EngineHost.Trigger(coins[0].gameObject, gg.gameObject);
		Assert.Equal("1", EngineHost.Text(flag.coinsLabel));
		EngineHost.Trigger(coins[1].gameObject, gg.gameObject);
		Assert.Equal("0", EngineHost.Text(flag.coinsLabel));
		Assert.False(flag.ready);
		flag.MinusEnemy();
		Assert.Equal("0", EngineHost.Text(flag.enemiesLabel));
		Assert.True(flag.ready && flag.uiFlag.activeInHierarchy);
		Assert.Contains(aud.flagsparcles, Clips(aud.other));
		Assert.Equal(new[] { aud.readyflag }, Clips(aud.gg));

		EngineHost.Trigger(flag.gameObject, gg.gameObject);
		// Reaching the ready flag requests one interstitial and starts the walk: stop trigger
		// enabled, camera cat set, hero not free and moving right.
		Assert.Equal(new[] { Appodeal.INTERSTITIAL }, Appodeal.Requests);
		Assert.True(flag.anim.GetBool("clear"));
		Assert.True(stop.gameObject.activeInHierarchy);
		Assert.True(gg.cameraScript.cat);
		Assert.True(gg.notfree && gg.movin);
		Assert.Equal(1, gg.goright);

		EngineHost.Frame();
		// The stop trigger hides the old flag, switches the level to stage 1, applies its camera
		// and hero limits and frees the hero.
		EngineHost.Trigger(stop.gameObject, gg.gameObject);
		Assert.False(flag.gameObject.activeInHierarchy);
		Assert.Equal(1, level.stage);
		Assert.Equal(109.5f, gg.cameraScript.limXmin);
		Assert.False(gg.cameraScript.cat);
		Assert.Equal(92f, gg.minX);
		Assert.False(gg.notfree || gg.movin);
		Assert.Equal(0, gg.goright);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TakenCoinCountsOnceAndFlagAndStopWaitForTheirTurn()
	{
		StopTrig stop = BuildStages();
		EngineHost.Trigger(coins[0].gameObject, gg.gameObject);
		// Triggering the same coin twice counts once and plays the coin sound once; the coin hides
		// within 1.1 s.
		EngineHost.Trigger(coins[0].gameObject, gg.gameObject);
		Assert.Equal(1, flag.curcoins);
		Assert.Equal(new[] { aud.getcoin }, Clips(aud.other));
		EngineHost.Run(1.1f);
		Assert.False(coins[0].gameObject.activeInHierarchy);

		flag.MinusEnemy();
		// One coin is still left, so the flag refuses the hero: no ad, no walk and no stop
		// trigger.
		EngineHost.Trigger(flag.gameObject, gg.gameObject);
		Assert.Empty(Appodeal.Requests);
		Assert.False(flag.anim.GetBool("clear"));
		Assert.False(stop.gameObject.activeInHierarchy || gg.notfree || gg.movin);

		// Stage 1 is shown by hand so the stop trigger can be hit, yet it does nothing while the
		// flag was never cleared.
		level.stages[1].SetActive(true);
		EngineHost.Trigger(stop.gameObject, gg.gameObject);
		Assert.True(flag.gameObject.activeInHierarchy);
		Assert.Equal(0, level.stage);
	}

	[Fact]
	public void DeadHeroIsRefusedAndNoAdFlagSkipsTheInterstitial()
	{
		StopTrig stop = BuildStages();
		flag.nOaD = true;
		flag.MinusCoin();
		flag.MinusCoin();
		flag.MinusEnemy();
		gg.dead = true;
		// A dead hero reaching the cleared flag is refused; alive, it gets the walk, and nOaD
		// leaves the ad queue empty.
		EngineHost.Trigger(flag.gameObject, gg.gameObject);
		Assert.False(stop.gameObject.activeInHierarchy);

		gg.dead = false;
		EngineHost.Trigger(flag.gameObject, gg.gameObject);
		Assert.Empty(Appodeal.Requests);
		Assert.True(stop.gameObject.activeInHierarchy && gg.movin);
	}
}
