/*
 * Scene tests for the priest and his aimed meteor, the swamp priest's teleport, the meteor zones
 * and the rolling great meteor. The Meteor helper creates a meteor component, fills its explode
 * and smoke fields with child objects, wires it and hides explode. BuildPriest places a priest at
 * (10, 5) and gives him an inactive single meteor as the object he clones. Tests advance time with
 * Run or Frame, fire triggers, collisions or messages, and check positions, velocities, animator
 * values and clips.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J29: swamp priests and meteors (Priest, MeteorSingle, SwampPriest, Meteor_Spawn, MeteorSpawn, MeteorFall, GreatMeteor).</summary>
public class SwampPriestTests : SceneTest
{
	// A meteor the scripts clone: explode and smoke are its children, explode hidden.
	static T Meteor<T>(string name, GameObject parent = null) where T : MonoBehaviour
	{
		T m = New<T>(name, parent);
		foreach (string part in new[] { "explode", "smoke" })
			typeof(T).GetField(part).SetValue(m, Obj(part, m.gameObject));
		Wire(m);
		((GameObject)typeof(T).GetField("explode").GetValue(m)).SetActive(false);
		return m;
	}

	Priest BuildPriest(GGMovement gg, Flag flag)
	{
		Priest p = New<Priest>("Priest");
		p.transform.position = new Vector3(10, 5, 0);
		// The meteor point is a child up before the priest, who faces left.
		p.metsinglepoint = Obj("metsinglepoint", 8.5f, 7, p.gameObject).transform;
		Wire(p);
		p.player = gg.gameObject;
		p.flagscr = flag;
		p.attacktime = 2;
		MeteorSingle m = Meteor<MeteorSingle>("MeteorSingle");
		m.player = gg.gameObject;
		m.timer = 3;
		m.initialRotation = MeteorSingle.spriteRotation.down;
		// The template stays inactive; only its clones act, with a 3-second timer and a downward
		// starting sprite.
		m.gameObject.SetActive(false);
		p.meteorSingle = m.gameObject;
		return p;
	}

	[Fact]
	public void PriestAttacksWithAimedMeteorsAndDiesOnHit3()
	{
		BuildAud();
		GGMovement gg = BuildHero(11.5f, 0);
		Flag flag = Wire(New<Flag>("Flag"));
		flag.enemies = 1;
		Priest p = BuildPriest(gg, flag);
		// The attack bool is still false at 2.9 seconds and is set by 3.1.
		EngineHost.Run(2.9f);
		Assert.False(p.anim.GetBool("attack"));
		EngineHost.Run(0.2f);
		Assert.True(p.anim.GetBool("attack"));

		// Attack and SetBoolAttFalse are sent as messages. The first clones the meteor at the
		// meteor point; the second clears the attack bool.
		EngineHost.Send(p.gameObject, "Attack");
		EngineHost.Send(p.gameObject, "SetBoolAttFalse");
		Assert.False(p.anim.GetBool("attack"));
		MeteorSingle m = EngineHost.Named("MeteorSingle(Clone)").Single().GetComponent<MeteorSingle>();
		// The priest turned to the hero on his right, and the point turned with him.
		Assert.Equal(new Vector3(11.5f, 7, 0), m.transform.position);
		Assert.True(m.gameObject.activeInHierarchy);
		Assert.Contains(Aud._instmeteor, Clips(Aud.s_other));
		EngineHost.Frame();
		// The hero is directly below at x 11.5, so the aimed meteor falls at 8 along -y with no x
		// speed.
		Assert.Equal(0f, m.rb.velocity.x, 3);
		Assert.Equal(-8f, m.rb.velocity.y, 3);

		// A ground-layer trigger shows explode. Unity's bool conversion of a destroyed object is
		// false, so the next asserts show the meteor destroyed while explode lives on for up to 2
		// more seconds.
		EngineHost.Trigger(m.gameObject, Tagged("ground", GroundLayer));
		GameObject explode = m.explode;
		Assert.True(explode.activeInHierarchy);
		EngineHost.Frame();
		Assert.False(m);
		Assert.True(explode);
		EngineHost.Run(2f);
		Assert.False(explode);

		// A hit3 kills him: dead and deadjump are set, collider and animator are disabled, and the
		// enemy count drops to 0. It is still 0 after he hides 4.1 seconds later, so the death
		// counts once.
		EngineHost.Trigger(p.gameObject, Tagged("hit3"));
		EngineHost.Frame();
		Assert.True(p.dead && p.deadjump);
		Assert.False(EngineHost.Enabled(p.circcol) || EngineHost.Enabled(p.anim));
		Assert.Equal(0, flag.curenemies);
		EngineHost.Run(4.1f);
		Assert.False(p.gameObject.activeInHierarchy);
		Assert.Equal(0, flag.curenemies);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void UnhitMeteorBurstsOnItsTimerAndHit1SparesThePriest()
	{
		BuildAud();
		GGMovement gg = BuildHero(10, 0);
		Flag flag = Wire(New<Flag>("Flag"));
		Priest p = BuildPriest(gg, flag);
		EngineHost.Frame();
		p.Attack();
		MeteorSingle m = EngineHost.Named("MeteorSingle(Clone)").Single().GetComponent<MeteorSingle>();
		EngineHost.Run(2.9f);
		Assert.True(m);
		EngineHost.Run(0.2f);
		// An unhit meteor still exists at 2.9 seconds and is gone by 3.1, matching its timer of 3.
		Assert.False(m);
		// Hit1 does not kill a priest.
		EngineHost.Trigger(p.gameObject, Tagged("hit1"));
		EngineHost.Frame();
		Assert.False(p.dead);
		// A non-swamp priest pushed away snaps back to its post.
		p.transform.position = new Vector3(11, 5, 0);
		EngineHost.Frame();
		// The post is x 10, where BuildPriest placed him.
		Assert.Equal(10f, p.transform.position.x);
	}

	[Fact]
	public void SwampPriestTeleportsOnFire1OnlyInState7WhileAlive()
	{
		BuildAud();
		SwampPriest sp = Wire(New<SwampPriest>("SwampPriest"));
		sp.left.transform.position = new Vector3(-5, 0, 0);
		sp.right.transform.position = new Vector3(5, 0, 0);
		sp.priestscr = Wire(New<Priest>("Priest", sp.swamppriest));
		sp.priestscr.swamppriest = true;
		sp.priestscr.flagscr = Wire(New<Flag>("Flag"));
		sp.vol = 0.4f;
		// The first frame puts the swamp priest at the left point, x -5.
		EngineHost.Frame();
		Assert.Equal(-5f, sp.swamppriest.transform.position.x);

		// Fire1 alone does not teleport; the hero animator's state float must be 7.
		EngineHost.Press("Fire1");
		EngineHost.Frame();
		Assert.Equal(-5f, sp.swamppriest.transform.position.x);
		sp.gganim.SetFloat("state", 7);
		EngineHost.Press("Fire1");
		EngineHost.Frame();
		Assert.Equal(5f, sp.swamppriest.transform.position.x);
		// The jump to the right point at x 5 plays the left effect and not the right one. The
		// following frame without a press leaves him there.
		Assert.True(sp.left.isPlaying && !sp.right.isPlaying);
		EngineHost.Frame();
		Assert.Equal(5f, sp.swamppriest.transform.position.x);
		EngineHost.Press("Fire1");
		EngineHost.Frame();
		Assert.Equal(-5f, sp.swamppriest.transform.position.x);
		Assert.True(sp.right.isPlaying);
		// The teleport clip plays at the vol value, 0.4.
		Assert.Equal(0.4f, EngineHost.Played(sp.source).Last().Value);

		// A dead priest ignores Fire1.
		sp.priestscr.dead = true;
		EngineHost.Press("Fire1");
		EngineHost.Frame();
		Assert.Equal(-5f, sp.swamppriest.transform.position.x);
	}

	[Fact]
	public void MeteorsRainWhileTheHeroIsInsideAndThePriestLives()
	{
		BuildAud();
		GGMovement gg = BuildHero(100, 2);
		GameObject prefabs = Obj("Prefabs");
		prefabs.SetActive(false);
		MeteorFall fall = Meteor<MeteorFall>("Meteor", prefabs);
		fall.timetodest = 5;
		Meteor_Spawn ms = New<Meteor_Spawn>("MeteorZone");
		ms.meteor = fall.gameObject;
		ms.player = gg.gameObject;
		ms.pr = Wire(New<Priest>("Priest"));
		ms.pr.player = gg.gameObject;
		ms.pr.flagscr = Wire(New<Flag>("Flag"));
		ms.maxtimer = ms.maxtimer2 = 3;
		EngineHost.Run(1f);
		// Nothing spawns while the hero is outside the zone.
		Assert.Empty(EngineHost.Named("Meteor(Clone)"));

		EngineHost.Trigger(ms.gameObject, gg.gameObject);
		EngineHost.Frame();
		List<GameObject> two = EngineHost.Named("Meteor(Clone)");
		// On entering, two meteors appear at y 17: one at a random x from 390 to 418, the other
		// straight above the hero at x 100.
		Assert.Equal(2, two.Count);
		Assert.All(two, m => Assert.Equal(17f, m.transform.position.y));
		Assert.InRange(two[0].transform.position.x, 390f, 418f);
		Assert.Equal(100f, two[1].transform.position.x);

		// After the hero leaves, nothing new spawns, and the two meteors, with timetodest 5, still
		// exist at 4 seconds.
		EngineHost.Trigger(ms.gameObject, gg.gameObject, "Exit");
		EngineHost.Run(4f);
		Assert.Equal(2, EngineHost.Named("Meteor(Clone)").Count);
		EngineHost.Trigger(ms.gameObject, gg.gameObject);
		// With the priest dead, re-entering spawns nothing, and 4 more seconds outlast the first
		// two meteors.
		ms.pr.dead = true;
		EngineHost.Run(4f);
		Assert.Empty(EngineHost.Named("Meteor(Clone)"));
	}

	[Fact]
	public void MeteorSpawnDropsOnePerPeriodThatBurstsOnGround()
	{
		BuildAud();
		GameObject prefabs = Obj("Prefabs");
		// The inactive parent keeps the template meteor itself from running.
		prefabs.SetActive(false);
		MeteorFall fall = Meteor<MeteorFall>("Meteor", prefabs);
		fall.timetodest = 10;
		MeteorSpawn spawn = New<MeteorSpawn>("Sky");
		spawn.metpref = fall.gameObject;
		spawn.high = 20;
		spawn.leftborder = -5;
		spawn.rightborder = 5;
		spawn.timer = 1;
		// With timer 1, nothing falls by 0.9 seconds and two meteors have fallen by 2.1, each
		// within the borders -5 to 5.
		EngineHost.Run(0.9f);
		Assert.Empty(EngineHost.Named("Meteor(Clone)"));
		EngineHost.Run(1.2f);
		List<GameObject> ms = EngineHost.Named("Meteor(Clone)");
		Assert.Equal(2, ms.Count);
		Assert.All(ms, m => Assert.InRange(m.transform.position.x, -5f, 5f));

		MeteorFall m = ms[0].GetComponent<MeteorFall>();
		// A hit1 trigger does not burst the meteor, but touching the hero shows explode and plays
		// expmeteor. A frame later the meteor is destroyed and the smoke object remains.
		EngineHost.Trigger(m.gameObject, Tagged("hit1"));
		Assert.False(m.explode.activeInHierarchy);
		EngineHost.Trigger(m.gameObject, BuildHero().gameObject);
		Assert.True(m.explode.activeInHierarchy);
		Assert.Contains(Aud._expmeteor, Clips(Aud.s_other));
		GameObject smoke = m.smoke;
		EngineHost.Frame();
		Assert.False(m);
		Assert.True(smoke);
	}

	[Fact]
	public void GreatMeteorRollsJumpsAndShakesAtMostTwicePerSecond()
	{
		BuildAud();
		GGMovement gg = BuildHero(0, 0);
		GreatMeteor gm = Wire(New<GreatMeteor>("Boulder"));
		gm.transform.position = new Vector3(0, 10, 0);
		gm.ggmove = gg;
		gm.torque = 50;
		gm.force = new Vector2(100, 0);
		gm.jumpforce = new Vector2(0, 1000);
		gm.stopforce = new Vector2(-5000, 0);
		EngineHost.Run(0.1f);
		// After 0.1 seconds the rolling force and torque have built an x speed of 10 and an
		// angular speed of 5.
		Assert.Equal(10f, gm.rb.velocity.x, 3);
		Assert.Equal(5f, gm.rb.angularVelocity, 3);
		EngineHost.Collide(gm.gameObject, Tagged("rockjump"));
		// A rockjump collision lifts it to a y speed of 20, and a rock trigger's stopforce turns
		// its x speed to -90.
		Assert.Equal(20f, gm.rb.velocity.y, 3);
		EngineHost.Trigger(gm.gameObject, Tagged("rock"));
		Assert.Equal(-90f, gm.rb.velocity.x, 3);

		GameObject ground = Tagged("ground", GroundLayer);
		// The first ground hit plays no shake clip. After 0.5 seconds, two back-to-back hits give
		// exactly one, which caps shakes at one per half second.
		EngineHost.Collide(gm.gameObject, ground);
		Assert.DoesNotContain(Aud._bigMeteoCollis, Clips(Aud.s_other));
		EngineHost.Run(0.5f);
		EngineHost.Collide(gm.gameObject, ground);
		EngineHost.Collide(gm.gameObject, ground);
		Assert.Single(Clips(Aud.s_other), Aud._bigMeteoCollis);

		// Fallen to y -50, the boulder stays active while the hero is dead and hides once he
		// lives. Re-enabling it restores its start height of 10.
		gg.dead = true;
		gm.transform.position = new Vector3(0, -50, 0);
		EngineHost.Frame();
		Assert.True(gm.gameObject.activeInHierarchy);
		gg.dead = false;
		EngineHost.Frame();
		Assert.False(gm.gameObject.activeInHierarchy);
		gm.gameObject.SetActive(true);
		Assert.Equal(10f, gm.transform.position.y);
	}
}
