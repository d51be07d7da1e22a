/*
 * Tests for finishing a level: the end flag rates the run from the coins and enemies still left
 * when the hero reaches it, plays the matching ENDCoin state and saves the rating under "st12",
 * never lowering one already saved. Teleports, the demo end and the UI then fade out and load a
 * scene after about one and a half seconds, setting LevelStatic fields for the menu or cutscene
 * that follows.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J7: level end and rating (Flag.newflag/SaveMayaCoins, EndLevelTeleport, UIscript.LoadMenu, DemoLoader).</summary>
public class LevelEndTests : SceneTest
{
	GGMovement hero;

	/// <summary>
	/// Level number "12" makes the rating go to the PlayerPrefs key "st12"; coins and enemies are
	/// the counts MinusCoin and MinusEnemy take down.
	/// </summary>
	Flag BuildEndFlag(int coins, int enemies)
	{
		BuildAud();
		hero = BuildHero();
		Flag flag = Wire(New<Flag>("EndFlag"));
		flag.newflag = true;
		flag.levelnum = "12";
		flag.coins = coins;
		flag.enemies = enemies;
		flag.ggscr = hero;
		flag.camscr = hero.cameraScript;
		return flag;
	}

	/// <summary>
	/// Nothing loads before 1.4 s, the scene loads by 1.6 s, and the extra second shows it is
	/// requested only once.
	/// </summary>
	void AssertOneReturnAfterAboutOneAndAHalfSeconds(int scene)
	{
		EngineHost.Run(1.4f);
		Assert.Empty(EngineHost.Scenes);
		EngineHost.Run(0.2f);
		EngineHost.Run(1f);
		Assert.Equal(new[] { scene }, EngineHost.Scenes);
	}

	[Fact]
	public void EndFlagRatesThenTeleportReturnsToMenu()
	{
		Flag flag = BuildEndFlag(1, 2);
		EndLevelTeleport tp = Wire(New<EndLevelTeleport>("Teleport"));
		tp.menulev = 2;
		EngineHost.Load();
		// One of one coin taken and neither of two enemies beaten rates 2.
		flag.MinusCoin();
		EngineHost.Trigger(flag.gameObject, hero.gameObject);
		Assert.Equal("ENDCoin2", EngineHost.State(flag.animEndLevel));
		Assert.Equal(2, PlayerPrefs.GetInt("st12"));

		EngineHost.Trigger(tp.gameObject, hero.gameObject);
		Assert.False(hero.gameObject.activeInHierarchy || tp.twin.activeInHierarchy);
		Assert.True(tp.fadePanel.activeInHierarchy && tp.loadSnake.activeInHierarchy);
		Assert.True(EngineHost.Playing(tp.sor));
		AssertOneReturnAfterAboutOneAndAHalfSeconds(0);
		// The teleport hands its menulev to LevelStatic so the menu opens at that chapter.
		Assert.Equal(2, LevelStatic.menulevel);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FinalTeleportPlaysTheLastCutscene()
	{
		hero = BuildHero();
		EndLevelTeleport tp = Wire(New<EndLevelTeleport>("Teleport"));
		tp.finalMovie = true;
		tp.menulev = 6;
		EngineHost.Load();
		EngineHost.Trigger(tp.gameObject, hero.gameObject);
		AssertOneReturnAfterAboutOneAndAHalfSeconds(1);
		// The final teleport loads scene 1 instead of the menu and sets cutlevel to 7.
		Assert.Equal(7, LevelStatic.cutlevel);
		Assert.Equal(6, LevelStatic.menulevel);
	}

	[Fact]
	public void LowerRatingKeepsTheSavedOneAndNothingRatesForADeadHero()
	{
		PlayerPrefs.SetInt("st12", 2);
		Flag flag = BuildEndFlag(1, 2);
		EngineHost.Load();
		// A dead hero gets no rating at all; once alive, the untouched run rates 1 but the saved 2
		// stays.
		hero.dead = true;
		EngineHost.Trigger(flag.gameObject, hero.gameObject);
		Assert.Null(EngineHost.State(flag.animEndLevel));

		hero.dead = false;
		EngineHost.Trigger(flag.gameObject, hero.gameObject);
		Assert.Equal("ENDCoin1", EngineHost.State(flag.animEndLevel));
		Assert.Equal(2, PlayerPrefs.GetInt("st12"));
	}

	[Fact]
	public void ClearedFlagRatesThree()
	{
		Flag flag = BuildEndFlag(1, 1);
		EngineHost.Load();
		flag.MinusCoin();
		flag.MinusEnemy();
		EngineHost.Trigger(flag.gameObject, hero.gameObject);
		Assert.Equal("ENDCoin3", EngineHost.State(flag.animEndLevel));
		Assert.Equal(3, PlayerPrefs.GetInt("st12"));
	}

	[Fact]
	public void DemoEndAndMenuButtonReturnEvenFromPause()
	{
		hero = BuildHero();
		GameObject level = Obj("Level");
		level.SetActive(false);
		MainLevel main = Add<MainLevel>(level);
		main.level = 4;
		UIscript ui = Wire(New<UIscript>("UI"));
		ui.mainscript = main;
		DemoLoader demo = New<DemoLoader>("DemoEnd");
		demo.scr = ui;
		GameObject stranger = Obj("Stranger");
		// Two seconds alone do not fade, and a collision with an object that is not the hero loads
		// nothing.
		EngineHost.Run(2);
		Assert.False(ui.fadePanel.activeInHierarchy);
		EngineHost.Collide(demo.gameObject, stranger);
		EngineHost.Run(2);
		Assert.Empty(EngineHost.Scenes);

		// Even from the pause menu, the hero's collision fades out, restores time scale 1 and
		// hands the level's number 4 to LevelStatic.
		hero.PauseMenu();
		EngineHost.Collide(demo.gameObject, hero.gameObject);
		Assert.True(ui.fadePanel.activeInHierarchy && ui.loadSnake.activeInHierarchy);
		Assert.Equal(1, EngineHost.TimeScale);
		Assert.Equal(4, LevelStatic.menulevel);
		AssertOneReturnAfterAboutOneAndAHalfSeconds(0);
	}
}
