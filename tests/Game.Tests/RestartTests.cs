/*
 * Builds a one-stage level and checks restarts and checkpoints. OneStageLevelTest links hero,
 * stage, a one-coin flag with three hints, the UI and MainLevel to each other, with the stage
 * start at (5,0). Totems act as checkpoints: touching one records the hero's animator state, and
 * PlayAgainTotem returns the hero there. PlayAgain clears the totem, restores box objects and
 * coins and hides the panel.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>A level scene of one stage as scene 2 wires it: hero, MainLevel, UIscript, Stage with its flag and hints.</summary>
public abstract class OneStageLevelTest : SceneTest
{
	protected GGMovement hero;
	protected MainLevel main;
	protected Stage stage;
	protected UIscript ui;

	protected void BuildLevel()
	{
		BuildAud();
		hero = BuildHero();
		// Cleared so that no checkpoint exists when the level starts.
		hero.goTotem = null;
		Add<Rigidbody2D>(hero.gearthrow);
		GameObject stageGo = Obj("Stage0");
		stage = Add<Stage>(stageGo);
		stage.ggIndian = hero.gameObject;
		stage.animatorGG = hero.anim;
		stage.ggmove = hero;
		stage.camscript = hero.cameraScript;
		stage.flagscr = Wire(New<Flag>("Flag", stageGo));
		stage.flagscr.coins = 1;
		stage.scrHint = New<Hint>("Hints");
		stage.scrHint.hints = new[] { Obj("hint0"), Obj("hint1"), Obj("hint2") };
		ui = Wire(New<UIscript>("UI"));
		ui.ggscript = hero;
		main = Wire(New<MainLevel>("Main"));
		main.stages = new[] { stageGo };
		main.scripts = new[] { stage };
		main.scrUI = ui;
		main.scrGG = hero;
		main.panel = hero.panel;
		stage.mainscr = main;
		// ggStartPos is set only after Wire(stage) has run.
		Wire(stage).ggStartPos.position = new Vector3(5, 0, 0);
	}
}

/// <summary>J8: restart and checkpoints (MainLevel.Update, UIscript.PlayAgain/PlayAgainTotem, Totem, Box, StartPoser).</summary>
public class RestartTests : OneStageLevelTest
{
	Totem BuildTotem(string name, float x)
	{
		Totem totem = Wire(New<Totem>(name));
		totem.transform.position = new Vector3(x, 3, 0);
		totem.hunahpu = hero.gameObject;
		totem.scrHunahpu = hero;
		totem.animGG = hero.anim;
		totem.startColor = Color.black;
		// Black when unlit and orange (1, 0.5, 0) once touched.
		totem.activeColor = new Color(1, 0.5f, 0);
		return totem;
	}

	[Fact]
	public void TotemCheckpointThenFullRestart()
	{
		BuildLevel();
		Totem totem = BuildTotem("Totem", 20);
		// Box holds the rock, which has a StartPoser and starts at (3,2) under stage.box. It is
		// moved and disabled before PlayAgain so the reset can be checked.
		Box box = Add<Box>(stage.box);
		GameObject rock = Obj("Rock", 3, 2, stage.box);
		Add<StartPoser>(rock);
		box.all_objects = new[] { rock };
		EngineHost.Frame();
		Assert.Equal(new Color(0, 0, 0), totem.spren.color);

		hero.anim.SetFloat("state", 4);
		EngineHost.Trigger(totem.gameObject, hero.gameObject);
		Assert.True(EngineHost.Enabled(totem.shine) && totem.psFire.isPlaying);
		Assert.Equal(totem.activeColor, totem.spren.color);
		Assert.Same(totem.gameObject, hero.goTotem);
		Assert.Equal(4, totem.ggState);

		hero.transform.position = new Vector3(30, 0, 0);
		hero.anim.SetFloat("state", 0);
		// timeScale 0 as when paused; PlayAgainTotem must set it back to 1 and restore state 4.
		Time.timeScale = 0;
		ui.PlayAgainTotem();
		Assert.Equal(totem.transform.position, hero.transform.position);
		Assert.Equal(4, hero.anim.GetFloat("state"));
		Assert.Equal(1, EngineHost.TimeScale);

		rock.transform.position = new Vector3(9, 9, 0);
		rock.SetActive(false);
		stage.flagscr.MinusCoin();
		ui.panelGO.SetActive(true);
		ui.PlayAgain();
		Assert.Null(hero.goTotem);
		Assert.Equal(stage.ggStartPos.position, hero.transform.position);
		Assert.Equal(0, hero.anim.GetFloat("state"));
		Assert.True(rock.activeInHierarchy);
		Assert.Equal(new Vector3(3, 2, 0), rock.transform.position);
		Assert.Equal(1, stage.flagscr.curcoins);
		Assert.False(ui.panelGO.activeInHierarchy);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void RestartKeyIsRefusedWhileTheHeroWalks()
	{
		BuildLevel();
		EngineHost.Frame();
		// With movin set, R is refused and the pause stays at timeScale 0. Once the hero stops,
		// JoystickButton4 restarts at (5,0) and unpauses.
		hero.transform.position = new Vector3(30, 0, 0);
		hero.movin = true;
		hero.PauseMenu();
		EngineHost.Press(KeyCode.R);
		EngineHost.Frame();
		Assert.Equal(30, hero.transform.position.x);
		Assert.True(main.panel.activeInHierarchy);
		Assert.Equal(0, EngineHost.TimeScale);

		hero.movin = false;
		EngineHost.Press(KeyCode.JoystickButton4);
		EngineHost.Frame();
		Assert.Equal(stage.ggStartPos.position, hero.transform.position);
		Assert.False(main.panel.activeInHierarchy);
		Assert.Equal(1, EngineHost.TimeScale);
	}

	[Fact]
	public void CurrentTotemIgnoresRetouchButTakesTheHeroBackAfterAnother()
	{
		Aud aud = BuildAud();
		hero = BuildHero();
		Totem a = BuildTotem("A", 10), b = BuildTotem("B", 20);
		GameObject stranger = Obj("Stranger");
		Add<BoxCollider2D>(stranger);
		EngineHost.Load();

		// An untagged stranger does not light B. Re-touching the current totem A keeps state 2 and
		// plays no second sound. After B, touching A takes it back with state 6, and the third
		// sound plays.
		EngineHost.Trigger(b.gameObject, stranger);
		Assert.False(b.active);
		hero.anim.SetFloat("state", 2);
		EngineHost.Trigger(a.gameObject, hero.gameObject);
		hero.anim.SetFloat("state", 6);
		EngineHost.Trigger(a.gameObject, hero.gameObject);
		Assert.Equal(2, a.ggState);
		Assert.Single(EngineHost.Played(aud.other));

		EngineHost.Trigger(b.gameObject, hero.gameObject);
		EngineHost.Trigger(a.gameObject, hero.gameObject);
		Assert.Same(a, hero.scrTotem);
		Assert.Equal(6, a.ggState);
		Assert.Equal(3, EngineHost.Played(aud.other).Count);
	}
}
