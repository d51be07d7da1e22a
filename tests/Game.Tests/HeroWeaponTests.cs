/*
 * Checks attacks and thrown weapons. Prefab places each weapon under an inactive holder, so
 * prefabs never wake and only their clones appear in Spawned.All. Throws are driven either by
 * calling the hero directly or by sending animation-event messages to a MovementControl on a child
 * object. Frames are then stepped to read clone velocities, lifetimes and what they hit. In these
 * tests each speed or torque setting shows up as one fiftieth of itself in the clone's velocity.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J13: attack and thrown weapons (Hitting, MovementControl, SpearFly/TreeStuck, TomFly, DroticInstance/DroticFly).</summary>
public class HeroWeaponTests : HeroTest
{
	readonly GameObject prefabs;

	public HeroWeaponTests()
	{
		prefabs = Obj("Prefabs");
		// While the holder is inactive no prefab under it runs Awake.
		prefabs.SetActive(false);
	}

	/// <summary>A prefab waiting under an inactive holder, with a body and a collider; its clones are listed in Spawned.</summary>
	GameObject Prefab(string name, string tag = "Untagged")
	{
		GameObject go = Obj(name, prefabs);
		go.tag = tag;
		Add<Rigidbody2D>(go);
		Add<BoxCollider2D>(go);
		Add<Spawned>(go);
		return go;
	}

	GameObject Spear(string name)
	{
		GameObject go = Prefab(name, "spear");
		// speedFlyX 1000 and speedFlyY 100 give a velocity of (20, 2).
		SpearFly fly = Add<SpearFly>(go);
		fly.rb = go.GetComponent<Rigidbody2D>();
		fly.speedFlyX = 1000;
		fly.speedFlyY = 100;
		fly.spearStuck = Obj("spearStuck", prefabs);
		return go;
	}

	[Fact]
	public void HeroAttacksAndThrowsASpearThatSticksInATree()
	{
		MovementControl mc = New<MovementControl>("Sprite", gg.gameObject);
		mc.ggmove = gg;
		gg.spear = Spear("spear");
		gg.spearFlip = Spear("spearFlip");
		EngineHost.Frame();

		gg.Hitting();
		// A second Hitting call during an attack plays no second hit sound.
		gg.Hitting();
		Assert.True(gg.anim.GetBool("attack"));
		Assert.Single(Clips(Aud.s_gg), c => EngineHost.Name(c).StartsWith("hit"));
		EngineHost.Send(mc.gameObject, "SetAttackBoolFalse");
		Assert.False(gg.anim.GetBool("attack"));

		EngineHost.Send(mc.gameObject, "ThrowSpear");
		GameObject spear = Assert.Single(Spawned.All);
		Assert.Equal("spear(Clone)", EngineHost.Name(spear));
		// Facing right, the plain spear spawns at (1.2, 0.6); facing left, the flipped spear
		// spawns 1.2 to the hero's left.
		Assert.Equal(new Vector3(1.2f, 0.6f, 0), spear.transform.position);
		EngineHost.Frame();
		Assert.Equal(new Vector2(20, 2), spear.GetComponent<Rigidbody2D>().velocity);

		GameObject tree = Tagged("stuck");
		Add<TreeStuck>(tree);
		spear.transform.position = new Vector3(3, 1, 0);
		// Hitting a "stuck" tree destroys the flying spear and leaves a stuck spear as the tree's
		// child at the hit point. Re-enabling the tree clears it.
		EngineHost.Trigger(spear, tree);
		EngineHost.Frame();
		Assert.False(spear);
		Transform stuck = Assert.Single(tree.transform.Cast<Transform>());
		Assert.True(stuck.gameObject.activeInHierarchy);
		Assert.Equal(new Vector3(3, 1, 0), stuck.position);
		Assert.Equal(new[] { Aud._spearStuck }, Clips(Aud.s_other));
		tree.SetActive(false);
		tree.SetActive(true);
		EngineHost.Frame();
		Assert.Empty(tree.transform.Cast<Transform>());

		gg.SetMoveNegative();
		EngineHost.Frame();
		EngineHost.Send(mc.gameObject, "ThrowSpear");
		Assert.Equal("spearFlip(Clone)", EngineHost.Name(Spawned.All[1]));
		Assert.Equal(gg.transform.position.x - 1.2f, Spawned.All[1].transform.position.x, 4);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void HittingIsRefusedWhilePushingOrSliding()
	{
		EngineHost.Frame();
		gg.anim.SetBool("pushing", true);
		gg.Hitting();
		gg.anim.SetBool("pushing", false);
		gg.Sliding();
		gg.Hitting();
		Assert.False(gg.anim.GetBool("attack"));
		Assert.DoesNotContain(Clips(Aud.s_gg), c => EngineHost.Name(c).StartsWith("hit"));
	}

	[Fact]
	public void SpearBouncesOffAWallOnlyOnce()
	{
		gg.spear = Spear("spear");
		EngineHost.Frame();
		gg.ThrowSpear();
		GameObject spear = Spawned.All[0];
		EngineHost.Frame();
		GameObject wall = Tagged("wall");
		// A wall bounces the spear back at -4 and untags it, so a second wall contact changes
		// nothing and plays no sound. The clone is gone within 4.1 seconds.
		EngineHost.Trigger(spear, wall);
		Rigidbody2D rb = spear.GetComponent<Rigidbody2D>();
		Assert.Equal(new Vector2(-4, 0), rb.velocity);
		Assert.Equal("Untagged", spear.tag);
		rb.velocity = new Vector2(5, 0);
		EngineHost.Trigger(spear, wall);
		Assert.Equal(new Vector2(5, 0), rb.velocity);
		Assert.Single(Clips(Aud.s_enemy));
		EngineHost.Run(4.1f);
		Assert.False(spear);
	}

	[Fact]
	public void ThrownTomSpinsAndIsGoneAfterFourSeconds()
	{
		GameObject tom = Prefab("tom");
		TomFly fly = Add<TomFly>(tom);
		fly.rb = tom.GetComponent<Rigidbody2D>();
		fly.speedFlyX = 500;
		fly.torque = 100;
		gg.tom = tom;
		EngineHost.Frame();
		gg.ThrowTom();
		GameObject clone = Spawned.All[0];
		EngineHost.Frame();
		Assert.Equal(10f, clone.GetComponent<Rigidbody2D>().velocity.x);
		// speedFlyX 500 gives x 10 and torque 100 gives an angular velocity of 2. The clone lives
		// past 3.9 seconds and is gone by 4.1.
		Assert.Equal(2f, clone.GetComponent<Rigidbody2D>().angularVelocity);
		EngineHost.Run(3.9f);
		Assert.True(clone);
		EngineHost.Run(0.2f);
		Assert.False(clone);
	}

	DroticInstance Shooter(float scale)
	{
		DroticInstance shooter = Wire(New<DroticInstance>("Shooter"));
		// The sign of papa's x scale sets the direction: 1 sends the dart left at -10, and -1
		// sends it right at 10.
		shooter.papa.transform.localScale = new Vector3(scale, 1, 1);
		shooter.droticPoint.position = new Vector3(5, 0, 0);
		GameObject dart = Prefab("drotic", "drotic");
		DroticFly fly = Add<DroticFly>(dart);
		fly.rb = dart.GetComponent<Rigidbody2D>();
		fly.speedFly = 500;
		shooter.drotic = dart;
		EngineHost.Frame();
		shooter.Shot();
		EngineHost.Frame();
		return shooter;
	}

	[Fact]
	public void DartFliesLeftAndHitsTheHeroForOneHealth()
	{
		Shooter(1);
		GameObject dart = Assert.Single(Spawned.All);
		Assert.Equal(new Vector3(5, 0, 0), dart.transform.position);
		Assert.Equal(new[] { Aud._drotic }, Clips(Aud.s_other));
		Assert.Equal(new Vector2(-10, 0), dart.GetComponent<Rigidbody2D>().velocity);

		gg.health = 2;
		// Dart contact costs the hero one health without killing him, and the dart is destroyed by
		// the next frame.
		EngineHost.Trigger(gg.gameObject, dart);
		EngineHost.Frame();
		Assert.Equal(1, gg.health);
		Assert.True(gg.hitted && !gg.dead);
		Assert.False(dart);
	}

	[Fact]
	public void FlippedShooterDartFliesRightAndExpires()
	{
		Shooter(-1);
		GameObject dart = Spawned.All[0];
		Vector2 v = dart.GetComponent<Rigidbody2D>().velocity;
		Assert.Equal(10f, v.x, 3);
		Assert.Equal(0f, v.y, 3);
		// A dart that hits nothing is gone within 2.1 seconds.
		EngineHost.Run(2.1f);
		Assert.False(dart);
	}
}
