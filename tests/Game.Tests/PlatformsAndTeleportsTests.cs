/*
 * Covers moving platforms, paired teleports, a cloud, a chain limit and a flying teleport spawner,
 * each built alone with positions and speeds set by hand. Riding is checked by moving the carrier
 * and reading the rider's x. Teleports pair through anotherPort and anotherScript, and the
 * receiving port's get flag stops a traveller from bouncing straight back. Timed checks expect
 * speed × time as the distance.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J45: platforms and teleports.</summary>
public class PlatformsAndTeleportsTests : SceneTest
{
	[Fact]
	public void PlatformCarriesTheHeroAndTeleportSendsHimToItsPartner()
	{
		BuildAud();
		GGMovement hero = BuildHero(0, 0);
		HorizontalMovingPlat plat = Wire(New<HorizontalMovingPlat>("Platform"));
		plat.leftPoint = -4;
		plat.rightPoint = 4;
		plat.speed = 4;
		Teleport a = Wire(New<Teleport>("Port A"));
		Teleport b = Wire(New<Teleport>("Port B"));
		a.anotherPort = b.transform;
		a.anotherScript = b;
		b.anotherPort = a.transform;
		b.anotherScript = a;
		b.transform.position = new Vector3(50, 5, 0);
		EngineHost.Frame();

		// Speed 4 for 0.5 s moves the platform 2 units and carries the hero from 0 to 2. After the
		// collision exit, the hero stays at 2.
		EngineHost.Collide(plat.gameObject, hero.gameObject);
		float from = plat.transform.position.x;
		EngineHost.Run(0.5f);
		Assert.Equal(2f, plat.transform.position.x - from, 3);
		Assert.Equal(2f, hero.transform.position.x, 3);
		EngineHost.Collide(plat.gameObject, hero.gameObject, "Exit");
		EngineHost.Run(0.5f);
		Assert.Equal(2f, hero.transform.position.x, 3);

		// Port A sends the hero to B at x 50 and marks B as holding him. Triggering B then leaves
		// him there, and only one teleport sound plays on A.
		EngineHost.Trigger(a.gameObject, hero.gameObject);
		Assert.Equal(50f, hero.transform.position.x);
		Assert.True(b.get);
		Assert.Same(hero.gameObject, b.obj);
		EngineHost.Trigger(b.gameObject, hero.gameObject);
		Assert.Equal(50f, hero.transform.position.x);
		Assert.Single(EngineHost.Played(a.source));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TeleportRefusesPushedObjectsAndFreesItsBlockOnExit()
	{
		Teleport a = Wire(New<Teleport>("Port A"));
		Teleport b = Wire(New<Teleport>("Port B"));
		a.anotherPort = b.transform;
		a.anotherScript = b;
		b.transform.position = new Vector3(50, 0, 0);
		GameObject box = Tagged("push");
		GameObject fly = Tagged("dragonfly");
		EngineHost.Load();
		// Objects tagged push or dragonfly are never sent. With get set, an untagged stone is held
		// back until an exit, here the box's, clears it.
		EngineHost.Trigger(a.gameObject, box);
		EngineHost.Trigger(a.gameObject, fly);
		Assert.Equal(0f, box.transform.position.x);
		Assert.Equal(0f, fly.transform.position.x);

		a.get = true;
		GameObject stone = Tagged("Untagged");
		EngineHost.Trigger(a.gameObject, stone);
		Assert.Equal(0f, stone.transform.position.x);
		EngineHost.Trigger(a.gameObject, box, "Exit");
		EngineHost.Trigger(a.gameObject, stone);
		Assert.Equal(50f, stone.transform.position.x);
	}

	[Fact]
	public void VerticalPlatformFallsFasterThanItRises()
	{
		// Limits count from the start y of 2, so it rises to 2 + 3 = 5. One frame later it has
		// dropped 0.06 to 4.94, faster than it rose, and it falls on to 2 − 1 = 1.
		MovingPlat plat = New<MovingPlat>("Platform");
		plat.transform.position = new Vector3(0, 2, 0);
		plat.highPoint = 3;
		plat.lowPoint = -1;
		plat.speed = 2;
		plat.up = true;
		for (int frame = 0; frame < 100 && plat.up; frame++) EngineHost.Frame();
		Assert.Equal(5f, plat.transform.position.y, 3);
		EngineHost.Frame();
		Assert.Equal(4.94f, plat.transform.position.y, 3);
		for (int frame = 0; frame < 100 && !plat.up; frame++) EngineHost.Frame();
		Assert.Equal(1f, plat.transform.position.y, 3);
	}

	[Fact]
	public void OnlyTheHeroRidesASetParantPlatformButAnyBodyRidesAMovePlatform()
	{
		GameObject hero = Tagged("Player");
		GameObject rock = Tagged("Untagged");
		// A SetParant carries only the Player-tagged body and lets it go on exit, while a
		// MovePlatform carries even an untagged rock.
		SetParant ride = New<SetParant>("Ride");
		MovePlatform any = New<MovePlatform>("Any");
		EngineHost.Load();
		EngineHost.Collide(ride.gameObject, rock);
		EngineHost.Collide(ride.gameObject, hero);
		ride.transform.position = new Vector3(3, 0, 0);
		Assert.Equal(3f, hero.transform.position.x);
		Assert.Equal(0f, rock.transform.position.x);
		EngineHost.Collide(ride.gameObject, hero, "Exit");
		ride.transform.position = new Vector3(0, 0, 0);
		Assert.Equal(3f, hero.transform.position.x);

		EngineHost.Collide(any.gameObject, rock);
		any.transform.position = new Vector3(-2, 0, 0);
		Assert.Equal(-2f, rock.transform.position.x);
	}

	[Fact]
	public void CloudStartsOnContactStopsForADeadHeroAndReturnsOnRestart()
	{
		GGMovement hero = BuildHero();
		CloudMoving cloud = New<CloudMoving>("Cloud");
		cloud.transform.position = new Vector3(10, 3, 0);
		cloud.ggmove = hero;
		cloud.speed = 5;
		// The cloud waits for any contact, then moves at speed 5 for 1 s from 10 to 15. A dead
		// hero halts it, and re-enabling clears move and returns it to x 10.
		EngineHost.Run(0.5f);
		Assert.Equal(10f, cloud.transform.position.x);
		EngineHost.Collide(cloud.gameObject, Tagged("Untagged"));
		EngineHost.Run(1f);
		Assert.Equal(15f, cloud.transform.position.x, 1);
		hero.dead = true;
		EngineHost.Run(0.5f);
		Assert.Equal(15f, cloud.transform.position.x, 1);
		cloud.gameObject.SetActive(false);
		cloud.gameObject.SetActive(true);
		Assert.False(cloud.move);
		Assert.Equal(10f, cloud.transform.position.x);
	}

	[Fact]
	public void ChainKeepsItsBoxBetweenTheLimits()
	{
		ChainWeapon chain = Wire(New<ChainWeapon>("Chain"));
		chain.leftLim.position = new Vector3(-3, 0, 0);
		chain.rightLim.position = new Vector3(3, 0, 0);
		// A box at (7,4) is clamped to the right limit, x 3, with y untouched.
		chain.mainbox.transform.position = new Vector3(7, 4, 0);
		EngineHost.Frame();
		Assert.Equal(3f, chain.mainbox.transform.position.x);
		Assert.Equal(4f, chain.mainbox.transform.position.y);
	}

	[Fact]
	public void FlyingTeleportOpensThirteenWavesThenStops()
	{
		BuildAud();
		TeleportSpawn spawn = Wire(New<TeleportSpawn>("Spawn"));
		// Thirteen waves. By 1.6 s the fly teleport is active with x velocity 10 and the teleport
		// clip has played.
		spawn.gobject = Enumerable.Range(0, 13).Select(i => Obj("wave" + i, spawn.gameObject)).ToArray();
		spawn.rbfly = Add<Rigidbody2D>(spawn.flyTeleport);
		spawn.timer = 2;
		spawn.forceflyMin = spawn.forceflyMax = 500;
		TeleportFly fly = Add<TeleportFly>(spawn.flyTeleport);
		fly.mainscr = spawn;
		fly.rb = spawn.rbfly;
		GameObject wall = Tagged("Wall", GroundLayer);
		EngineHost.Run(1.6f);
		Assert.True(spawn.flyTeleport.activeInHierarchy);
		Assert.Equal(10f, spawn.rbfly.velocity.x);
		Assert.Contains(Aud._teleportInst, Clips(Aud.s_other));

		// For each wave, a non-wall trigger does nothing. Hitting the wall opens that wave at the
		// fly's y and stops the fly. 3.1 s later the fly is back, except after the 13th wave
		// (index 12).
		for (int wave = 0; wave < 13; wave++)
		{
			spawn.flyTeleport.transform.position = new Vector3(20, wave, 0);
			EngineHost.Trigger(spawn.flyTeleport, Tagged("Untagged"));
			Assert.False(spawn.gobject[wave].activeInHierarchy);
			EngineHost.Trigger(spawn.flyTeleport, wall);
			Assert.True(spawn.gobject[wave].activeInHierarchy);
			Assert.Equal((float)wave, spawn.gobject[wave].transform.position.y);
			Assert.Equal(0f, spawn.rbfly.velocity.x);
			EngineHost.Run(3.1f);
			Assert.Equal(wave < 12, spawn.flyTeleport.activeInHierarchy);
		}
	}
}
