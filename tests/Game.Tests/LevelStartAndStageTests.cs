using AppodealAds.Unity.Api;
using UnityEngine;

namespace Game.Tests;

/// <summary>
/// J4: starting a level (MenuButtonLevel.OnMouseDown -> MenuManager.PlayGame -> scene 2 -> LevelManager -> MainLevel -> Stage).
/// J6: stage progression (Flag, Coins, MinusEnemy, Flag.NextStage, StopTrig, Stage, ADhunahpu).
/// </summary>
public class LevelStartAndStageTests : SceneTest
{
	GGMovement gg;
	Flag flag;

	/// <summary>A level of two stages, stage 0 shown: each its Stage, Flag and markers, stage 1 one hundred units on.</summary>
	MainLevel BuildLevel(GameObject parent = null)
	{
		BuildAud();
		gg = BuildHero(3, 0);
		gg.goTotem = null;
		MainLevel main = Wire(New<MainLevel>("Level", parent));
		main.scrGG = gg;
		main.scrUI = Wire(New<UIscript>("UI"));
		main.stages = new GameObject[2];
		main.scripts = new Stage[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject root = main.stages[i] = Obj("stage" + i, main.gameObject);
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
			float x = 100 * i;
			s.camXmin.position = new Vector3(x - 10, 0, 0);
			s.camXmax.position = new Vector3(x + 60, 0, 0);
			s.camYmax.position = new Vector3(0, 30, 0);
			s.ggXmin.position = new Vector3(x - 8, 0, 0);
			s.ggXmax.position = new Vector3(x + 70, 0, 0);
			s.ggStartPos.position = new Vector3(x + 5, 2, 0);
		}
		flag = main.scripts[0].flagscr;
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
		EngineHost.Mouse(button.gameObject, "Down");
		EngineHost.Run(1.1f);
		Assert.True(menu.fadeToBlackPanel.activeInHierarchy);
		EngineHost.Run(1f);
		Assert.Equal(new[] { 2 }, EngineHost.Scenes);
		menu.gameObject.SetActive(false);
		button.gameObject.SetActive(false);

		// Scene 2, built with LevelStatic as the menu left it.
		LevelManager manager = New<LevelManager>("LevelManager");
		GameObject levels = Obj("Levels");
		foreach (string f in new[] { "lev1", "lev2", "lev3", "lev4", "lev5", "lev6" })
		{
			MainLevel level = f == "lev2" ? BuildLevel(levels) : New<MainLevel>(f, levels);
			level.gameObject.SetActive(false);
			typeof(LevelManager).GetField(f).SetValue(manager, level);
		}
		Wire(manager);
		manager.backDay.SetActive(false);
		manager.backEvening.SetActive(false);
		manager.backNight.SetActive(false);
		gg.health = 2;
		EngineHost.Frame();

		Stage stage = manager.lev2.scripts[1];
		Assert.True(manager.lev2.gameObject.activeInHierarchy && manager.backEvening.activeInHierarchy);
		Assert.False(manager.lev1.gameObject.activeInHierarchy || manager.backDay.activeInHierarchy || manager.backNight.activeInHierarchy);
		Assert.Equal(1, manager.lev2.stage);
		Assert.True(manager.lev2.stages[1].activeInHierarchy);
		Assert.False(manager.lev2.stages[0].activeInHierarchy);
		Assert.Equal((105f, 2f), (gg.transform.position.x, gg.transform.position.y));
		Camera2DFollow cam = gg.cameraScript;
		Assert.Equal(new[] { 109.5f, 140.5f, 0f, 30f }, new[] { cam.limXmin, cam.limXmax, cam.limYmin, cam.limYmax });
		Assert.Equal(92f, gg.minX);
		Assert.Equal(170f, gg.maxX);
		Assert.Equal(0f, gg.anim.GetFloat("state"));
		Assert.Equal(1, gg.health);
		Assert.True(gg.gameObject.activeInHierarchy);
		Assert.Equal(2, stage.flagscr.curcoins);
		Assert.Equal(1, stage.flagscr.curenemies);
		Assert.Equal("2", EngineHost.Text(stage.flagscr.coinsLabel));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LevelOutsideOneToSixActivatesNothing()
	{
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
}
