/*
 * Exercises the winter hazard scripts one at a time in a scene with a hero and audio. Each test
 * places a hazard, then brings the hero or a ground collider into contact with it. It checks the
 * body's kinematic state, the particles and the clips that follow. Several tests switch the
 * hazard's object off and on to show that it returns to its start height and resting state.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J31: winter hazards (SosulyaFalls/Sosul, Sosulka, IceRockBig, SnowBallSpawn/SnowBallWinter, SnowSpear, RockzSnow, SnowMan, Wind).</summary>
public class WinterHazardsTests : SceneTest
{
	/// <summary>
	/// Returns a new ground-layer object on each call, which the tests pass straight to Collide or
	/// Trigger.
	/// </summary>
	static GameObject Ground()
	{
		GameObject go = Obj("Ground");
		go.layer = GroundLayer;
		Add<BoxCollider2D>(go);
		return go;
	}

	[Fact]
	public void IcicleFallsOnTheHeroAndCracksOnTheGround()
	{
		BuildAud();
		GGMovement gg = BuildHero(0, 0);
		SosulyaFalls falls = New<SosulyaFalls>("IcicleZone");
		Sosul sos = Wire(New<Sosul>("Icicle", falls.gameObject));
		sos.transform.position = new Vector3(0, 6, 0);
		falls.sos = sos.gameObject;
		// The rigidbody is on the icicle, not on the zone. The first frame must make it kinematic,
		// so it hangs until the hero enters.
		falls.rb = Add<Rigidbody2D>(sos.gameObject);
		EngineHost.Frame();
		Assert.True(EngineHost.Kinematic(falls.rb));

		EngineHost.Trigger(falls.gameObject, gg.gameObject);
		Assert.False(EngineHost.Kinematic(falls.rb));
		// Speed and height are set by hand before the ground contact. The crack particles are then
		// expected at y 1, where the icicle met the ground, and the crack clip at volume 0.3.
		falls.rb.velocity = new Vector2(0, -5);
		sos.transform.position = new Vector3(0, 1, 0);
		EngineHost.Collide(sos.gameObject, Ground());
		Assert.False(sos.gameObject.activeInHierarchy);
		Assert.True(sos.ps.isPlaying);
		Assert.Equal(1f, sos.ps.transform.position.y);
		Assert.Equal(0.3f, EngineHost.Played(sos.source).Single(p => p.Key == sos.crack).Value);

		// Switching the zone off and on re-arms it: the icicle is active again, at y 6, kinematic
		// and at rest.
		falls.gameObject.SetActive(false);
		falls.gameObject.SetActive(true);
		Assert.True(sos.gameObject.activeInHierarchy && EngineHost.Kinematic(falls.rb));
		Assert.Equal(6f, sos.transform.position.y);
		Assert.Equal(0f, falls.rb.velocity.y);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SosulkaDropsNearTheHeroAndShattersOnce()
	{
		BuildAud();
		GGMovement gg = BuildHero(0, 0);
		Sosulka s = Wire(New<Sosulka>("Sosulka"));
		s.transform.position = new Vector3(5, 6, 0);
		s.player = gg.gameObject;
		// Each min equals its max, so every range has a single value, and the piece velocity
		// checked below is fixed at (2, 1) for part10.
		s.xmin = s.xmax = 100;
		s.ymin = s.ymax = 50;
		// The ten pieces are read by field name, part1 to part10. They are parented to the icicle
		// and hidden, so the shatter can be seen switching them on.
		GameObject[] parts = Enumerable.Range(1, 10).Select(i => (GameObject)typeof(Sosulka).GetField("part" + i).GetValue(s)).ToArray();
		foreach (GameObject part in parts)
		{
			part.transform.SetParent(s.transform);
			part.SetActive(false);
		}
		s.rb.isKinematic = true;
		EngineHost.Frame();
		Assert.True(EngineHost.Kinematic(s.rb));
		// At x 0 the icicle stays kinematic. Moving the hero to x 3, two units from the icicle's x
		// of 5, releases it.
		gg.transform.position = new Vector3(3, 0, 0);
		EngineHost.Frame();
		Assert.False(EngineHost.Kinematic(s.rb));

		// Two ground contacts still leave one shatter. A frame later the icicle object is gone,
		// while every piece still exists.
		EngineHost.Collide(s.gameObject, Ground());
		EngineHost.Collide(s.gameObject, Ground());
		Assert.All(parts, p => Assert.True(p.activeInHierarchy));
		Assert.Equal(2f, s.rbpart10.velocity.x, 3);
		Assert.Equal(1f, s.rbpart10.velocity.y, 3);
		EngineHost.Frame();
		Assert.False(s);
		Assert.All(parts, p => Assert.True(p));
	}

	[Fact]
	public void IceRockFiresOnceWhenTheHeroComesWithinRange()
	{
		BuildAud();
		GGMovement gg = BuildHero(0, 0);
		IceRockBig rock = Wire(New<IceRockBig>("IceRock"));
		rock.transform.position = new Vector3(10, 8, 0);
		rock.player = gg.gameObject;
		rock.dist = 4;
		rock.force = 500;
		// The hero at x 0 is 10 units from the rock's x, which is beyond dist 4, so nothing fires.
		// At x 7 he is 3 units away, so the rock fires once and plays only the fire clip.
		EngineHost.Run(0.2f);
		Assert.False(rock.shooted);
		gg.transform.position = new Vector3(7, 0, 0);
		EngineHost.Run(0.2f);
		Assert.True(rock.shooted);
		Assert.False(EngineHost.Kinematic(rock.rb));
		Assert.Equal(-10f, rock.rb.velocity.y);
		Assert.Equal(new[] { rock.fire }, Clips(rock.source));

		rock.transform.position = new Vector3(10, 0, 0);
		EngineHost.Collide(rock.gameObject, Ground());
		Assert.True(EngineHost.Kinematic(rock.rb) && rock.ps.isPlaying);
		Assert.False(rock.pick.activeInHierarchy);
		Assert.Equal(rock.brake, Clips(rock.source).Last());
		// Re-enabling brings back the start height of 8 and the pick object, and clears shooted.
		rock.gameObject.SetActive(false);
		rock.gameObject.SetActive(true);
		Assert.Equal(8f, rock.transform.position.y);
		Assert.True(rock.pick.activeInHierarchy && !rock.shooted);
	}

	[Fact]
	public void SnowballsRainAndLandAsMoundsThatHitsClear()
	{
		BuildAud();
		SnowBallSpawn spawn = Wire(New<SnowBallSpawn>("SnowSky"));
		spawn.left.position = new Vector3(-4, 0, 0);
		spawn.right.position = new Vector3(4, 0, 0);
		spawn.high.position = new Vector3(0, 12, 0);
		// With timer 1, a 1.1 s run spawns exactly one ball as a child of the spawner. It sits at
		// the high marker's y, with an x between the left and right markers.
		spawn.timer = 1;
		GameObject t = Obj("SnowBall");
		t.tag = "rock";
		SnowBallWinter ball = Add<SnowBallWinter>(t);
		ball.ball = Obj("ball", t);
		ball.mount = Obj("mount", t);
		ball.spren = Add<SpriteRenderer>(ball.mount);
		ball.circcol = Add<CircleCollider2D>(t);
		ball.boxcol = Add<BoxCollider2D>(t);
		ball.rb = Add<Rigidbody2D>(t);
		ball.ps = Add<ParticleSystem>(Obj("ps", t));
		Wire(ball);
		// The template object is kept inactive. The ball checked below is found among the
		// spawner's children.
		t.SetActive(false);
		spawn.ball = t;
		EngineHost.Run(1.1f);
		SnowBallWinter b = Assert.Single(spawn.transform.Cast<Transform>()).GetComponent<SnowBallWinter>();
		Assert.True(b.gameObject.activeInHierarchy && b.ball.activeInHierarchy);
		Assert.False(b.mount.activeInHierarchy || EngineHost.Enabled(b.boxcol));
		Assert.Equal(12f, b.transform.position.y);
		Assert.InRange(b.transform.position.x, -4f, 4f);

		// Landing turns the ball into a mound. It loses the rock tag, swaps the circle collider
		// for the box collider, shows the mound sprite and goes kinematic. A hit2 trigger then
		// clears the mound.
		EngineHost.Collide(b.gameObject, Ground());
		Assert.Equal("Untagged", b.gameObject.tag);
		Assert.True(b.mount.activeInHierarchy && EngineHost.Enabled(b.boxcol) && EngineHost.Kinematic(b.rb));
		Assert.False(b.ball.activeInHierarchy || EngineHost.Enabled(b.circcol));
		Assert.NotNull(b.spren.sprite);
		GameObject hit = Obj("hit2");
		hit.tag = "hit2";
		Add<BoxCollider2D>(hit);
		EngineHost.Trigger(b.gameObject, hit);
		Assert.False(b.mount.activeInHierarchy || EngineHost.Enabled(b.boxcol));

		// Switching the spawner off and on and running one frame leaves it with no children.
		spawn.gameObject.SetActive(false);
		spawn.gameObject.SetActive(true);
		EngineHost.Frame();
		Assert.Empty(spawn.transform.Cast<Transform>());
	}

	[Fact]
	public void SnowmenSurpriseOnceAndSnowSpearSticksInTheGround()
	{
		BuildAud();
		GGMovement gg = BuildHero(0, 0);
		SnowMan man = Wire(New<SnowMan>("SnowMan"));
		man.transform.position = new Vector3(7, 1, 0);
		// The surprise object starts at (0, -3). After the first frame it has the snowman's x of 7
		// but keeps y -3.
		man.surpriseGO.transform.position = new Vector3(0, -3, 0);
		SnowSpear spear = Wire(New<SnowSpear>("SnowSpear"));
		spear.transform.position = new Vector3(2, 9, 0);
		// Only min is set on the rock. Its object stays active until it is moved to y -10, and
		// then the next frame deactivates it.
		RockzSnow rz = New<RockzSnow>("Rockz");
		rz.min = -10;
		EngineHost.Frame();
		Assert.False(man.surpriseGO.activeInHierarchy || spear.spear.activeInHierarchy);
		Assert.Equal(7f, man.surpriseGO.transform.position.x);
		Assert.Equal(-3f, man.surpriseGO.transform.position.y);

		// The two triggers prove the surprise runs once: one clip, the sprite hidden, the
		// particles playing.
		EngineHost.Trigger(man.gameObject, gg.gameObject);
		EngineHost.Trigger(man.gameObject, gg.gameObject);
		Assert.True(man.get && man.surpriseGO.activeInHierarchy && man.ps.isPlaying);
		Assert.False(EngineHost.Enabled(man.spr));
		Assert.Single(Clips(man.source));

		// The hero's touch shows the falling snowman. A ground contact then sticks the spear in
		// place, hides the snowman and makes the body kinematic.
		EngineHost.Trigger(spear.gameObject, gg.gameObject);
		Assert.True(spear.snowman.activeInHierarchy);
		spear.rb.velocity = new Vector2(0, -12);
		EngineHost.Trigger(spear.gameObject, Ground());
		Assert.True(spear.spear.activeInHierarchy && EngineHost.Kinematic(spear.rb));
		Assert.False(spear.snowman.activeInHierarchy);
		// Issue 18, find 16: the falling speed is gone, so the kinematic spear stays where it stuck.
		Assert.Equal(Vector2.zero, spear.rb.velocity);

		EngineHost.Frame();
		Assert.True(rz.gameObject.activeInHierarchy);
		rz.transform.position = new Vector3(0, -10, 0);
		EngineHost.Frame();
		Assert.False(rz.gameObject.activeInHierarchy);
	}

	[Fact]
	public void WindGustsAndCalmsInTurn()
	{
		BuildAud();
		Wind wind = Wire(New<Wind>("Wind"));
		// With state 1 and timer 1, the first gust starts just after 1 s. Equal min and max make
		// each gust 2 s and each calm 3 s, and the timer ranges below allow for the frame that has
		// already passed.
		wind.state = 1;
		wind.timer = 1;
		wind.minBlow = wind.maxBlow = 2;
		wind.minQuit = wind.maxQuit = 3;
		EngineHost.Run(0.9f);
		Assert.False(wind.windOn);
		EngineHost.Run(0.2f);
		Assert.True(wind.windOn && wind.particles2.isPlaying);
		Assert.InRange(wind.timer, 1.8f, 2f);
		Assert.Equal(new[] { Aud._wind }, Clips(Aud.s_other));
		EngineHost.Run(2f);
		Assert.False(wind.windOn);
		Assert.InRange(wind.timer, 2.8f, 3f);
		Assert.Empty(EngineHost.Errors);
	}
}
