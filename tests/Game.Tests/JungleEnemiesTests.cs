/*
 * Covers jungle enemies and hazards. Indians from Small share one Flag whose enemy counter drops
 * by one per kill and marks the flag ready at zero. Each enemy dies only from certain hit tags.
 * Walls break on given tags and come back when re-enabled. The poison cloud drifts, and the thorn
 * bush fires pins only while the hero is alive and in range. Disabling and enabling an object
 * checks that it resets to its starting state.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J30: jungle enemies, walls and hazards (BigIndian, SmallIndian, JungleWall(2), RootWall, PoisonCloud, KoluchkaFire, Pin).</summary>
public class JungleEnemiesTests : SceneTest
{
	Flag BuildFlag(int enemies)
	{
		Flag flag = Wire(New<Flag>("Flag"));
		// curenemies counts down from this value.
		flag.enemies = enemies;
		return flag;
	}

	SmallIndian Small(Flag flag, float x)
	{
		SmallIndian s = Wire(New<SmallIndian>("Small"));
		s.transform.position = new Vector3(x, 0, 0);
		s.flagscr = flag;
		return s;
	}

	[Fact]
	public void EachKillCountsOneEnemyWhateverTheHitTag()
	{
		BuildAud();
		Flag flag = BuildFlag(3);
		SmallIndian fired = Small(flag, 0), cut = Small(flag, 5);
		BigIndian big = Wire(New<BigIndian>("Big"));
		big.flagscr = flag;
		EngineHost.Frame();

		// issue 4, item 3: "hit4" used to run Death twice and leave the counter one below zero.
		EngineHost.Trigger(fired.gameObject, Tagged("hit4"));
		Assert.Equal(2, flag.curenemies);
		// A "hit4" kill plays the fire effect and turns off the collider and the sprite; a "hit1"
		// kill plays the plain effect instead.
		Assert.True(fired.dead && fired.firePS.isPlaying);
		Assert.False(fired.ps.isPlaying || EngineHost.Enabled(fired.circcol) || EngineHost.Enabled(fired.spr));
		EngineHost.Trigger(cut.gameObject, Tagged("hit1"));
		Assert.True(cut.ps.isPlaying && !cut.firePS.isPlaying);
		// BigIndian dies from "hit5" with its fire effect.
		EngineHost.Trigger(big.gameObject, Tagged("hit5"));
		Assert.True(big.firePs.isPlaying && !big.ps.isPlaying);

		Assert.Equal(0, flag.curenemies);
		Assert.True(flag.ready && flag.uiFlag.activeInHierarchy);
		// The label shows the remaining count as text.
		Assert.Equal("0", EngineHost.Text(flag.enemiesLabel));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SmallIndianTakesHit5AndRocksOnce()
	{
		BuildAud();
		Flag flag = BuildFlag(2);
		SmallIndian a = Small(flag, 0), b = Small(flag, 5);
		EngineHost.Load();
		EngineHost.Trigger(a.gameObject, Tagged("hit5"));
		// A rock collision also kills a small Indian, using the plain effect.
		EngineHost.Collide(b.gameObject, Tagged("rock"));
		Assert.Equal(0, flag.curenemies);
		Assert.True(flag.ready);
		Assert.True(a.firePS.isPlaying && b.ps.isPlaying);
	}

	[Fact]
	public void UntaggedTouchesKillNobody()
	{
		BuildAud();
		Flag flag = BuildFlag(2);
		SmallIndian small = Small(flag, 0);
		BigIndian big = Wire(New<BigIndian>("Big"));
		big.flagscr = flag;
		EngineHost.Load();
		GameObject other = Tagged("Untagged");
		EngineHost.Trigger(small.gameObject, other);
		EngineHost.Trigger(big.gameObject, other);
		// BigIndian ignores "hit1", which kills the small one.
		EngineHost.Trigger(big.gameObject, Tagged("hit1"));
		Assert.False(small.dead || big.dead);
		Assert.Equal(2, flag.curenemies);
	}

	[Fact]
	public void PatrolTurnsAtItsEndsAndReEnableRevives()
	{
		BuildAud();
		Flag flag = BuildFlag(1);
		SmallIndian s = Small(flag, 4);
		s.distX = -3;
		s.speed = 2;
		s.isFacingLeft = true;
		EngineHost.Frame();
		// targetposX is the start x plus distX: 4 + (-3) = 1. Facing left it moves at -speed,
		// which is -2.
		Assert.Equal(1f, s.targetposX);
		Assert.Equal(-2f, s.rb.velocity.x);

		// Reaching x 1 turns it right with an x scale of -1; the velocity follows one frame later.
		s.transform.position = new Vector3(1, 0, 0);
		EngineHost.Frame();
		Assert.False(s.isFacingLeft);
		Assert.Equal(-1f, s.transform.localScale.x);
		EngineHost.Frame();
		Assert.Equal(2f, s.rb.velocity.x);

		s.transform.position = new Vector3(3, 0, 0);
		// A "smallIndTrig" contact turns it back left before it reaches its far end.
		EngineHost.Trigger(s.gameObject, Tagged("smallIndTrig"));
		EngineHost.Frame();
		Assert.True(s.isFacingLeft);

		// "deathup" kills it. Re-enabling revives it at its start x of 4 with the collider and
		// sprite on.
		EngineHost.Trigger(s.gameObject, Tagged("deathup"));
		Assert.True(s.dead);
		s.gameObject.SetActive(false);
		s.gameObject.SetActive(true);
		Assert.False(s.dead);
		Assert.Equal(4f, s.transform.position.x);
		Assert.True(EngineHost.Enabled(s.circcol) && EngineHost.Enabled(s.spr));
	}

	[Fact]
	public void WallsBreakOnlyForHitsAndComeBack()
	{
		BuildAud();
		JungleWall wall = Wire(New<JungleWall>("Wall"));
		JungleWall2 wall2 = Wire(New<JungleWall2>("Wall2"));
		EngineHost.Load();
		// JungleWall ignores "hit4" but breaks on "hit1", turning off its box collider and playing
		// the root clip and then the damage clip; JungleWall2 breaks on "ball".
		EngineHost.Collide(wall.gameObject, Tagged("hit4"));
		Assert.True(wall.wall.activeInHierarchy);
		EngineHost.Collide(wall.gameObject, Tagged("hit1"));
		Assert.False(wall.wall.activeInHierarchy || EngineHost.Enabled(wall.boxcol));
		Assert.Equal(new[] { wall.root, wall.damage }, Clips(wall.source));
		EngineHost.Trigger(wall2.gameObject, Tagged("ball"));
		Assert.False(wall2.wall.activeInHierarchy);
		Assert.True(wall2.ps.isPlaying);
		wall.gameObject.SetActive(false);
		wall.gameObject.SetActive(true);
		Assert.True(wall.wall.activeInHierarchy && EngineHost.Enabled(wall.boxcol));
	}

	[Fact]
	public void RootWallNeedsFiveHit1OrOneHit2()
	{
		BuildAud();
		RootWall wall = Wire(New<RootWall>("Roots"));
		EngineHost.Frame();
		GameObject hit1 = Tagged("hit1");
		// Four "hit1" contacts only shake the wall with the small particles, and the fifth breaks
		// it. A single "hit2" breaks it outright.
		for (int i = 0; i < 4; i++) EngineHost.Trigger(wall.gameObject, hit1);
		Assert.True(wall.roots.activeInHierarchy);
		Assert.True(wall.particlesS.isPlaying && !wall.particlesB.isPlaying);
		EngineHost.Trigger(wall.gameObject, hit1);
		Assert.False(wall.roots.activeInHierarchy || EngineHost.Enabled(wall.boxcol));
		Assert.True(wall.particlesB.isPlaying);
		// After 0.3 seconds the wall is back at its original local x.
		EngineHost.Run(0.3f);
		Assert.Equal(wall.originalPos.x, wall.transform.localPosition.x);

		wall.gameObject.SetActive(false);
		wall.gameObject.SetActive(true);
		Assert.True(wall.roots.activeInHierarchy);
		EngineHost.Trigger(wall.gameObject, Tagged("hit2"));
		Assert.False(wall.roots.activeInHierarchy);
	}

	[Fact]
	public void CloudDriftsAndThornsFireOnlyAtALivingHeroInRange()
	{
		BuildAud();
		GGMovement gg = BuildHero(0, 0);
		PoisonCloud cloud = New<PoisonCloud>("Cloud");
		cloud.ggmove = gg;
		cloud.speed = 1;
		cloud.vertspeed = 0.5f;
		// With timer 1 the first pin is out by 1.04 seconds, and the shoot clip plays at vol 0.7;
		// the hero at x 0 is within dist 5 of the bush at x 3.
		KoluchkaFire bush = Wire(New<KoluchkaFire>("Bush"));
		bush.transform.position = new Vector3(3, 0, 0);
		(bush.player, bush.ggscr, bush.timer, bush.dist, bush.vol) = (gg.gameObject, gg, 1, 5, 0.7f);
		Pin pin = Wire(New<Pin>("Pin", bush.gameObject));
		pin.timer = 0.5f;
		bush.pins = new[] { pin.gameObject, null };
		EngineHost.Load();
		Assert.False(pin.gameObject.activeInHierarchy);

		EngineHost.Run(1.04f);
		Assert.True(pin.gameObject.activeInHierarchy);
		Assert.Equal(0.7f, EngineHost.Played(bush.source).Single(p => p.Key == bush.shoot).Value);
		// Drift at speed 1 and vertspeed 0.5 for 1.04 seconds gives (1.04, 0.52).
		Assert.Equal(1.04f, cloud.transform.position.x, 3);
		Assert.Equal(0.52f, cloud.transform.position.y, 3);
		// A pin touching the hero disappears.
		EngineHost.Trigger(pin.gameObject, gg.gameObject);
		Assert.False(pin.gameObject.activeInHierarchy);

		// Once the hero is dead the bush stops firing and the cloud stops moving; re-enabling puts
		// the cloud back at x 0.
		gg.dead = true;
		EngineHost.Run(1.1f);
		Assert.False(pin.gameObject.activeInHierarchy);
		Assert.Single(Clips(bush.source));
		Assert.Equal(1.04f, cloud.transform.position.x, 3);
		cloud.gameObject.SetActive(false);
		cloud.gameObject.SetActive(true);
		Assert.Equal(0f, cloud.transform.position.x);
	}

	[Fact]
	public void ThornsWaitWhileTheHeroIsFarAndPinsFadeOnTheirOwn()
	{
		BuildAud();
		GGMovement gg = BuildHero(0, 0);
		KoluchkaFire bush = Wire(New<KoluchkaFire>("Bush"));
		bush.transform.position = new Vector3(10, 0, 0);
		(bush.player, bush.ggscr, bush.timer, bush.dist) = (gg.gameObject, gg, 0.5f, 5);
		Pin pin = Wire(New<Pin>("Pin", bush.gameObject));
		pin.timer = 0.3f;
		bush.pins = new[] { pin.gameObject };
		// The hero at x 0 is 10 units from the bush, beyond dist 5, so no shot comes in 1.2
		// seconds.
		EngineHost.Run(1.2f);
		Assert.Empty(Clips(bush.source));

		// At x 6 the hero is 4 units away, so a pin appears; with its timer of 0.3 it hides itself
		// within 0.34 seconds.
		gg.transform.position = new Vector3(6, 0, 0);
		for (int i = 0; i < 30 && !pin.gameObject.activeInHierarchy; i++) EngineHost.Frame();
		EngineHost.Run(0.34f);
		Assert.False(pin.gameObject.activeInHierarchy);
		Assert.Single(Clips(bush.source));
	}
}
