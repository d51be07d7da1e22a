/*
 * Scene tests for the Tonatiu boss stage. BuildBossStage assembles a forest at stage 8 whose box
 * holds the boss, a falling rock and a meteor ring with one part. It hides the dialogue panels,
 * skip image and topor, seeds the host's randomness with 3, loads and runs a frame. ToTheFight
 * taps Jump through both dialogue panels to start the fight, and Hit triggers the boss with a
 * hit2-tagged club.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J21: the Tonatiu boss stage (B_Stage_8, Tonatiu, TonatiuRock, MeteoCircTonatiu, MeteoCirclePartTonatiu).</summary>
public class TonatiuTests : SceneTest
{
	Aud aud;
	GGMovement gg;
	B_Stage_8 stage;
	Tonatiu boss;
	TonatiuRock rock;
	MeteoCircTonatiu meteo;
	MeteoCirclePartTonatiu part;
	GameObject floor, club;

	void BuildBossStage()
	{
		aud = BuildAud();
		gg = BuildHero();
		B_Forest forest = New<B_Forest>("Forest");
		forest.stage = 8;
		stage = forest.scr8 = Add<B_Stage_8>(forest.stage_8 = Obj("stage_8", forest.gameObject));
		stage.mainscr = forest;
		stage.ggIndian = gg.gameObject;
		stage.ggmove = gg;
		stage.animatorGG = gg.anim;
		stage.camscript = gg.cameraScript;
		stage.ggStartPos = new Vector2(2, 0);
		stage.ggXmin = -20;
		stage.ggXmax = 20;
		stage.camXmax = 30;
		stage.timer = 1;
		stage.box = Obj("box", stage.gameObject);
		boss = stage.tonatiuscr = Add<Tonatiu>(Obj("Tonatiu", 20, 5, stage.box));
		boss.cam = gg.cameraScript.transform;
		boss.speed = 5;
		boss.timerRocks = 2.5f;
		boss.timerMeteo = 2;
		boss.timerRockFall = 1;
		rock = Add<TonatiuRock>(Obj("rock1", stage.box));
		rock.player = gg.gameObject;
		meteo = Add<MeteoCircTonatiu>(Obj("meteo", 30, 3, stage.box));
		meteo.timer = 1.5f;
		meteo.speed = 10;
		part = Add<MeteoCirclePartTonatiu>(Obj("met1", meteo.gameObject));
		boss.rock1 = rock.gameObject;
		boss.meteo = meteo.gameObject;
		meteo.met1 = part.gameObject;
		// Only the boss and the ring part stay active; the rock and the ring start hidden until
		// the boss shows them.
		foreach (MonoBehaviour m in new MonoBehaviour[] { Wire(rock), Wire(part), Wire(meteo), Wire(boss) }) m.gameObject.SetActive(m == boss || m == part);
		stage.animTonatiu = boss.anim;
		Wire(stage);
		Wire(forest);
		foreach (GameObject go in new[] { stage.panelDial_1, stage.panelDial_2, stage.skipImage, meteo.topor }) go.SetActive(false);
		floor = Obj("Floor");
		floor.layer = GroundLayer;
		Add<BoxCollider2D>(club = Obj("Club"));
		club.tag = "hit2";
		// The fixed seed makes the rock's random x repeat, so the range check stays stable.
		EngineHost.Seed(3);
		EngineHost.Load();
		EngineHost.Frame();
	}

	void Hit() => EngineHost.Trigger(boss.gameObject, club);

	void ToTheFight()
	{
		EngineHost.Run(1.1f);
		// With the stage timer at 1, the first panel and skip image show by 1.1 seconds. Jump
		// closes the panel, and the second one follows 1.1 seconds later.
		Assert.True(stage.panelDial_1.activeInHierarchy && stage.skipImage.activeInHierarchy);
		Tap("Jump");
		Assert.False(stage.panelDial_1.activeInHierarchy);
		EngineHost.Run(1.1f);
		Assert.True(stage.panelDial_2.activeInHierarchy);
		Tap("Jump");
		EngineHost.Run(1.1f);
	}

	[Fact]
	public void DialogueFightRocksMeteorsAndThreeHitsWin()
	{
		BuildBossStage();
		// After load the hero is held at ggStartPos, the flag UI is hidden, boss music plays and
		// the boss sleeps in stage 0.
		Assert.True(gg.notfree);
		Assert.Equal(new Vector3(2, 0, 0), gg.transform.position);
		Assert.False(stage.flagUI.activeInHierarchy);
		Assert.Equal(new[] { aud.boss }, Clips(aud.music));
		Assert.Equal(0, boss.stage);

		ToTheFight();
		// The finished dialogue leaves numofSpeech at 3, frees the hero and wakes the boss into
		// stage 1.
		Assert.Equal(3, stage.numofSpeech);
		Assert.False(gg.notfree || stage.skipImage.activeInHierarchy);
		Assert.Equal(1, boss.stage);
		Assert.Equal(1, EngineHost.Integer(boss.anim, "state"));

		EngineHost.Run(1.1f);
		// By 1.1 seconds into the fight the rock appears at y 15 with x between -3 and 7.2.
		// Landing on the floor hides its sprite and collider and makes its body kinematic.
		Assert.True(rock.gameObject.activeInHierarchy && boss.eyes.isPlaying);
		Assert.Equal(15f, rock.transform.position.y);
		Assert.InRange(rock.transform.position.x, -3f, 7.2f);
		EngineHost.Collide(rock.gameObject, floor);
		Assert.False(EngineHost.Enabled(rock.sprrender) || EngineHost.Enabled(rock.boxcol));
		Assert.True(EngineHost.Kinematic(rock.rb));

		EngineHost.Run(1.6f);
		// By stage 2 the meteor ring and fire effects are on. A hit then leaves health at 3, so
		// stage 2 takes no damage. A part touched by the hero hides its sprite and explodes.
		Assert.Equal(2, boss.stage);
		Assert.True(boss.fires1.isPlaying && meteo.gameObject.activeInHierarchy && EngineHost.Playing(boss.sourceForFly));
		Hit();
		Assert.Equal(3, boss.health);
		EngineHost.Trigger(part.gameObject, gg.gameObject);
		Assert.False(EngineHost.Enabled(part.sprren));
		Assert.True(part.explode.isPlaying);

		// The rock is gone 0.5 seconds later. After 1.5 more, the ring is hidden, topor is shown
		// and the boss is back in stage 1 with its fires off.
		EngineHost.Run(0.5f);
		Assert.False(rock.gameObject.activeInHierarchy);
		EngineHost.Run(1.5f);
		Assert.False(meteo.gameObject.activeInHierarchy);
		Assert.True(meteo.topor.activeInHierarchy);
		Assert.Equal(1, boss.stage);
		Assert.False(boss.fires1.isPlaying);

		// Three hits in stage 1 win: damaged state, non-looping win music and the death clip. The
		// flag clip plays by 2.1 seconds, and by 4.1 level 2 is saved and scene 1 loads.
		for (int i = 0; i < 3; i++) Hit();
		Assert.Equal("TonatiuDamaged", EngineHost.State(boss.anim));
		Assert.Equal(aud.win, Clips(aud.music).Last());
		Assert.False(EngineHost.Loop(aud.music));
		Assert.Equal(boss.death, Clips(boss.source).Last());
		EngineHost.Run(2.1f);
		Assert.Contains(aud.readyflag, Clips(aud.gg));
		Assert.Empty(EngineHost.Scenes);
		EngineHost.Run(2f);
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Assert.Equal(2, PlayerPrefs.GetInt("curlevel"));
		Assert.Contains(1, EngineHost.Scenes);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Fire3SkipsOnlyOnceTheSkipImageShows()
	{
		BuildBossStage();
		// Fire3 before the skip image appears does nothing, so numofSpeech is 1 at 1.1 seconds.
		// Once the image shows, Fire3 sets it to 2, closes the panel and starts the fight 1.1
		// seconds later.
		Tap("Fire3");
		EngineHost.Run(1.1f);
		Assert.Equal(1, stage.numofSpeech);
		Tap("Fire3");
		Assert.Equal(2, stage.numofSpeech);
		Assert.False(stage.panelDial_1.activeInHierarchy);
		EngineHost.Run(1.1f);
		Assert.Equal(1, boss.stage);
		Assert.False(gg.notfree);
	}

	[Fact]
	public void RestartDuringTheFightPutsTheBossBackToSleepWhole()
	{
		BuildBossStage();
		ToTheFight();
		Hit();
		Hit();
		Assert.Equal(1, boss.health);
		// Pressing R mid-fight restores full health, returns the boss and dialogue to 0, and holds
		// the hero again at his start.
		EngineHost.Press(KeyCode.R);
		EngineHost.Frame();
		Assert.Equal(3, boss.health);
		Assert.Equal(0, boss.stage);
		Assert.Equal(0, stage.numofSpeech);
		Assert.True(gg.notfree);
		Assert.Equal(new Vector3(2, 0, 0), gg.transform.position);
	}
}
