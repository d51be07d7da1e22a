/*
 * Drives the mechanical boss fight and its parts through EngineHost. Each test builds its scene by
 * hand, then checks state after timed runs, collisions and triggers. Mech supplies the shared
 * helpers: Own fills a script's body-component fields on its own object, Template turns an object
 * into a tagged inactive prefab, and Clones finds copies spawned from such a template by their
 * "(Clone)" name. BuildFight wires the hero, flag, boss and every projectile template, places the
 * stage markers and loads, so each fight test starts from the same layout. The later tests build
 * one saw, rocket, launcher or limiter without the boss.
 */
using System.Reflection;
using UnityEngine;

namespace Game.Tests;

/// <summary>Scene parts shared by the mechanical chapter's tests.</summary>
static class Mech
{
	/// <summary>A body as a prefab holds it: the script's rigidbody, colliders, renderer and source on its own object.</summary>
	public static T Own<T>(T script) where T : MonoBehaviour
	{
		// Reflection walks T's public fields. Each field typed Rigidbody2D, SpriteRenderer or
		// AudioSource, or of any Collider2D subtype, gets a new component from the generic
		// EngineHost.Add on the script's own object. Fields of other types are left unchanged, so
		// tests still assign those themselves.
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.FieldType == typeof(Rigidbody2D) || typeof(Collider2D).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(SpriteRenderer) || f.FieldType == typeof(AudioSource))
				f.SetValue(script, typeof(EngineHost).GetMethod("Add").MakeGenericMethod(f.FieldType).Invoke(null, new object[] { script.gameObject }));
		return script;
	}

	/// <summary>An inactive template, tagged, waiting for a script to clone it.</summary>
	public static GameObject Template(GameObject go, string tag = "Untagged")
	{
		// Tests pass "bomb" or "saw" for prefabs whose copies later collide with the boss; the
		// default leaves the object untagged.
		go.tag = tag;
		// Deactivated so the template itself neither runs nor collides; only its clones act.
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Flattens every marker to z 0, so positions compare as plain x/y pairs.
	/// </summary>
	public static void At(Transform t, float x, float y) => t.position = new Vector3(x, y, 0);

	/// <summary>A collider-carrying object with a tag, as a hit or a contact.</summary>
	public static List<GameObject> Clones(GameObject template) => EngineHost.Named(EngineHost.Name(template) + "(Clone)");
}

/// <summary>J33: the Mechanoid boss (Mechanoid, SawMech, SawJumping, RocketBig, RocketSimple, Saw, StopLimitter, Weapon).</summary>
public class MechanoidTests : SceneTest
{
	/// <summary>
	/// Only hero is set by the single-part tests; mech and flag stay null unless BuildFight runs.
	/// </summary>
	GGMovement hero;
	Mechanoid mech;
	Flag flag;

