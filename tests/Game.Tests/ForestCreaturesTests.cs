/*
 * Checks forest enemies and hazards with the shared Aud and hero from Build. The Tagged helper
 * makes tagged collider objects to touch them with. Each test triggers or collides objects through
 * EngineHost, then checks sounds, animator states, particle systems, enabled components and
 * rigidbody modes. Several tests turn an object off and on to check that it returns to its start
 * state. CameraShaken reports shake by checking whether the camera has left the hero.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J22: forest creatures and hazards (Wolf, deadtreebox, Kaktus, KaktusTutorial, Uley, Owl, Foot, FootKaktus, FootRight).</summary>
public class ForestCreaturesTests : SceneTest
{
	GGMovement gg;
	Aud aud;

	void Build(float heroX = 0)
	{
		aud = BuildAud();
		gg = BuildHero(heroX, 0);
	}

	/// <summary>
	/// Names the object after its tag and gives it a BoxCollider2D so triggers and collisions can
	/// use it.
	/// </summary>
	static GameObject Tagged(string tag, float x = 0, float y = 0, int layer = 0)
	{
		GameObject go = Obj(tag, x, y);
		go.tag = tag;
		go.layer = layer;
		Add<BoxCollider2D>(go);
		return go;
	}

	/// <summary>
	/// Runs one frame and counts any gap between camera and hero as shake. This assumes an unshaken
	/// camera sits exactly on the hero.
	/// </summary>
	bool CameraShaken()
	{
		EngineHost.Frame();
		return !gg.cameraScript.transform.position.Equals(gg.transform.position);
	}

	[Fact]
	public void WolfChasesTheHeroAndDiesOnAHitTag()
	{
		Build();
		Flag flag = New<Flag>("Flag");
		flag.enemies = 1;
		flag.ggscr = gg;
		flag.camscr = gg.cameraScript;
		Wolf wolf = New<Wolf>("Wolf");
		wolf.transform.position = new Vector3(5, 0, 0);
		wolf.rb = Add<Rigidbody2D>(wolf.gameObject);
		wolf.hunahpu = gg.gameObject;
		wolf.ggscr = gg;
		wolf.flagscr = Wire(flag);
		wolf.force = 100;
		Wire(wolf);
		EngineHost.Load();
		// With the hero to its left, the first frame turns the wolf left, sets x velocity -2 and
		// plays richanie once.
		EngineHost.Frame();
		Assert.True(wolf.isFacingLeft);
		Assert.Equal(-2f, wolf.rb.velocity.x, 0.001f);
		Assert.Equal(new[] { wolf.richanie }, Clips(wolf.source));

		gg.transform.position = new Vector3(10, 0, 0);
		EngineHost.Frame();
		// After the hero moves to x 10, two frames turn the wolf right (scale x -1). The velocity
		// is still -2 at this point.
		EngineHost.Frame();
		Assert.False(wolf.isFacingLeft);
		Assert.Equal(-1f, wolf.transform.localScale.x);
		Assert.Equal(-2f, wolf.rb.velocity.x, 0.001f);
		EngineHost.Collide(wolf.gameObject, gg.gameObject);
		Assert.Equal(wolf.ggdeath, Clips(wolf.source).Last());

		// Touching the hero leaves the enemy count at 1. A hit3 object kills the wolf, which drops
		// the count to 0, marks the flag ready and turns the wolf kinematic with its visuals and
		// collider off.
		EngineHost.Trigger(wolf.gameObject, gg.gameObject);
		Assert.Equal(1, flag.curenemies);
		EngineHost.Trigger(wolf.gameObject, Tagged("hit3"));
		Assert.Equal(0, flag.curenemies);
		Assert.True(flag.ready && wolf.ps.isPlaying && EngineHost.Kinematic(wolf.rb));
		Assert.False(EngineHost.Enabled(wolf.polcol) || EngineHost.Enabled(wolf.spr) || EngineHost.Enabled(wolf.anim));

		wolf.gameObject.SetActive(false);
		wolf.transform.position = new Vector3(30, 0, 0);
		// Reactivating puts the wolf back at (5,0,0) and undoes every death change, whatever it
		// was moved to meanwhile.
		wolf.gameObject.SetActive(true);
		Assert.Equal(new Vector3(5, 0, 0), wolf.transform.position);
		Assert.False(EngineHost.Kinematic(wolf.rb) || wolf.ps.isPlaying);
		Assert.True(EngineHost.Enabled(wolf.polcol) && EngineHost.Enabled(wolf.spr) && EngineHost.Enabled(wolf.anim));

		gg.dead = true;
		EngineHost.Frame();
		Vector2 v = wolf.rb.velocity;
		EngineHost.Frame();
		// Once the hero is dead the wolf's velocity no longer changes between frames.
		Assert.Equal(v, wolf.rb.velocity);
		Assert.True(wolf.ggdead);
		Assert.False(EngineHost.Enabled(wolf.anim));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void DeadTreeBoxDropsOnlyOnHit2AndHangsAgainOnReset()
	{
		Build();
		deadtreebox box = New<deadtreebox>("DeadTreeBox");
		box.transform.position = new Vector3(3, 4, 0);
		box.hj = Add<HingeJoint2D>(box.gameObject);
		EngineHost.Load();
		// hit1 leaves the hinge on. hit2 frees it and plays enemyhitted once. Reactivating
		// re-enables the hinge and restores (3,4,0).
		EngineHost.Trigger(box.gameObject, Tagged("hit1"));
		Assert.True(EngineHost.Enabled(box.hj));
		EngineHost.Trigger(box.gameObject, Tagged("hit2"));
		Assert.False(EngineHost.Enabled(box.hj));
		Assert.Equal(new[] { aud.enemyhitted }, Clips(aud.enemy));
		box.transform.position = new Vector3(3, -2, 0);
		box.gameObject.SetActive(false);
		box.gameObject.SetActive(true);
		Assert.True(EngineHost.Enabled(box.hj));
		Assert.Equal(new Vector3(3, 4, 0), box.transform.position);
	}

	[Fact]
	public void KaktusWarnsGlowsAndAttacksTowardTheHero()
	{
		Build(-3);
		Kaktus k = Wire(New<Kaktus>("Kaktus"));
		k.hunahpu = gg.gameObject;
		k.tochTimer = 0.5f;
		k.untochTimer = 1;
		k.attackTimer = 3;
		k.green.SetActive(false);
		GameObject push = Tagged("push");
		// Seeds EngineHost's random source so the run repeats.
		EngineHost.Seed(1);
		EngineHost.Load();
		// The hero alone does not count as a touch. Only the "push" object starts the glow timer.
		EngineHost.Trigger(k.gameObject, gg.gameObject);
		Assert.False(k.toched);

		EngineHost.Trigger(k.gameObject, push);
		EngineHost.Run(0.4f);
		// With tochTimer 0.5, green is still off at 0.4 s and on by 0.6 s. richanie follows by 1.1
		// s, and the attack state is reached by 3.1 s.
		Assert.False(k.green.activeInHierarchy);
		EngineHost.Run(0.2f);
		Assert.True(k.green.activeInHierarchy);
		EngineHost.Run(0.5f);
		Assert.Equal(new[] { k.richanie }, Clips(k.sor));
		Assert.Null(EngineHost.State(k.anim));
		EngineHost.Run(2f);
		Assert.Equal("KaktusAttack", EngineHost.State(k.anim));
		// With the hero on the left at x -3, the attack sprite keeps scale x 1.
		Assert.Equal(1f, k.attacksprite.transform.localScale.x);
		k.Am();
		Assert.Equal(k.am, Clips(k.sor).Last());

		// After the push leaves, untochTimer 1 turns green off within 1.1 s. A new touch plays
		// richanie a second time.
		EngineHost.Trigger(k.gameObject, push, "Exit");
		EngineHost.Run(1.1f);
		Assert.False(k.green.activeInHierarchy);
		EngineHost.Trigger(k.gameObject, push);
		EngineHost.Run(1.1f);
		Assert.Equal(2, Clips(k.sor).Count(c => c == k.richanie));

		EngineHost.Collide(k.gameObject, Tagged("enemy", 5));
		// Colliding with an "enemy" object at x 5 flips the attack sprite to scale x -1.
		Assert.Equal(-1f, k.attacksprite.transform.localScale.x);
	}

	[Fact]
	public void KaktusTutorialGlowsWhileTouched()
	{
		KaktusTutorial k = Wire(New<KaktusTutorial>("KaktusTutorial"));
		k.tochTimer = 0.5f;
		k.untochTimer = 1;
		k.green.SetActive(false);
		GameObject any = Tagged("Untagged");
		EngineHost.Load();
		EngineHost.Trigger(k.gameObject, any);
		// Any tag counts here. Green is on 0.6 s after the touch and stays on for 0.9 s after the
		// exit, then goes off by 1.1 s.
		EngineHost.Run(0.6f);
		Assert.True(k.green.activeInHierarchy);
		EngineHost.Trigger(k.gameObject, any, "Exit");
		EngineHost.Run(0.9f);
		Assert.True(k.green.activeInHierarchy);
		EngineHost.Run(0.2f);
		Assert.False(k.green.activeInHierarchy);
	}

	[Fact]
	public void HiveReleasesBeesThenFallsOnTheFourthBubbleAndLands()
	{
		Uley u = New<Uley>("Uley");
		u.transform.position = new Vector3(0, 5, 0);
		u.rb = Add<Rigidbody2D>(u.gameObject);
		u.boxcol = Add<BoxCollider2D>(u.gameObject);
		Wire(u);
		GameObject bubble = Tagged("bubble");
		EngineHost.Load();
		ParticleSystem[] streams = { u.ps1, u.ps2, u.ps3 };
		// Each of the first three bubbles starts the next bee stream in order and plays clBeesOne,
		// with the hive still kinematic.
		for (int i = 0; i < 3; i++)
		{
			EngineHost.Collide(u.gameObject, bubble);
			Assert.True(streams[i].isPlaying);
			Assert.True(EngineHost.Kinematic(u.rb));
		}
		// The fourth bubble plays clBeesOne again and clFalling, and makes the hive dynamic so it
		// falls.
		EngineHost.Collide(u.gameObject, bubble);
		Assert.False(EngineHost.Kinematic(u.rb));
		Assert.Equal(new[] { u.clBeesOne, u.clBeesOne, u.clBeesOne, u.clBeesOne, u.clFalling }, Clips(u.source));

		u.transform.position = new Vector3(0, -1, 0);
		// Hitting a ground-layer object makes the hive kinematic, turns its collider into a
		// trigger, starts psuley and the sound, and hides the sprite.
		EngineHost.Collide(u.gameObject, Tagged("Floor", 0, -2, GroundLayer));
		Assert.True(EngineHost.Kinematic(u.rb) && EngineHost.IsTrigger(u.boxcol) && u.psuley.isPlaying && EngineHost.Playing(u.source));
		Assert.False(EngineHost.Enabled(u.spr));

		u.gameObject.SetActive(false);
		u.gameObject.SetActive(true);
		// Reactivating resets state to 0, moves the hive back to (0,5,0), and undoes the landing
		// changes.
		Assert.Equal(0, u.state);
		Assert.Equal(new Vector3(0, 5, 0), u.transform.position);
		Assert.False(EngineHost.IsTrigger(u.boxcol) || EngineHost.Playing(u.source) || u.ps1.isPlaying);
		Assert.True(EngineHost.Enabled(u.spr));
	}

	[Fact]
	public void OwlStartlesOnlyOnHit1()
	{
		Build();
		Owl owl = Wire(New<Owl>("Owl"));
		EngineHost.Load();
		// hit2 does not startle the owl. hit1 starts its sound, particles and "Owl" state, with
		// one clip on aud.enemy.
		EngineHost.Trigger(owl.gameObject, Tagged("hit2"));
		Assert.False(EngineHost.Playing(owl.sor) || owl.ps.isPlaying);
		EngineHost.Trigger(owl.gameObject, Tagged("hit1"));
		Assert.True(EngineHost.Playing(owl.sor) && owl.ps.isPlaying);
		Assert.Equal("Owl", EngineHost.State(owl.anim));
		Assert.Single(Clips(aud.enemy));
	}

	[Fact]
	public void FeetStompTheHeroAndTheCactus()
	{
		Build();
		FootKaktus fk = Wire(New<FootKaktus>("FootKaktus"));
		Foot foot = New<Foot>("Foot");
		foot.fk = fk;
		Wire(foot);
		FootRight right = Wire(New<FootRight>("FootRight"));
		GameObject kaktus = Tagged("kaktus", 7, 1);
		EngineHost.Load();
		EngineHost.Frame();

		// The foot's kaktus bool follows the cactus entering and leaving. The attack bool stays
		// set after the hero leaves.
		EngineHost.Trigger(foot.gameObject, kaktus);
		Assert.True(foot.anim.GetBool("kaktus"));
		EngineHost.Trigger(foot.gameObject, kaktus, "Exit");
		Assert.False(foot.anim.GetBool("kaktus"));
		EngineHost.Trigger(foot.gameObject, gg.gameObject);
		EngineHost.Trigger(foot.gameObject, gg.gameObject, "Exit");
		Assert.True(foot.anim.GetBool("attack"));
		// The two event calls play three clips in total: top, lauf and vjih.
		foot.Top();
		foot.Vj();
		Assert.Equal(new[] { fk.top, fk.lauf, fk.vjih }, Clips(fk.sor));
		Assert.True(CameraShaken());

		EngineHost.Run(1.1f);
		// The camera shake is over by 1.1 s.
		Assert.False(CameraShaken());
		// FootKaktus plays pain and places its particle system on the cactus it touched.
		EngineHost.Trigger(fk.gameObject, kaktus);
		Assert.True(fk.anim.GetBool("kaktus") && fk.ps.isPlaying);
		Assert.Equal(kaktus.transform.position, fk.ps.transform.position);
		Assert.Equal(fk.pain, Clips(fk.sor).Last());

		// FootRight ignores the cactus and reacts only to the hero, playing vhii then haha.
		EngineHost.Trigger(right.gameObject, kaktus);
		Assert.Null(EngineHost.State(right.anim));
		EngineHost.Trigger(right.gameObject, gg.gameObject);
		Assert.Equal("FootRight", EngineHost.State(right.anim));
		Assert.Equal(new[] { right.vhii, right.haha }, Clips(right.sor));
		Assert.Empty(EngineHost.Errors);
	}
}
