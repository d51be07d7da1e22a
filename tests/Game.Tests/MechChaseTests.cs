/*
 * Tests for the mech chase: a trigger brings the mech in, the mech fires a rocket each time its
 * timer runs out, and rockets stop on walls, ground or the hero. BuildChase keeps a rocket
 * template through Mech, whose Clones lists the rockets fired, and sets a one-second first delay.
 * Further hero triggers send the mech back and then hide it, a dead hero makes it withdraw at
 * once, and MechEscape plays its escape a single time.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J34: the mech chase and escape (MechTrigger, MechChase, MechFireBooster, RocketMech, MechEscape).</summary>
public class MechChaseTests : SceneTest
{
	GGMovement hero;
	MechChase chase;
	MechTrigger trigger;

	void BuildChase()
	{
		BuildAud();
		hero = BuildHero();
		chase = New<MechChase>("MechChase");
		chase.anim = Add<Animator>(chase.gameObject);
		chase.hunahpu = hero.gameObject;
		chase.maincam = hero.cameraScript.gameObject;
		chase.ggscr = hero;
		chase.timer = 1;
		RocketMech rocket = Wire(Mech.Own(New<RocketMech>("rocket")));
		rocket.speed = 500;
		chase.rocketPref = Mech.Template(rocket.gameObject);
		Wire(chase);
		trigger = New<MechTrigger>("MechTrigger");
		trigger.mechanoid = chase.gameObject;
		trigger.hun = hero.gameObject;
		trigger.anim = chase.anim;
		EngineHost.Load();
	}

	[Fact]
	public void TheMechComesFiresRocketsAndGoesBack()
	{
		BuildChase();
		MechFireBooster booster = New<MechFireBooster>("Booster");
		booster.scrMech = chase;
		booster.hun = hero.gameObject;
		MechEscape escape = Wire(New<MechEscape>("Escape"));
		escape.hun = hero.gameObject;
		EngineHost.Load();
		// The mech stays hidden until the hero first hits its trigger.
		Assert.False(chase.gameObject.activeInHierarchy);

		EngineHost.Trigger(trigger.gameObject, hero.gameObject);
		Assert.Equal("MechChaseEnter", EngineHost.State(chase.anim));
		EngineHost.Frame();
		Assert.Equal(new Vector3(-25, 5, 0), chase.transform.position);
		// After the one-second delay there is one rocket, fired from the firepoint and moving
		// right, and the next delay is set between 3 and 7 seconds.
		EngineHost.Run(1.1f);
		GameObject rocket = Assert.Single(Mech.Clones(chase.rocketPref));
		Assert.Equal(chase.firepoint.position, rocket.transform.position);
		Assert.True(rocket.GetComponent<RocketMech>().rb.velocity.x > 0);
		Assert.InRange(chase._timer, 3f, 7f);

		// Once the booster trigger has been hit, a new shot sets the next delay between 3 and 5
		// seconds.
		EngineHost.Trigger(booster.gameObject, hero.gameObject);
		chase.Fire();
		Assert.InRange(chase._timer, 3f, 5f);

		// A "Wall" on layer 8 stops the rocket and turns off its collider, and the rocket is
		// destroyed within 2.1 s.
		EngineHost.Trigger(rocket, SceneTest.Tagged("Wall", 8));
		RocketMech hit = rocket.GetComponent<RocketMech>();
		Assert.True(hit.dead && !EngineHost.Enabled(hit.boxcol));
		EngineHost.Run(2.1f);
		Assert.False(rocket);

		// The next trigger sets the back flag, and the one after it hides the mech.
		EngineHost.Trigger(trigger.gameObject, hero.gameObject);
		Assert.True(chase.anim.GetBool("back"));
		EngineHost.Trigger(trigger.gameObject, hero.gameObject);
		Assert.False(chase.gameObject.activeInHierarchy);

		EngineHost.Trigger(escape.gameObject, hero.gameObject);
		Assert.Equal("MechEscape", EngineHost.State(escape.anim));
		Assert.True(escape.ray.activeInHierarchy);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void RocketsPassWhatIsNotGroundWallOrHero()
	{
		BuildChase();
		EngineHost.Trigger(trigger.gameObject, hero.gameObject);
		chase.Fire();
		RocketMech rocket = Mech.Clones(chase.rocketPref)[0].GetComponent<RocketMech>();
		// An object tagged "Other" on layer 0 does not stop the rocket, which is still gone after
		// 5.1 s.
		EngineHost.Trigger(rocket.gameObject, SceneTest.Tagged("Other", 0));
		Assert.False(rocket.dead);
		EngineHost.Run(5.1f);
		Assert.False(rocket);
	}

	[Fact]
	public void TheMechStopsFiringAndWithdrawsWhenTheHeroDies()
	{
		BuildChase();
		EngineHost.Trigger(trigger.gameObject, hero.gameObject);
		// With the hero dead, the mech withdraws before its first shot and fires nothing.
		hero.dead = true;
		EngineHost.Run(2f);
		Assert.True(chase.anim.GetBool("back"));
		Assert.Empty(Mech.Clones(chase.rocketPref));
	}

	[Fact]
	public void TheEscapeRunsOnlyOnce()
	{
		BuildAud();
		hero = BuildHero();
		MechEscape escape = Wire(New<MechEscape>("Escape"));
		escape.hun = hero.gameObject;
		EngineHost.Load();
		EngineHost.Trigger(escape.gameObject, hero.gameObject);
		// The ray is hidden by hand so that a second trigger is seen not to show it again.
		escape.ray.SetActive(false);
		EngineHost.Trigger(escape.gameObject, hero.gameObject);
		Assert.False(escape.ray.activeInHierarchy);
	}
}