	/// <summary>
	/// The order matters here. Audio and hero come first because the boss takes the hero's camera
	/// script. Prefabs are templated before Wire(mech). The marker transforms are moved only after
	/// Wire(mech), since none of them is assigned in this method. EngineHost.Load runs last, after
	/// every field is set.
	/// </summary>
	void BuildFight()
	{
		BuildAud();
		hero = BuildHero();
		flag = Wire(New<Flag>("Flag"));
		// One enemy, so the finale test can expect curenemies to fall to 0 when the boss is
		// beaten.
		flag.enemies = 1;
		mech = New<Mechanoid>("Mechanoid");
		mech.rb = Add<Rigidbody2D>(mech.gameObject);
		mech.ggscr = hero;
		mech.flag = flag;
		mech.camscr = hero.cameraScript;
		// One object per damage look; the first hit is expected to show the dented look and hide
		// the armour.
		mech.noneDamage = new[] { Obj("armour") };
		mech.oneDamage = new[] { Obj("dented") };
		mech.twoDamage = new[] { Obj("broken") };
		mech.bombpref = Mech.Template(Obj("bomb"), "bomb");
		// Each projectile is a full script with its own body parts before it is templated. The big
		// rocket shares the bomb tag and the rolling saw carries saw, while the simple rocket and
		// jumping saw stay untagged.
		mech.rockSimplePref = Mech.Template(Wire(Mech.Own(New<RocketSimple>("rocket"))).gameObject);
		mech.rockBigPref = Mech.Template(Wire(Mech.Own(New<RocketBig>("bigrocket"))).gameObject, "bomb");
		mech.sawsPref = Mech.Template(Wire(Mech.Own(New<SawMech>("saw"))).gameObject, "saw");
		mech.sawsJumpPref = Mech.Template(Wire(Mech.Own(New<SawJumping>("jumpsaw"))).gameObject);
		Wire(mech);
		// Layout along x: stage 1 runs from 20 back to 5, stage 2 starts at 60 with right limits
		// at 70 and 68, and stage 3 starts at 100, ends at 80 and has limits at 120 and 118. The
		// finale runs from (100,10) to (110,10).
		Mech.At(mech.startpostransf1, 20, 5);
		Mech.At(mech.endpos1, 5, 5);
		Mech.At(mech.startpostransf2, 60, 5);
		Mech.At(mech.startpostransf3, 100, 5);
		Mech.At(mech.endpos3, 80, 5);
		Mech.At(mech.camRightLim2, 70, 0);
		Mech.At(mech.ggRightLim2, 68, 0);
		Mech.At(mech.camRightLim3, 120, 0);
		Mech.At(mech.ggRightLim3, 118, 0);
		Mech.At(mech.startpostransf4, 100, 10);
		Mech.At(mech.finalPos, 110, 10);
		mech.speed1S = 10;
		// A 5 s finale fits inside the 7.5 s run that the first test allows after the last saw
		// hit.
		mech.timeForFinale = 5;
		EngineHost.Load();
	}

	[Fact]
	public void ThreeStagesOfAttacksAndHitsEndInTheFinale()
	{
		BuildFight();
		// 4.1 s is enough for exactly one bomb, found at bombPosInst.
		EngineHost.Run(4.1f);
		GameObject bomb = Assert.Single(Mech.Clones(mech.bombpref));
		Assert.True(bomb.activeInHierarchy);
		Assert.Equal(mech.bombPosInst.position, bomb.transform.position);

		// Hits go into state, and the same bomb object is reused. The first hit takes state from 0
		// to 1. The second takes it to 2, raises cat and moves the camera and hero right limits to
		// the stage-2 markers, 70 and 68.
		EngineHost.Collide(mech.gameObject, bomb);
		Assert.Equal(1, mech.state);
		Assert.True(EngineHost.ActiveSelf(mech.oneDamage[0]) && !EngineHost.ActiveSelf(mech.noneDamage[0]));
		EngineHost.Collide(mech.gameObject, bomb);
		Assert.Equal(2, mech.state);
		Assert.True(mech.cat);
		Assert.Equal(70f, hero.cameraScript.limXmax);
		Assert.Equal(68f, hero.maxX);
		// A third bomb hit while state is 2 changes nothing until the boss reaches stage 2.
		EngineHost.Collide(mech.gameObject, bomb);
		Assert.Equal(2, mech.state);

		// The boss is placed on startpostransf2 and one frame runs. That counts as arriving: scene
		// 2 starts, cat drops and the weapon animator integer becomes 3.
		mech.transform.position = mech.startpostransf2.position;
		EngineHost.Frame();
		Assert.Equal(2, mech.numOfScene);
		Assert.False(mech.cat);
		Assert.Equal(3, EngineHost.Integer(mech.animWeapon, "weapon"));
		// 7.2 s of scene 2 gives exactly five simple rockets and one active big rocket.
		EngineHost.Run(7.2f);
		Assert.Equal(5, Mech.Clones(mech.rockSimplePref).Count);
		Assert.True(Assert.Single(Mech.Clones(mech.rockBigPref)).activeInHierarchy);

		GameObject big = Mech.Clones(mech.rockBigPref)[0];
		// Two big-rocket hits take state from 2 to 4. They also open the stage-3 limits, 120 and
		// 118, and set weapon to 4.
		EngineHost.Collide(mech.gameObject, big);
		EngineHost.Collide(mech.gameObject, big);
		Assert.Equal(4, mech.state);
		Assert.Equal(120f, hero.cameraScript.limXmax);
		Assert.Equal(118f, hero.maxX);
		Assert.Equal(4, EngineHost.Integer(mech.animWeapon, "weapon"));
		mech.transform.position = mech.startpostransf3.position;
		EngineHost.Frame();
		Assert.Equal(3, mech.numOfScene);
		// 4.5 s into scene 3 there are four jumping saws and a single rolling saw.
		EngineHost.Run(4.5f);
		Assert.Equal(4, Mech.Clones(mech.sawsJumpPref).Count);
		GameObject saw = Assert.Single(Mech.Clones(mech.sawsPref));

		// Three saw hits take state from 4 to 6, setting cat and lighting psFire. 7.5 s later the
		// finale has cleared the flag, opened the end wall, shown endMech and disabled the boss.
		EngineHost.Collide(mech.gameObject, saw);
		EngineHost.Collide(mech.gameObject, saw);
		EngineHost.Collide(mech.gameObject, saw);
		Assert.Equal(6, mech.state);
		Assert.True(mech.cat && EngineHost.ActiveSelf(mech.psFire.gameObject));
		EngineHost.Run(7.5f);
		Assert.Equal(0, flag.curenemies);
		Assert.False(EngineHost.ActiveSelf(mech.endWall));
		Assert.True(EngineHost.ActiveSelf(mech.endMech));
		Assert.False(EngineHost.ActiveSelf(mech.gameObject));
		Assert.Empty(EngineHost.Errors);
	}
	[Fact]
	public void TouchingTheBossKillsTheHeroAndStopsTheFight()
	{
		BuildFight();
		// Contact with the hero kills him at once. A live fight drops a bomb within 4.1 s, but
		// with the hero dead 5 s pass with none.
		EngineHost.Collide(mech.gameObject, hero.gameObject);
		Assert.True(hero.dead);
		Assert.False(EngineHost.ActiveSelf(hero.gameObject));
		EngineHost.Run(5f);
		Assert.Empty(Mech.Clones(mech.bombpref));
	}

