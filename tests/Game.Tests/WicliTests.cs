/*
 * Drives the WicliPucly boss through the scene harness. Build wires the boss on a fresh hero and
 * audio with three markers and two speeds. HitFrom fires a tagged trigger at the boss from a
 * chosen x. One test sets state 1 and follows the climb, the rain, the dodges and the fall. The
 * other leaves state alone and checks that a win never lowers a higher saved level.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J26: the jungle boss WicliPucly.</summary>
public class WicliTests : SceneTest
{
	Aud aud;
	WicliPucly wicli;

	void Build()
	{
		aud = BuildAud();
		BuildHero(-20, 0);
		wicli = Add<WicliPucly>(Obj("Wicli", 0, 0));
		wicli.pos1 = Obj("pos1", -10, 0).transform;
		wicli.pos3 = Obj("pos3", 10, 0).transform;
		wicli.highpoint = Obj("highpoint", 0, 5).transform;
		wicli.speedHor = 20;
		wicli.speedVer = 5;
		Wire(wicli);
		// One frame runs after wiring, so each test starts from components that have had their
		// first update.
		EngineHost.Frame();
	}

	void HitFrom(float x, string tag = "hit2")
	{
		// The spear sits at y 5, and its x is the side the hit comes from. The test ties that side
		// to where the boss dodges next: -3 gives pos 3, 20 gives pos 2, and 3 gives pos 1 and
		// then pos 2.
		GameObject spear = Obj("spear", x, 5);
		spear.tag = tag;
		Add<BoxCollider2D>(spear);
		EngineHost.Trigger(wicli.gameObject, spear);
	}

	[Fact]
	public void WicliClimbsRainsDodgesAndFallsAfterFiveHits()
	{
		Build();
		PlayerPrefs.SetInt("level", 3);
		wicli.state = 1;
		EngineHost.Run(1.2f);
		Assert.True(wicli.wings.activeInHierarchy);
		Assert.True(wicli.transform.position.y >= 5f);
		Assert.True(wicli.rain.isPlaying);
		EngineHost.Run(0.5f);
		Assert.Single(Clips(wicli.source), c => c == wicli.evillauf);

		// Only the hit2 tag counts. An enemy-tagged trigger leaves health at 5, and the five hit2
		// hits that follow end the fight.
		HitFrom(-3, "enemy");
		Assert.Equal(5, wicli.health);
		HitFrom(-3);
		Assert.Equal(3, wicli.pos);
		Assert.Equal("WiclyRotate", EngineHost.State(wicli.anim));
		Assert.Contains(aud.enemyhitted, Clips(aud.enemy));
		EngineHost.Run(1f);
		Assert.Equal(10f, wicli.transform.position.x);
		HitFrom(20);
		Assert.Equal(2, wicli.pos);
		EngineHost.Run(1f);
		HitFrom(3);
		Assert.Equal(1, wicli.pos);
		HitFrom(3);
		Assert.Equal(2, wicli.pos);
		Assert.Equal(4, Clips(wicli.source).Count(c => c == wicli.hitted));
		HitFrom(3);
		Assert.Equal("WiclyDeathRotate", EngineHost.State(wicli.anim));
		Assert.Contains(wicli.death, Clips(wicli.source));

		// At 3.1 s the boss is back on the ground and the sparkle clip has played, but no scene
		// has loaded. The next 3 s bring the level save and the load of scene 1.
		EngineHost.Run(3.1f);
		Assert.Equal(0f, wicli.transform.position.y);
		Assert.Single(Clips(aud.other), c => c == aud.flagsparcles);
		Assert.Empty(EngineHost.Scenes);
		EngineHost.Run(3f);
		Assert.Equal(4, PlayerPrefs.GetInt("level"));
		Assert.Equal(4, PlayerPrefs.GetInt("curlevel"));
		Assert.NotEmpty(EngineHost.Scenes);
		Assert.All(EngineHost.Scenes, s => Assert.Equal(1, s));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void WicliWaitsForTheFightAndNeverLowersTheSavedLevel()
	{
		Build();
		PlayerPrefs.SetInt("level", 6);
		EngineHost.Run(2f);
		Assert.False(wicli.wings.activeInHierarchy);
		Assert.Equal(new Vector3(0, 0, 0), wicli.transform.position);
		Assert.False(wicli.rain.isPlaying);

		// The five hits come without state 1, so the death path runs even though the boss never
		// climbed.
		for (int i = 0; i < 5; i++) HitFrom(3);
		EngineHost.Run(6.1f);
		Assert.Equal(6, PlayerPrefs.GetInt("level"));
		Assert.Equal(4, PlayerPrefs.GetInt("curlevel"));
	}
}
