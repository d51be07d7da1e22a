/*
 * Exercises the robot and tower enemies in scenes built with the SceneTest helpers: the tests wire
 * components, load through EngineHost, step frames or run whole seconds, then check velocities,
 * animator flags, laser clones and the Flag's enemy count. BuildStage supplies the sound hub, hero
 * and Flag that robots, towers and shooters report kills to, and LaserTemplate supplies the laser
 * they clone. Hits are simulated with Trigger and Collide calls against objects tagged hit5 or
 * hit1. Mech.Clones on a template lists the shots still alive.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J35: robots and towers (LittleRobot, LaserFly, Tower, LaserTowerTube, Shooter).</summary>
public class RobotTowerTests : SceneTest
{
	/// <summary>
	/// Set by BuildStage and read by the tests, which move the hero around to change what the
	/// enemies do.
	/// </summary>
	GGMovement hero;
	Flag flag;

	/// <summary>
	/// enemies is the Flag's starting count; the tests then watch curenemies fall from it by one
	/// per kill, as 2 to 1 after the robot dies.
	/// </summary>
	void BuildStage(int enemies)
	{
		BuildAud();
		hero = BuildHero();
		flag = Wire(New<Flag>("Flag"));
		flag.enemies = enemies;
	}

	/// <summary>
	/// Builds a wired LaserFly with force 500 and passes its object to Mech.Template; the result
	/// becomes the enemies' laser prefab, and Mech.Clones of it lists every shot fired.
	/// </summary>
	GameObject LaserTemplate()
	{
		LaserFly laser = Wire(Mech.Own(New<LaserFly>("laser")));
		laser.force = 500;
		return Mech.Template(laser.gameObject);
	}

	[Fact]
	public void RobotPatrolsStopsToShootTheHeroAndDiesOnHit5()
	{
		BuildStage(2);
		LittleRobot robot = Mech.Own(New<LittleRobot>("Robot"));
		robot.transform.position = new Vector3(10, 0, 0);
		robot.hand = Obj("hand", 10, 0, robot.gameObject);
		robot.laserInstPos = Obj("muzzle", 9, 0, robot.hand).transform;
		robot.laserpref = LaserTemplate();
		robot.hunahpu = hero.gameObject;
		robot.flagscr = flag;
		// Starting at x 10 facing left with speed 3, the robot walks at velocity -3; jumping it to
		// x 4.9 flips isFacingLeft off, and one frame later its velocity is +3.
		robot.distX = -5;
		robot.speed = 3;
		robot.distForFire = 3;
		robot.timer = 3;
		robot.isFacingLeft = true;
		Wire(robot);
		EngineHost.Load();
		EngineHost.Frame();
		Assert.Equal(-3f, robot.rb.velocity.x);
		robot.transform.position = new Vector3(4.9f, 0, 0);
		EngineHost.Frame();
		Assert.False(robot.isFacingLeft);
		EngineHost.Frame();
		Assert.Equal(3f, robot.rb.velocity.x);

		// At x 2.5 the hero at the origin is within distForFire 3, so the robot stops, clears run,
		// zeroes its velocity and faces him with localScale.x 1.
		robot.transform.position = new Vector3(2.5f, 0, 0);
		EngineHost.Frame();
		Assert.False(robot.run || robot.anim.GetBool("run"));
		Assert.Equal(Vector2.zero, robot.rb.velocity);
		Assert.True(robot.isFacingLeft);
		Assert.Equal(1f, robot.transform.localScale.x);
		// After 1.05 s exactly one clone exists, level at z 0, and it flies left from the next
		// frame.
		EngineHost.Run(1.05f);
		GameObject laser = Assert.Single(Mech.Clones(robot.laserpref));
		Assert.True(laser.activeInHierarchy);
		Assert.Equal(0f, laser.transform.rotation.eulerAngles.z, 2);
		EngineHost.Frame();
		Assert.True(laser.GetComponent<LaserFly>().rb.velocity.x < 0);
		// Turned to the hero on its right (the hand aims on the step after), the robot shoots from the mirrored hand.
		hero.transform.position = new Vector3(5, 0, 0);
		EngineHost.Run(0.04f);
		Assert.False(robot.isFacingLeft);
		robot.Fire();
		GameObject back = Mech.Clones(robot.laserpref).Last();
		// Worked position: the muzzle was built 1 unit left of the hand and moved with the robot
		// to x 2.5, so the mirrored muzzle sits at 2.5 + 1 = 3.5.
		Assert.Equal(3.5f, back.transform.position.x, 3);
		EngineHost.Frame();
		Assert.True(back.GetComponent<LaserFly>().rb.velocity.x > 0);

		// A hit5 object reaches the robot both as a trigger and as a collision, yet curenemies
		// drops only once, from 2 to 1.
		EngineHost.Trigger(robot.gameObject, SceneTest.Tagged("hit5"));
		EngineHost.Collide(robot.gameObject, SceneTest.Tagged("hit5"));
		Assert.False(robot.live || robot.fullrobot.activeInHierarchy);
		Assert.Equal(1, flag.curenemies);
		// Five seconds on, the robot object still exists, since UnityEngine.Object's bool is true
		// until destroyed, but no laser clone is left.
		EngineHost.Run(5f);
		Assert.True(robot);
		Assert.Empty(Mech.Clones(robot.laserpref));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ParriedLaserTurnsBackAsAHit5AndBurnsOutOnContact()
	{
		BuildAud();
		LaserFly laser = Wire(Mech.Own(New<LaserFly>("laser")));
		laser.force = 500;
		// Turned 10 degrees, the laser flies left (velocity x below 0) from its first frame.
		laser.transform.rotation = Quaternion.Euler(0, 0, 10);
		EngineHost.Frame();
		Assert.True(laser.rb.velocity.x < 0);
		// A hit5 trigger parries it: the laser retags itself hit5, moves to layer 0, keeps its z
		// angle within 0 to 40 and turns to fly right.
		EngineHost.Trigger(laser.gameObject, SceneTest.Tagged("hit5"));
		Assert.Equal("hit5", laser.gameObject.tag);
		Assert.Equal(0, laser.gameObject.layer);
		Assert.InRange(laser.transform.rotation.eulerAngles.z, 0f, 40f);
		Assert.True(laser.rb.velocity.x > 0);
		// A Wall on layer 8 hides the sprite and collider at once; 2.1 s later the object is
		// destroyed, so its bool reads false.
		EngineHost.Collide(laser.gameObject, SceneTest.Tagged("Wall", 8));
		Assert.False(EngineHost.Enabled(laser.spr) || EngineHost.Enabled(laser.boxcol));
		EngineHost.Run(2.1f);
		Assert.False(laser);
	}

	[Fact]
	public void TowerWakesFiresAndOnlyDiesWithItsShieldDown()
	{
		BuildStage(1);
		Tower tower = New<Tower>("Tower");
		tower.transform.position = new Vector3(8, 0, 0);
		// The muzzle sits up the turning gun, turned so that a laser's back (-x) runs along the gun.
		tower.pushka = Obj("pushka", 8, 0, tower.gameObject);
		tower.laserInstPos = Obj("laserInstPos", 8, 1.5f, tower.pushka);
		tower.laserInstPos.transform.rotation = Quaternion.Euler(0, 0, -90);
		Wire(tower);
		tower.laserpref = LaserTemplate();
		tower.hunahpu = hero.gameObject;
		tower.flagscr = flag;
		// The hero 8 units off is inside distTurnOn 10, so the tower switches on during the first
		// frame; distShield 3 only matters once he comes within 3.
		tower.distTurnOn = 10;
		tower.distShield = 3;
		tower.timer = 2;
		EngineHost.Load();
		EngineHost.Frame();
		Assert.True(tower.turnOn && tower.anim.GetBool("On"));
		Assert.True(EngineHost.Enabled(tower.boxcol));
		EngineHost.Run(2.1f);
		GameObject shot = Assert.Single(Mech.Clones(tower.laserpref));
		// Worked position: with the gun at x 8 turned toward the hero at the origin, the muzzle's
		// 1.5-unit offset points left instead of up, giving (8 - 1.5, 0) = (6.5, 0), and the shot
		// moves along -x with no vertical speed.
		Assert.Equal(6.5f, shot.transform.position.x, 3);
		Assert.Equal(0f, shot.transform.position.y, 3);
		EngineHost.Frame();
		Vector2 v = shot.GetComponent<LaserFly>().rb.velocity;
		Assert.True(v.x < 0);
		Assert.Equal(0f, v.y, 3);

		// At x 6 the hero is 2 units away, inside distShield 3: the shield is up with its sound
		// playing, and neither the hit5 trigger nor the collision kills the tower.
		hero.transform.position = new Vector3(6, 0, 0);
		EngineHost.Frame();
		Assert.True(tower.shield.activeInHierarchy && EngineHost.Playing(tower.source));
		EngineHost.Trigger(tower.gameObject, SceneTest.Tagged("hit5"));
		EngineHost.Collide(tower.gameObject, SceneTest.Tagged("hit5"));
		Assert.True(tower.live);

		// With the hero back at the origin the shield drops, and one hit5 trigger kills the tower,
		// swapping towerhead for towerdamaged and taking curenemies from 1 to 0.
		hero.transform.position = new Vector3(0, 0, 0);
		EngineHost.Frame();
		Assert.False(tower.shield.activeInHierarchy);
		EngineHost.Trigger(tower.gameObject, SceneTest.Tagged("hit5"));
		Assert.False(tower.live || tower.towerhead.activeInHierarchy);
		Assert.True(tower.towerdamaged.activeInHierarchy);
		Assert.Equal(0, flag.curenemies);
	}

	[Fact]
	public void WallTowersFollowTheHeroAndHandOnWhenDestroyed()
	{
		BuildAud();
		hero = BuildHero(0, 4);
		LaserTowerTube first = Wire(New<LaserTowerTube>("Tube1"));
		LaserTowerTube second = Wire(New<LaserTowerTube>("Tube2"));
		foreach (LaserTowerTube t in new[] { first, second })
		{
			t.hunahpu = hero.gameObject;
			t.scrGG = hero;
			t.distToShoot = 10;
			t.transform.position = new Vector3(20, 0, 0);
			t.laserPref = LaserTemplate();
		}
		// Only the first tube starts active; nextTowerScr names the tube that takes over when it
		// dies.
		first.startactive = true;
		first.nextTowerScr = second;
		EngineHost.Load();
		EngineHost.Run(0.2f);
		// After 0.2 s the active tube's mainObj has risen to y 2 with the hero at height 4, while
		// the inactive one stays at 0.
		Assert.Equal(2f, first.mainObj.transform.position.y, 3);
		Assert.Equal(0f, second.mainObj.transform.position.y);
		Assert.False(first.anim.GetBool("fire"));
		// Moving the hero to (12, 4), inside distToShoot 10 of the tubes at x 20, sets fire; a
		// direct Shoot call then yields one clone.
		hero.transform.position = new Vector3(12, 4, 0);
		EngineHost.Frame();
		Assert.True(first.anim.GetBool("fire"));
		first.Shoot();
		Assert.Single(Mech.Clones(first.laserPref));

		// A hit5 on the still inactive second tube does nothing; killing the first tube activates
		// the second, which then dies to the next hit5.
		EngineHost.Trigger(second.gameObject, SceneTest.Tagged("hit5"));
		Assert.False(second.dead);
		EngineHost.Trigger(first.gameObject, SceneTest.Tagged("hit5"));
		Assert.True(first.dead && second.active);
		Assert.False(first.capHead.activeInHierarchy || first.anim.GetBool("fire"));
		EngineHost.Trigger(second.gameObject, SceneTest.Tagged("hit5"));
		Assert.True(second.dead);
	}

	[Fact]
	public void ShooterFacesTheHeroShootsInRangeAndDiesByHitKind()
	{
		BuildStage(2);
		Shooter near = Wire(Mech.Own(New<Shooter>("Shooter")));
		near.transform.position = new Vector3(-5, 0, 0);
		Shooter far = Wire(Mech.Own(New<Shooter>("FarShooter")));
		far.transform.position = new Vector3(50, 0, 0);
		foreach (Shooter s in new[] { near, far })
		{
			s.player = hero.gameObject;
			s.flagscr = flag;
			s.timetoshoot = 1;
		}
		EngineHost.Load();
		// After 2.6 s with timetoshoot 1, each shooter faces the hero at the origin: the near one
		// at x -5 turns to scale -1, the far one at x 50 keeps 1, and only the near one shoots.
		EngineHost.Run(2.6f);
		Assert.Equal(-1f, near.transform.localScale.x);
		Assert.Equal(1f, far.transform.localScale.x);
		Assert.True(near.anim.GetBool("shoot"));
		Assert.False(far.anim.GetBool("shoot"));

		// The hit tag picks the death effect: hit1 plays ps and hit5 plays psFire, and the two
		// kills take curenemies from 2 to 0.
		EngineHost.Trigger(near.gameObject, SceneTest.Tagged("hit1"));
		Assert.True(near.dead && near.ps.isPlaying && !near.psFire.isPlaying);
		EngineHost.Trigger(far.gameObject, SceneTest.Tagged("hit5"));
		Assert.True(far.dead && far.psFire.isPlaying && !far.ps.isPlaying);
		Assert.Equal(0, flag.curenemies);
	}
}