	[Fact]
	public void AfterThreeBombsTheRayChargesOutAndBack()
	{
		BuildFight();
		// 19.2 s gives three bombs and weapon 2. The ray turns on 0.8 s later and off again after
		// another 0.8 s.
		EngineHost.Run(19.2f);
		Assert.Equal(3, Mech.Clones(mech.bombpref).Count);
		Assert.Equal(2, EngineHost.Integer(mech.animWeapon, "weapon"));
		EngineHost.Run(0.8f);
		Assert.True(mech.ray.activeInHierarchy);
		EngineHost.Run(0.8f);
		Assert.False(mech.ray.activeInHierarchy);

		// With the boss at endpos1 the ray is back on within 2 s. Returning to startpostransf1 for
		// one frame ends it, clears firstAttack and resets weapon to 1.
		mech.transform.position = mech.endpos1.position;
		EngineHost.Run(2f);
		Assert.True(mech.ray.activeInHierarchy);
		mech.transform.position = mech.startpostransf1.position;
		EngineHost.Frame();
		Assert.False(mech.ray.activeInHierarchy || mech.firstAttack);
		Assert.Equal(1, EngineHost.Integer(mech.animWeapon, "weapon"));
	}

	// Issue 18, find 14: the hit that ends stage 1 during the charge also ends the ray.
	[Fact]
	public void HitThatEndsStageOneDuringTheChargeStopsTheRay()
	{
		BuildFight();
		// At 20 s the ray is on and sorDeathRay plays. Two bomb hits mid-charge must leave both
		// off once scene 2 begins.
		EngineHost.Run(20f);
		Assert.True(mech.ray.activeInHierarchy && EngineHost.Playing(mech.sorDeathRay));
		GameObject bomb = Mech.Clones(mech.bombpref)[0];
		EngineHost.Collide(mech.gameObject, bomb);
		EngineHost.Collide(mech.gameObject, bomb);
		Assert.True(mech.cat);
		mech.transform.position = mech.startpostransf2.position;
		EngineHost.Frame();
		Assert.Equal(2, mech.numOfScene);
		Assert.False(mech.ray.activeInHierarchy || EngineHost.Playing(mech.sorDeathRay));
	}

