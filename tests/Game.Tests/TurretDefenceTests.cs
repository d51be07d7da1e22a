/*
 * Scene tests for the turret wave defence. BuildDefence fills the shared fields: a hero, a flag
 * expecting 150 enemies, a spawner whose flying and walking robot templates come from
 * Mech.Template, and a turret whose gun holds a shot template 1.5 units up. The spawner's left, up
 * and right points sit at (-10, 0), (0, 10) and (10, 0). Count gives the number of robots in the
 * spawner's pack.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J36: the turret wave defence (Predator, RobotPredatorSpawn, FlyRobotPredator).</summary>
public class TurretDefenceTests : SceneTest
{
	GGMovement hero;
	Flag flag;
	RobotPredatorSpawn spawner;
	Predator turret;

	void BuildDefence()
	{
		BuildAud();
		hero = BuildHero();
		flag = Wire(New<Flag>("Flag"));
		flag.enemies = 150;
		FlyRobotPredator fly = Wire(Mech.Own(New<FlyRobotPredator>("flyrobot")));
		fly.hunahpu = hero.gameObject;
		fly.ggscr = hero;
		fly.flagscr = flag;
		fly.force = 50;
		fly.isFacingLeft = true;
		LittleRobot walker = Wire(Mech.Own(New<LittleRobot>("walker")));
		walker.hunahpu = hero.gameObject;
		walker.flagscr = flag;
		walker.predator = true;
		spawner = New<RobotPredatorSpawn>("Spawner");
		spawner.scrGG = hero;
		spawner.timerSpawn = 1;
		spawner.flyingrobotpref = Mech.Template(fly.gameObject);
		spawner.leftrobotpref = spawner.rightrobotpref = Mech.Template(walker.gameObject);
		Wire(spawner);
		Mech.At(spawner.leftPos, -10, 0);
		Mech.At(spawner.upPos, 0, 10);
		Mech.At(spawner.rightPos, 10, 0);
		turret = New<Predator>("Turret");
		turret.anim = hero.anim;
		turret.scrGG = hero;
		turret.scrSpawn = spawner;
		// The shot waits inactive up the gun, which turns with the aim.
		turret.gun = Obj("gun", turret.gameObject);
		turret.laserpref = Mech.Template(Obj("shot", 0, 1.5f, turret.gun));
		turret.timerPan = 2;
		turret.initialRotation = Predator.spriteRotation.up;
		Wire(turret);
		EngineHost.Load();
	}

	/// <summary>
	/// Enumerating a Transform yields only its direct children, so nested objects are not counted.
	/// </summary>
	static int Count(Transform pack) => pack.Cast<Transform>().Count();

	[Fact]
	public void StandingAtTheTurretAimsFiresAndStartsTheWaves()
	{
		BuildDefence();
		hero.anim.SetFloat("state", 4);
		EngineHost.Run(1.5f);
		// With the hero's state at 4 and no one at the turret, nothing spawns for 1.5 seconds.
		Assert.Equal(0, Count(spawner.pack));

		EngineHost.Trigger(turret.gameObject, hero.gameObject);
		// Entering the turret opens the panel, starts spawning, swaps the system cursor for the
		// turret's own and sets the hero's state to -1.
		Assert.True(turret.panelOn && spawner.spawnOn && turret.curs.activeInHierarchy);
		Assert.False(Cursor.visible);
		Assert.Equal(-1f, hero.anim.GetFloat("state"));
		// Holding the mouse at (5, 0) for 1.1 seconds turns the gun to 270 degrees. This carries
		// the shot point from 1.5 up to (1.5, 0), fires eight shots, spawns one robot and sets
		// wave 1.
		EngineHost.MouseButton(0, true, new Vector3(5, 0, 0));
		EngineHost.Run(1.1f);
		Assert.Equal(270f, turret.gun.transform.rotation.eulerAngles.z, 2);
		Assert.Equal(8, Mech.Clones(turret.laserpref).Count);
		Transform shot = Mech.Clones(turret.laserpref)[0].transform;
		Assert.Equal(1.5f, shot.position.x, 3);
		Assert.Equal(0f, shot.position.y, 3);
		Assert.Equal(270f, shot.rotation.eulerAngles.z, 2);
		Assert.Equal(new Vector3(5, 0, 0), turret.curs.transform.position);
		Assert.Equal(1, Count(spawner.pack));
		Assert.Equal(1, spawner.wave);

		// After leaving, no more shots fire, the hero's state is back to 4 and the cursor returns,
		// but spawning stays on.
		EngineHost.Trigger(turret.gameObject, hero.gameObject, "Exit");
		EngineHost.Run(0.5f);
		Assert.Equal(8, Mech.Clones(turret.laserpref).Count);
		Assert.Equal(4f, hero.anim.GetFloat("state"));
		Assert.True(Cursor.visible);
		Assert.False(turret.curs.activeInHierarchy);
		Assert.True(spawner.spawnOn);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheStickAimsAndFiresOnItsOwn()
	{
		BuildDefence();
		EngineHost.Trigger(turret.gameObject, hero.gameObject);
		// A Hor axis of 1 aims the gun at 180 degrees and fires one shot in the same frame, with
		// the cursor at the target. A dead hero stops further shots.
		EngineHost.Axis("Hor", 1);
		EngineHost.Frame();
		Assert.Equal(180f, turret.gun.transform.rotation.eulerAngles.z, 2);
		Assert.Single(Mech.Clones(turret.laserpref));
		Assert.Equal(turret.target.position, turret.curs.transform.position);
		hero.dead = true;
		EngineHost.Run(1f);
		Assert.Single(Mech.Clones(turret.laserpref));
	}

	[Fact]
	public void OnePanelFrameShowsAtEachChange()
	{
		BuildDefence();
		GameObject[] pans = { turret.pan1, turret.pan2, turret.pan3, turret.pan4, turret.pan5, turret.pan6, turret.pan7, turret.pan8 };
		// With timerPan 2, exactly one of the eight panel frames is visible after 2.1 seconds.
		EngineHost.Run(2.1f);
		Assert.Single(pans, p => p.activeInHierarchy);
	}

	[Fact]
	public void HundredFiftySpawnsRaiseTheWallAndARestartClearsTheField()
	{
		BuildDefence();
		// Zeroed timers let the spawner add a robot every frame, and a dead hero freezes the wave
		// count.
		spawner.timerSpawn = spawner.t1 = spawner.t2 = spawner.t3 = spawner.t4 = spawner.t5 = spawner.t6 = 0;
		spawner.spawnOn = true;
		EngineHost.Run(1f);
		hero.dead = true;
		int wave = spawner.wave;
		EngineHost.Run(1f);
		Assert.Equal(wave, spawner.wave);
		hero.dead = false;
		// Issue 18, find 7: at most one robot a frame, also on the frame a new band of waves starts.
		for (int i = 0; i < 45; i++)
		{
			wave = spawner.wave;
			EngineHost.Frame();
			Assert.InRange(spawner.wave, wave, wave + 1);
		}
		EngineHost.Run(3f);
		// The waves stop at 150. Spawning turns off, the wall rises and the pack holds 150 robots.
		// Walkers get a fire distance of 15 to 19, and flyers stay on a spawn point.
		Assert.Equal(150, spawner.wave);
		Assert.False(spawner.spawnOn);
		Assert.True(spawner.animWall.GetBool("up") && spawner.animVel.GetBool("run"));
		Assert.Equal(150, Count(spawner.pack));
		foreach (Transform robot in spawner.pack)
		{
			LittleRobot walker = robot.GetComponent<LittleRobot>();
			if (walker != null) Assert.InRange(walker.distForFire, 15f, 19f);
			else Assert.True(robot.position.x == -10 || robot.position.x == 10 || robot.position.y == 10);
		}

		// Toggling the spawner clears the pack, resets the wave to 0 and lowers the wall.
		spawner.gameObject.SetActive(false);
		spawner.gameObject.SetActive(true);
		EngineHost.Frame();
		Assert.Equal(0, Count(spawner.pack));
		Assert.Equal(0, spawner.wave);
		Assert.False(spawner.animWall.GetBool("up"));
	}

	[Fact]
	public void FlyingRobotHomesOnTheHeroAndDiesOnHit5()
	{
		BuildDefence();
		spawner.SpawnFlyingRobot();
		FlyRobotPredator fly = spawner.pack.Cast<Transform>().Single().GetComponent<FlyRobotPredator>();
		// At x -10 the flyer is left of the hero at the origin, so it flies right with no y speed
		// and faces right. A hit5 kills it, the flag count drops to 149 and the robot is destroyed
		// by 3.1 seconds.
		fly.transform.position = new Vector3(-10, 0, 0);
		EngineHost.Frame();
		Assert.True(fly.rb.velocity.x > 0 && fly.rb.velocity.y == 0);
		Assert.False(fly.isFacingLeft);
		EngineHost.Trigger(fly.gameObject, SceneTest.Tagged("hit5"));
		Assert.True(fly.dead && !fly.body.activeInHierarchy);
		Assert.Equal(149, flag.curenemies);
		EngineHost.Run(3.1f);
		Assert.False(fly);
	}
}
