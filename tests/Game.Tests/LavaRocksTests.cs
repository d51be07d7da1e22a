/*
 * Scene tests that build lava and rock hazards from bare components, drive them through EngineHost
 * with timed runs, collisions and triggers, and check the tags, layers, physics state and sounds
 * that result. Each test starts from fresh objects made with New, lets Wire supply the objects
 * their fields point to, and uses BuildAud and BuildHero for the shared sound hub and the hero.
 * Sounds are checked through Count, which tallies the clips sent to the shared Aud.s_other
 * channel, so a repeated sound shows up as a higher count.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J32: lava and falling rocks (RockLavaSpawn/RockLava, FireBallLava, deathfloormove, RockPit/PitRockRock,
/// Head/FallingDownRock, FallingStonesBox/Stone, fallingRock, Fireable/FireablePart).</summary>
public class LavaRocksTests : SceneTest
{
	/// <summary>
	/// Counts each matching entry in the channel's played clips, so a clip played twice counts two;
	/// the asserts rely on this to tell one sound per event from a repeat.
	/// </summary>
	int Count(AudioClip clip) => Clips(Aud.s_other).Count(c => c == clip);

	[Fact]
	public void LavaRocksRainUnderTheSpawnerAndBoomOncePerLanding()
	{
		BuildAud();
		// The spawner gets a horizontal span of -3 to 3 from its left and right markers, a drop
		// height of 15 from its high marker, and a one-second timer.
		RockLavaSpawn spawn = Wire(New<RockLavaSpawn>("LavaSky"));
		spawn.left.position = new Vector3(-3, 0, 0);
		spawn.right.position = new Vector3(3, 0, 0);
		spawn.high.position = new Vector3(0, 15, 0);
		spawn.timer = 1;
		RockLava template = Wire(New<RockLava>("RockLava"));
		template.spren = Add<SpriteRenderer>(template.gameObject);
		// The template stays inactive so it never acts on its own; the rocks made from it are
		// expected to be active children of the spawner.
		template.gameObject.SetActive(false);
		spawn.rocklava = template.gameObject;
		// With a one-second timer, a 2.5 second run gives two or three rocks depending on when the
		// first spawn lands in the run, hence the range below.
		EngineHost.Run(2.5f);
		List<RockLava> rocks = spawn.transform.Cast<Transform>().Select(t => t.GetComponent<RockLava>()).ToList();
		Assert.InRange(rocks.Count, 2, 3);
		RockLava r = rocks[0];
		Assert.True(r.gameObject.activeInHierarchy);
		// A fresh rock carries the "rock" tag and starts at the high marker's y of 15, with x
		// inside the left-right span.
		Assert.Equal(("rock", 15f), (r.gameObject.tag, r.transform.position.y));
		Assert.InRange(r.transform.position.x, -3f, 3f);
		Assert.NotNull(r.spren.sprite);
		// One swish per rock spawned, whatever the count turned out to be.
		Assert.Equal(rocks.Count, Count(Aud._swish));

		GameObject ground = Tagged("ground", GroundLayer);
		// Two ground hits: the first clears the tag to "Untagged", and the meteor boom is counted
		// once, so a second landing stays silent.
		EngineHost.Collide(r.gameObject, ground);
		EngineHost.Collide(r.gameObject, ground);
		Assert.Equal("Untagged", r.gameObject.tag);
		Assert.Equal(1, Count(Aud._expmeteor));

		// Toggling the spawner off and on clears its children, and half a second is below the
		// one-second timer, so no new rock appears.
		spawn.gameObject.SetActive(false);
		spawn.gameObject.SetActive(true);
		EngineHost.Run(0.5f);
		Assert.Empty(spawn.transform.Cast<Transform>());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FireballsBurstNearTheHeroAndLavaAlwaysBubbles()
	{
		BuildAud();
		GGMovement gg = BuildHero(0, 0);
		// The near fireball sits 20 units from the hero at the origin, which the first run expects
		// to be too far to burst.
		FireBallLava near = Wire(New<FireBallLava>("Fireball"));
		near.transform.position = new Vector3(20, 0, 0);
		near.gg = gg.gameObject;
		near.timer = 2;
		FireBallLava lava = Wire(New<FireBallLava>("Lava"));
		// The lavafluid fireball is expected to play no matter where the hero is.
		lava.lavafluid = true;
		lava.gg = gg.gameObject;
		// The death floor is not wired; its only job here is to follow the hero's x while keeping
		// its own y of -20.
		deathfloormove floor = New<deathfloormove>("DeathFloor");
		floor.transform.position = new Vector3(0, -20, 0);
		floor.gg = gg.gameObject;
		EngineHost.Run(1f);
		Assert.False(near.ps.isPlaying);
		Assert.True(lava.ps.isPlaying);
		Assert.Equal(0, Count(Aud._instmeteor));

		// Moving the hero to (12, 3) brings it within reach of the fireball at (20, 0), so the
		// next run should start its particles and play the meteor sound once.
		gg.transform.position = new Vector3(12, 3, 0);
		EngineHost.Run(0.6f);
		Assert.True(near.ps.isPlaying);
		Assert.Equal(1, Count(Aud._instmeteor));
		Assert.Equal((12f, -20f), (floor.transform.position.x, floor.transform.position.y));
	}

	[Fact]
	public void PitRockDropsOnceAndBreaksOnTheHeroOrGround()
	{
		BuildAud();
		GGMovement gg = BuildHero(0, 0);
		RockPit pit = Wire(New<RockPit>("Pit"));
		PitRockRock rock = Wire(New<PitRockRock>("PitRock"));
		pit.rock = rock.gameObject;
		pit.rbRock = rock.rb;
		pit.sprite = rock.sprite;
		pit.boxcol = rock.boxcol;
		rock.transform.position = new Vector3(0, 7, 0);
		// After loading, the rock hangs kinematic at y 7 until the pit is triggered.
		EngineHost.Load();
		Assert.True(EngineHost.Kinematic(rock.rb));
		// A second trigger by the hero must not drop the rock again: Single below fails if the
		// rumble sound was played twice, and its volume must be 0.6.
		EngineHost.Trigger(pit.gameObject, gg.gameObject);
		EngineHost.Trigger(pit.gameObject, gg.gameObject);
		Assert.False(EngineHost.Kinematic(rock.rb));
		Assert.Equal(0.6f, EngineHost.Played(Aud.s_other).Single(p => p.Key == Aud._otrivRock).Value);

		// Hitting an untagged object leaves the rock whole; only the hero or ground breaks it.
		EngineHost.Collide(rock.gameObject, Tagged("Untagged"));
		Assert.True(EngineHost.Enabled(rock.sprite));
		// Breaking plays the particles, freezes the body and hides the sprite and collider, with
		// one collision sound.
		EngineHost.Collide(rock.gameObject, gg.gameObject);
		Assert.True(rock.particles.isPlaying && EngineHost.Kinematic(rock.rb));
		Assert.False(EngineHost.Enabled(rock.sprite) || EngineHost.Enabled(rock.boxcol));
		Assert.Equal(1, Count(Aud._rockCollis));

		// The rock is moved off its start so that re-enabling the pit is seen to put it back at y
		// 7 and reset it, including the get flag.
		rock.transform.position = new Vector3(0, 1, 0);
		pit.gameObject.SetActive(false);
		pit.gameObject.SetActive(true);
		Assert.Equal(7f, rock.transform.position.y);
		Assert.False(pit.get);
		Assert.True(EngineHost.Kinematic(rock.rb) && EngineHost.Enabled(rock.sprite) && EngineHost.Enabled(rock.boxcol));
	}

	[Fact]
	public void HeadScreamsAfterTheWaitAndDropsItsRocksInOrder()
	{
		BuildAud();
		GGMovement gg = BuildHero(0, 0);
		Head head = Wire(New<Head>("Head"));
		// Timeline traced by the runs below: a two-second wait, a one-second scream, then a rock
		// every half second.
		head.waittimer = 2;
		head.screamtimer = 1;
		head.timertofall = 0.5f;
		FallingDownRock[] rocks = new FallingDownRock[2];
		for (int i = 0; i < 2; i++)
		{
			rocks[i] = Wire(New<FallingDownRock>("Rock" + i));
			rocks[i].transform.position = new Vector3(i, 9, 0);
			rocks[i].rb = Add<Rigidbody2D>(rocks[i].gameObject);
		}
		head.rocks = rocks.Select(r => r.gameObject).ToArray();
		// Without the hero, three seconds only leave the head closed with its collider off.
		EngineHost.Run(3f);
		Assert.True(head.close.activeInHierarchy);
		Assert.False(EngineHost.Enabled(head.boxcol));

		// The hero's trigger starts the sequence; 0.6 s later the head is open.
		EngineHost.Trigger(head.gameObject, gg.gameObject);
		EngineHost.Run(0.6f);
		Assert.True(head.open.activeInHierarchy && !head.close.activeInHierarchy);
		// After the further 1.5 s the scream is under way: shout shown, collider on, audio source
		// playing.
		EngineHost.Run(1.5f);
		Assert.True(head.scream && head.shout.activeInHierarchy && EngineHost.Enabled(head.boxcol));
		Assert.True(EngineHost.Playing(head.source));
		// 0.6 s more drops the first rock only: it is tagged "rock" and dynamic while the second
		// is still untagged.
		EngineHost.Run(0.6f);
		Assert.Equal(1, head.count);
		Assert.Equal(("rock", "Untagged"), (rocks[0].gameObject.tag, rocks[1].gameObject.tag));
		Assert.False(EngineHost.Kinematic(rocks[0].rb));
		// Once both rocks have dropped, count is 2, the fall and triggered flags are cleared and
		// the head closes again.
		EngineHost.Run(1f);
		Assert.Equal(2, head.count);
		Assert.False(head.fall || head.triggered);
		Assert.True(head.close.activeInHierarchy);

		GameObject ground = Tagged("ground", GroundLayer);
		// The first rock lands on ground and the second lands on the first, then on ground; both
		// end on layer 12, the first loses its tag, and two stone sounds play.
		EngineHost.Collide(rocks[0].gameObject, ground);
		EngineHost.Collide(rocks[1].gameObject, rocks[0].gameObject);
		EngineHost.Collide(rocks[1].gameObject, ground);
		Assert.Equal((12, 12), (rocks[0].gameObject.layer, rocks[1].gameObject.layer));
		Assert.Equal("Untagged", rocks[0].gameObject.tag);
		Assert.Equal(2, Count(Aud._stonecollis));
	}

	[Fact]
	public void StonesFallInTurnAndVanishIntoDust()
	{
		BuildAud();
		GameObject prefabs = Obj("Prefabs");
		// The parent is inactive so the dust template inside it stays inactive; its clone is
		// expected to come out active.
		prefabs.SetActive(false);
		GameObject dust = Obj("Dust", prefabs);
		FallingStonesBox box = New<FallingStonesBox>("StonesBox");
		// The box waits 0.5 s before the first stone and then one second between stones, so at
		// 0.56 s only the first stone is out.
		box.timer = 1;
		box.curtimer = 0.5f;
		Stone[] stones = new Stone[2];
		for (int i = 0; i < 2; i++)
		{
			stones[i] = Wire(New<Stone>("Stone" + i));
			stones[i].transform.position = new Vector3(i * 5, 10, 0);
			stones[i].disapearPref = dust;
			// The first stone lasts 1.5 s before vanishing; the second's longer timer keeps it
			// around for the later check.
			stones[i].timer = i == 0 ? 1.5f : 5f;
			stones[i].force = new Vector2(0, -100);
		}
		box.stones = stones.Select(s => s.gameObject).ToArray();
		EngineHost.Run(0.56f);
		Assert.True(stones[0].gameObject.activeInHierarchy);
		Assert.False(stones[1].gameObject.activeInHierarchy);
		Assert.Equal(-2f, stones[0].rb.velocity.y, 3);

		// The stone is moved to y 1 so the dust clone's position can be traced back to where it
		// vanished.
		stones[0].transform.position = new Vector3(0, 1, 0);
		GameObject ground = Tagged("ground", GroundLayer);
		// Two ground hits play the stone sound only once.
		EngineHost.Collide(stones[0].gameObject, ground);
		EngineHost.Collide(stones[0].gameObject, ground);
		Assert.Equal(1, Count(Aud._stonecollis));
		// After its 1.5 s the stone is hidden and returned to its start at y 10, leaving one
		// active dust clone at y 1.
		EngineHost.Run(1.5f);
		Assert.False(stones[0].gameObject.activeInHierarchy);
		Assert.Equal(10f, stones[0].transform.position.y);
		GameObject puff = Assert.Single(EngineHost.Named("Dust(Clone)"));
		Assert.Equal(1f, puff.transform.position.y);
		Assert.True(puff.activeInHierarchy);
		// By now the box's one-second turn has come round and the second stone is out.
		EngineHost.Run(1.5f);
		Assert.True(stones[1].gameObject.activeInHierarchy);
	}

	[Fact]
	public void PlatformDropsAfterTheTouchAndComesBack()
	{
		BuildAud();
		GGMovement gg = BuildHero(0, 0);
		fallingRock plat = Wire(New<fallingRock>("Platform"));
		plat.transform.position = new Vector3(3, 2, 0);
		plat.timer = 0.5f;
		// Untouched, the platform stays kinematic however long it waits.
		EngineHost.Run(1f);
		Assert.True(EngineHost.Kinematic(plat.rb));
		// The hero's touch starts the 0.5 s countdown, so after 0.6 s it is falling, dynamic, with
		// its collider off and one falling sound.
		EngineHost.Collide(plat.gameObject, gg.gameObject);
		EngineHost.Run(0.6f);
		Assert.True(plat.fall);
		Assert.False(EngineHost.Kinematic(plat.rb) || EngineHost.Enabled(plat.boxcol));
		Assert.Equal(1, Count(Aud._fallingplatform));

		// The platform is pushed down with a downward velocity so the reset below is seen to move
		// it back to y 2.
		plat.transform.position = new Vector3(3, -10, 0);
		plat.rb.velocity = new Vector2(0, -10);
		EngineHost.Run(1.1f);
		Assert.Equal(2f, plat.transform.position.y);
		// Issue 18, find 10: the fall speed is gone, so the kinematic platform stays at its start.
		Assert.Equal(Vector2.zero, plat.rb.velocity);
		// After the reset it is kinematic with its collider on and its appear effect playing, and
		// both count and fall are cleared.
		Assert.True(EngineHost.Kinematic(plat.rb) && EngineHost.Enabled(plat.boxcol) && plat.appear.isPlaying);
		Assert.False(plat.count || plat.fall);
	}

	[Fact]
	public void FireSpreadsAlongTheChainAndBurnsItWhenAllPartsCaught()
	{
		Fireable chain = Wire(New<Fireable>("Chain"));
		FireablePart[] parts = new FireablePart[3];
		// Three parts form a chain through their up and down links, each pointing back at the same
		// Fireable.
		for (int i = 0; i < 3; i++)
		{
			parts[i] = Wire(New<FireablePart>("Part" + i));
			parts[i].fireablescr = chain;
		}
		parts[0].upFireable = parts[1];
		parts[1].downFireable = parts[0];
		parts[1].upFireable = parts[2];
		parts[2].downFireable = parts[1];
		chain.fireableparts = parts;
		// After one frame the parts sit on layer 11 with trigger colliders.
		EngineHost.Frame();
		Assert.Equal(11, parts[2].gameObject.layer);
		Assert.True(EngineHost.IsTrigger(parts[0].boxcol));

		// A "hit2" hit does not light a part; a "hit4" hit does, and only that part at first.
		EngineHost.Trigger(parts[1].gameObject, Tagged("hit2"));
		Assert.False(parts[1].fired);
		EngineHost.Trigger(parts[1].gameObject, Tagged("hit4"));
		Assert.True(parts[1].fired && parts[1].firePS.isPlaying);
		Assert.False(parts[0].fired || parts[2].fired);
		// After 3.1 s the fire has reached both neighbours, but only one part has burned through:
		// the destroy clip has not played and the layer is still 11.
		EngineHost.Run(3.1f);
		Assert.True(parts[0].fired && parts[2].fired);
		Assert.Equal(1, chain.numberoffired);
		Assert.DoesNotContain(chain.firedestroy, Clips(chain.source));
		Assert.Equal(11, parts[0].gameObject.layer);

		// After another 3.1 s all three parts have burned, the destroy clip plays exactly once,
		// and every part moves to layer 10 with a solid, dynamic body and a black sprite.
		EngineHost.Run(3.1f);
		Assert.Equal(3, chain.numberoffired);
		Assert.Single(Clips(chain.source), chain.firedestroy);
		Assert.All(parts, p => Assert.Equal(10, p.gameObject.layer));
		Assert.False(EngineHost.IsTrigger(parts[2].boxcol) || EngineHost.Kinematic(parts[2].rb));
		Assert.Equal(Color.black, parts[0].spr.color);
		Assert.Empty(EngineHost.Errors);
	}
}