	// Issue 18, find 18: a boss disabled mid-punch punches again after it is enabled.
	[Fact]
	public void PunchNearTheHeroPlaysAgainAfterARestartMidPunch()
	{
		BuildFight();
		// With the hero at (19,0), a single frame is expected to start downfall and the
		// MechanoidDownPunch state.
		hero.transform.position = new Vector3(19, 0, 0);
		EngineHost.Frame();
		Assert.True(mech.downfall);
		Assert.Equal("MechanoidDownPunch", EngineHost.State(mech.anim));
		// Disable/enable clears downfall mid-punch. The next frame must start the punch again, and
		// the SetDownFallEnd event ends it with the boss at y 5.
		mech.gameObject.SetActive(false);
		mech.gameObject.SetActive(true);
		Assert.False(mech.downfall);
		EngineHost.Frame();
		Assert.True(mech.downfall);
		EngineHost.Send(mech.gameObject, "SetDownFallEnd");
		Assert.False(mech.downfall);
		Assert.Equal(5f, mech.transform.position.y);
	}

	[Fact]
	public void StopLimittersMoveTheLeftBoundsOncePerEnable()
	{
		BuildFight();
		// The left bounds are set after BuildFight's Load, and Load runs again once both limiters
		// exist. Limit2, with first set, moves the camera's limXmin to 40; Limit3 moves the hero's
		// minX to 90. A second Limit2 trigger without re-enabling leaves a reset limXmin at 0.
		Mech.At(mech.camLeftLim2, 40, 0);
		Mech.At(mech.ggLeftLim3, 90, 0);
		StopLimitter second = New<StopLimitter>("Limit2");
		second.mechscr = mech;
		second.first = true;
		StopLimitter third = New<StopLimitter>("Limit3");
		third.mechscr = mech;
		EngineHost.Load();
		EngineHost.Trigger(second.gameObject, hero.gameObject);
		Assert.Equal(40f, hero.cameraScript.limXmin);
		EngineHost.Trigger(third.gameObject, hero.gameObject);
		Assert.Equal(90f, hero.minX);
		hero.cameraScript.limXmin = 0;
		EngineHost.Trigger(second.gameObject, hero.gameObject);
		Assert.Equal(0f, hero.cameraScript.limXmin);
	}

	/// <summary>
	/// A standalone saw at speed 100 with a 1 s timer, aimed at the hero. It does not load, so
	/// callers run EngineHost.Load once after building all saws.
	/// </summary>
	SawMech RollingSaw()
	{
		SawMech saw = Wire(Mech.Own(New<SawMech>("saw")));
		saw.speed = 100;
		saw.timer = 1;
		saw.scrGG = hero;
		return saw;
	}

	[Fact]
	public void GroundedSawsRollLeftUntilTheirTimerEndsUnlessDeflected()
	{
		BuildAud();
		hero = BuildHero();
		SawMech[] saws = { RollingSaw(), RollingSaw() };
		EngineHost.Load();
		// After 0.5 s airborne there is no x velocity. Rolling begins only on ground contact,
		// which also starts the saw's sound.
		EngineHost.Run(0.5f);
		Assert.Equal(0f, saws[0].rb.velocity.x);
		GameObject ground = SceneTest.Tagged("Ground", GroundLayer);
		foreach (SawMech saw in saws) EngineHost.Collide(saw.gameObject, ground);
		Assert.True(EngineHost.Playing(saws[0].sor));
		// A hit1 trigger deflects the second saw: its layer becomes 0, it stays still and it
		// cannot kill the hero, while the first rolls left and does.
		EngineHost.Trigger(saws[1].gameObject, SceneTest.Tagged("hit1"));
		Assert.Equal(0, saws[1].gameObject.layer);
		EngineHost.Run(0.5f);
		Assert.True(saws[0].rb.velocity.x < 0 && saws[1].rb.velocity.x == 0);
		EngineHost.Collide(saws[1].gameObject, hero.gameObject);
		Assert.False(hero.dead);
		EngineHost.Collide(saws[0].gameObject, hero.gameObject);
		Assert.True(hero.dead);
		// 0.6 s more carries the first saw past its 1 s timer. The bool checks use Unity object
		// truth, so a destroyed saw tests false.
		EngineHost.Run(0.6f);
		Assert.False(saws[0]);
		Assert.True(saws[1]);
	}

