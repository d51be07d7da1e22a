/*
 * Scene tests for the spider enemies. Each test builds objects through the SceneTest helpers,
 * loads the host, then steps frames or fires collisions and triggers and asserts on fields,
 * animator bools, velocities and clips. The boss tests start the spider at x 10 and the hero at
 * the origin, so the hero is 10 units to its left, inside the spider's 15-unit horizontal range
 * and 3-unit vertical range.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J37: spiders (SpiderBoss, SpiderPart, SpiderDown, SpiderJumperAss).</summary>
public class SpiderTests : SceneTest
{
	[Fact]
	public void SpiderChargesTheHeroOnItsLeftReturnsHomeAndDiesToABomb()
	{
		BuildAud();
		GGMovement hero = BuildHero();
		Flag flag = Wire(New<Flag>("Flag"));
		flag.enemies = 1;
		SpiderBoss spider = Wire(Mech.Own(New<SpiderBoss>("Spider")));
		spider.transform.position = new Vector3(10, 0, 0);
		spider.indian = hero.gameObject;
		spider.ggscript = hero;
		spider.flagscr = flag;
		spider.dist = 15;
		spider.distY = 3;
		spider.speedRun = 8;
		spider.speedBack = 2;
		EngineHost.Load();
		EngineHost.Frame();
		// With the hero inside both ranges, the first frame starts the charge: the run flag and
		// the run bool are set and the spider's source plays.
		Assert.True(spider.runForwm && spider.anim.GetBool("run") && EngineHost.Playing(spider.source));
		// speedRun 8 is applied toward the hero on the left, so it shows as a negative x velocity.
		Assert.Equal(new Vector2(-8, 0), spider.rb.velocity);
		spider.transform.position = new Vector3(5, 0, 0);
		EngineHost.Frame();
		Assert.False(spider.anim.GetBool("startpos"));

		// Raising the hero to y 4 puts him outside distY 3, so the charge ends and the spider
		// walks back right at speedBack 2.
		hero.transform.position = new Vector3(0, 4, 0);
		EngineHost.Frame();
		Assert.False(spider.runForwm || EngineHost.Playing(spider.source));
		Assert.Equal(new Vector2(2, 0), spider.rb.velocity);
		hero.transform.position = new Vector3(0, 0, 0);
		// At x -1 the hero stands to the spider's right, and no charge starts even though he is
		// within range.
		spider.transform.position = new Vector3(-1, 0, 0);
		EngineHost.Frame();
		Assert.False(spider.runForwm);
		// At x 9.8, 0.2 short of the start x of 10, the spider already counts as home, and with
		// the hero again on its left it charges.
		spider.transform.position = new Vector3(9.8f, 0, 0);
		EngineHost.Frame();
		Assert.True(spider.runForwm);
		Assert.True(spider.onStartPos && spider.anim.GetBool("startpos"));

		// A bomb kills the spider: its body hides, the death clip is the last one played and the
		// flag's enemy count drops from 1 to 0.
		EngineHost.Collide(spider.gameObject, SceneTest.Tagged("bomb"));
		Assert.True(spider.dead && !spider.spiderbody.activeInHierarchy);
		Assert.Equal(spider.clDeath, Clips(spider.source).Last());
		Assert.Equal(0, flag.curenemies);
		spider.transform.position = new Vector3(0, 0, 0);
		spider.onStartPos = false;
		EngineHost.Frame();
		// A dead spider away from home still walks back at speedBack.
		Assert.Equal(new Vector2(2, 0), spider.rb.velocity);

		// Toggling the object off and on revives the spider at its starting position.
		spider.gameObject.SetActive(false);
		spider.gameObject.SetActive(true);
		Assert.False(spider.dead);
		Assert.Equal(new Vector3(10, 0, 0), spider.transform.position);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SpiderWalksHomeWhileTheHeroIsDead()
	{
		BuildAud();
		GGMovement hero = BuildHero();
		SpiderBoss spider = Wire(Mech.Own(New<SpiderBoss>("Spider")));
		spider.transform.position = new Vector3(10, 0, 0);
		spider.indian = hero.gameObject;
		spider.ggscript = hero;
		spider.dist = 15;
		spider.distY = 3;
		spider.speedBack = 2;
		EngineHost.Load();
		// The spider is off its start at x 3 and the hero is dead, so it walks home at 2 instead
		// of charging, although he is within range.
		spider.transform.position = new Vector3(3, 0, 0);
		spider.onStartPos = false;
		hero.dead = true;
		EngineHost.Frame();
		Assert.False(spider.runForwm);
		Assert.Equal(new Vector2(2, 0), spider.rb.velocity);
	}

	[Fact]
	public void SpiderPartPacesBetweenItsStartAndTheTarget()
	{
		SpiderPart part = New<SpiderPart>("Part");
		part.rb = Add<Rigidbody2D>(Wire(part).spidersparticles);
		part.speed = 2;
		// The target sits at x -5, left of the part at the origin, so the part faces left on the
		// first frame and moves at -speed on the next.
		Mech.At(part.target.transform, -5, 0);
		EngineHost.Load();
		EngineHost.Frame();
		Assert.True(part.isFacingLeft);
		EngineHost.Frame();
		Assert.Equal(-2f, part.rb.velocity.x);
		// At x -5.1, just past the target, the part turns right, then moves at +2 with its x scale
		// back at 1.
		part.spidersparticles.transform.position = new Vector3(-5.1f, 0, 0);
		EngineHost.Frame();
		Assert.False(part.isFacingLeft);
		EngineHost.Frame();
		Assert.Equal(2f, part.rb.velocity.x);
		Assert.Equal(1f, part.spidersparticles.transform.localScale.x);
	}

	[Fact]
	public void HangingSpiderMovesOnlyWhileTheHeroIsUnderIt()
	{
		BuildAud();
		GGMovement hero = BuildHero();
		SpiderDown down = Wire(New<SpiderDown>("SpiderDown"));
		EngineHost.Load();
		// The stop bool is set after load; an enemy-tagged trigger leaves it set, only the hero
		// entering clears it, and his exit sets it again.
		Assert.True(down.anim.GetBool("stop"));
		EngineHost.Trigger(down.gameObject, SceneTest.Tagged("enemy"));
		Assert.True(down.anim.GetBool("stop"));
		EngineHost.Trigger(down.gameObject, hero.gameObject);
		Assert.False(down.anim.GetBool("stop"));
		EngineHost.Trigger(down.gameObject, hero.gameObject, "Exit");
		Assert.True(down.anim.GetBool("stop"));
	}

	[Fact]
	public void SpiderBackBouncesTheFallingHeroByHisFallSpeed()
	{
		Aud aud = BuildAud();
		GGMovement hero = BuildHero();
		SpiderJumperAss jumper = New<SpiderJumperAss>("SpiderAss");
		jumper.jumpforce = 100;
		EngineHost.Load();
		// Falling at 10 units per second, the hero leaves at +10, which matches the size of his
		// fall speed, and the jumper clip plays on the shared other source.
		hero.rigidbody2D.velocity = new Vector2(0, -10);
		EngineHost.Trigger(jumper.gameObject, hero.gameObject);
		Assert.Equal(10f, hero.rigidbody2D.velocity.y, 3);
		Assert.Contains(aud.jumper, Clips(aud.other));
	}
}