	[Fact]
	public void DeflectedBigRocketTurnsOnTheBossAndStillKillsOnContact()
	{
		BuildAud();
		// Hero at (-20,0) and boss at (0,10). A hit1 trigger plus one frame sets inverse and turns
		// the rocket to 270° z. Even inverted, it kills the hero on contact and is gone 2.1 s
		// later.
		hero = BuildHero(-20, 0);
		RocketBig rocket = Wire(Mech.Own(New<RocketBig>("bigrocket")));
		rocket.hunahpu = hero.gameObject;
		rocket.scrGG = hero;
		Mech.At(rocket.mech.transform, 0, 10);
		EngineHost.Load();
		EngineHost.Trigger(rocket.gameObject, SceneTest.Tagged("hit1"));
		EngineHost.Frame();
		Assert.True(rocket.inverse);
		Assert.Equal(270f, rocket.transform.rotation.eulerAngles.z, 2);
		EngineHost.Collide(rocket.gameObject, hero.gameObject);
		Assert.True(hero.dead && rocket.fired);
		EngineHost.Run(2.1f);
		Assert.False(rocket);
	}

	[Fact]
	public void SimpleRocketDropsOnceOverTheHeroAndExplodesOnTheGround()
	{
		BuildAud();
		hero = BuildHero();
		RocketSimple rocket = Wire(Mech.Own(New<RocketSimple>("rocket")));
		rocket.hunahpu = hero.gameObject;
		rocket.scrGG = hero;
		Mech.At(rocket.transform, 10, 10);
		EngineHost.Load();
		// A 30° tilt set after Load: the first frame fixes the rotation (getrot) without a target.
		// Moving to x -1 then locks the target and turns the rocket to 90°, and ground contact
		// fires it without killing the hero.
		rocket.transform.rotation = Quaternion.Euler(0, 0, 30);
		EngineHost.Frame();
		Assert.True(rocket.getrot && !rocket.gettarget);
		rocket.transform.position = new Vector3(-1, 10, 0);
		EngineHost.Frame();
		Assert.True(rocket.gettarget);
		Assert.Equal(90f, rocket.transform.rotation.eulerAngles.z, 2);
		EngineHost.Collide(rocket.gameObject, SceneTest.Tagged("Ground", GroundLayer));
		Assert.True(rocket.fired && !hero.dead);
	}

	[Fact]
	public void LauncherFiresAfterItsWarmUpBetweenItsLimitsWhileTheHeroLives()
	{
		BuildAud();
		hero = BuildHero();
		Weapon weapon = Wire(New<Weapon>("Launcher"));
		weapon.hun = hero.gameObject;
		weapon.scrGG = hero;
		// The template sits at height 30. The hero's trigger starts WeaponRocketUp, and no rocket
		// appears by 1.9 s. In the next 3 s, 4 to 10 rockets spawn at x -10..10 and y 30, and none
		// follow once the hero is dead.
		weapon.rocketPref = Mech.Template(Obj("rocket", 0, 30));
		Mech.At(weapon.leftLim, -10, 0);
		Mech.At(weapon.rightLim, 10, 0);
		EngineHost.Load();
		EngineHost.Trigger(weapon.gameObject, hero.gameObject);
		Assert.Equal("WeaponRocketUp", EngineHost.State(weapon.anim));
		EngineHost.Run(1.9f);
		Assert.Empty(Mech.Clones(weapon.rocketPref));
		EngineHost.Run(3f);
		List<GameObject> rockets = Mech.Clones(weapon.rocketPref);
		Assert.InRange(rockets.Count, 4, 10);
		Assert.All(rockets, r => Assert.InRange(r.transform.position.x, -10f, 10f));
		Assert.All(rockets, r => Assert.Equal(30f, r.transform.position.y));
		hero.dead = true;
		EngineHost.Run(2f);
		Assert.Equal(rockets.Count, Mech.Clones(weapon.rocketPref).Count);
	}

	[Fact]
	public void SawPlaysItsWayAtItsSpeed()
	{
		Saw plain = Wire(New<Saw>("Saw"));
		Saw reversed = Wire(New<Saw>("SawR"));
		// Speed 2 is expected to reach the plain saw's animator speed after Load.
		plain.speed = 2;
		reversed.revers = true;
		EngineHost.Load();
		// Issue 18, find 8: the revers flag plays the reversed clip.
		Assert.Equal("Saw", EngineHost.State(plain.anim));
		Assert.Equal(2f, plain.anim.speed);
		Assert.Equal("Saw Revers", EngineHost.State(reversed.anim));
	}
}
