/*
 * Checks gear pickups and the gear states they lead to. Pickup builds a GetGear that, on contact
 * with the hero, sets the animator state and health; the tests then check the old gear thrown as a
 * Spawned clone and that the pickup hides itself. Other tests cover the poison upgrade, the fire
 * potion whose bubbles take coins, and the behaviour the hero shows in states 10, 11 and 12. Each
 * test writes State directly before acting, since the game code reads the gear from that animator
 * float.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J14: gear and pickups (GetGear, GetPoison, FirePotion, GearThrowAway, jetpack 10, raptor 11, rocket 12).</summary>
public class HeroGearTests : HeroTest
{
	public HeroGearTests()
	{
		// The raptor figure is a child of the thrown-gear prefab, so each clone carries a copy as
		// its only child.
		gg._11raptor = Obj("raptor", gg.gearthrow);
		gg._11raptor.SetActive(false);
	}

	GetGear Pickup(float state, int health)
	{
		GetGear get = Wire(New<GetGear>("Gear"));
		get.player = gg.gameObject;
		get.gGscript = gg;
		get.anim = gg.anim;
		get.state = state;
		get.gghealthchange = health;
		// One frame lets the new pickup start before the test triggers it.
		EngineHost.Frame();
		return get;
	}

	[Fact]
	public void GearPickupThrowsTheOldGearAndSetsStateAndHealth()
	{
		State = 2;
		GetGear get = Pickup(4, 2);
		// Going from state 2 to 4 throws a clone with the state-2 club sprite at the hero's
		// position and plays the pickup sound. The pickup is still shown at 0.5 seconds and gone
		// by 0.7.
		EngineHost.Trigger(get.gameObject, gg.gameObject);
		Assert.Equal(4f, State);
		Assert.Equal(2, gg.health);
		Assert.True(get.gearFlash.activeInHierarchy);
		Assert.Equal(new[] { Aud._getgear }, Clips(Aud.s_other));
		GameObject thrown = Assert.Single(Spawned.All);
		Assert.Equal(gg._2club, thrown.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(gg.transform.position, thrown.transform.position);
		EngineHost.Run(0.5f);
		Assert.True(get.gameObject.activeInHierarchy);
		EngineHost.Run(0.2f);
		Assert.False(get.gameObject.activeInHierarchy);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void WornGearIsNotPickedAgain()
	{
		State = 4;
		gg.health = 1;
		// A pickup for the state already worn does nothing: health stays 1, and there is no flash,
		// sound or throw.
		GetGear get = Pickup(4, 2);
		EngineHost.Trigger(get.gameObject, gg.gameObject);
		Assert.Equal(1, gg.health);
		Assert.False(get.gearFlash.activeInHierarchy);
		Assert.Empty(Clips(Aud.s_other));
		Assert.Empty(Spawned.All);
	}

	[Fact]
	public void ThrownRaptorCarriesTheRaptorFigure()
	{
		State = 11;
		GetGear get = Pickup(1, 2);
		get.raptor = true;
		EngineHost.Trigger(get.gameObject, gg.gameObject);
		GameObject thrown = Assert.Single(Spawned.All);
		// The thrown clone's one child, the raptor figure, is active, while the hero's and the
		// pickup's raptor objects are hidden.
		Assert.True(thrown.transform.Cast<Transform>().Single().gameObject.activeInHierarchy);
		Assert.False(gg._11raptor.activeInHierarchy || gg.veloceraptorObj.activeInHierarchy);
		Assert.False(get.veloceraptorObj.activeInHierarchy);
	}

	[Fact]
	public void PoisonUpgradesOnePoisonableGearPerTouch()
	{
		GetPoison poison = Wire(New<GetPoison>("Poison"));
		poison.player = gg.anim;
		poison.gearFlash.SetActive(false);
		EngineHost.Frame();
		State = 3;
		// State 3 takes no poison. Each later touch raises one poisonable state by one: 2 to 3, 4
		// to 5, 6 to 7.
		EngineHost.Trigger(poison.gameObject, gg.gameObject);
		Assert.Equal(3f, State);
		Assert.False(poison.gearFlash.activeInHierarchy);
		Assert.Empty(Clips(Aud.s_other));

		State = 2;
		EngineHost.Trigger(poison.gameObject, gg.gameObject);
		Assert.Equal(3f, State);
		State = 4;
		EngineHost.Trigger(poison.gameObject, gg.gameObject);
		Assert.Equal(5f, State);
		State = 6;
		EngineHost.Trigger(poison.gameObject, gg.gameObject);
		Assert.Equal(7f, State);
		Assert.True(poison.gearFlash.activeInHierarchy);
		Assert.Equal(new[] { Aud._getpoison }, Clips(Aud.s_other));
		// The poison object is gone 0.6 seconds after the upgrade.
		EngineHost.Run(0.6f);
		Assert.False(poison.gameObject.activeInHierarchy);
	}

	[Fact]
	public void FirePotionBubblesTakeCoins()
	{
		FirePotion potion = Wire(New<FirePotion>("Potion"));
		// With spawntime 1, the first bubble appears one frame after lighting and the second
		// between 0.9 and 1.1 seconds later.
		potion.spawntime = 1;
		potion.bubblePref = Obj("bubble", potion.gameObject);
		potion.bubblePref.tag = "bubble";
		potion.bubblePref.SetActive(false);
		Add<BoxCollider2D>(potion.bubblePref);
		Add<Spawned>(potion.bubblePref);
		Flag flag = Wire(New<Flag>("Flag"));
		// With one coin to collect, a bubble taking the coin drops curcoins to 0 and makes the
		// flag ready.
		flag.coins = 1;
		Coins coin = Wire(New<Coins>("Coin"));
		coin.flagscr = flag;
		GameObject hit = Obj("hit4");
		hit.tag = "hit4";
		Add<BoxCollider2D>(hit);
		EngineHost.Frame();

		// A "hit4" contact lights the potion: its fire effect, sound and light all come on.
		EngineHost.Trigger(potion.gameObject, hit);
		Assert.True(potion.onFire && potion.ps.isPlaying && EngineHost.Playing(potion.source));
		Assert.True(EngineHost.Enabled(potion.lightfire));
		EngineHost.Frame();
		GameObject bubble = Assert.Single(Spawned.All);
		Assert.True(bubble.activeInHierarchy);
		EngineHost.Run(0.9f);
		Assert.Single(Spawned.All);
		EngineHost.Run(0.2f);
		Assert.Equal(2, Spawned.All.Count);

		EngineHost.Trigger(coin.gameObject, bubble);
		Assert.True(coin.taken);
		Assert.Equal(0, flag.curcoins);
		Assert.True(flag.ready);
	}

	[Fact]
	public void JetpackLiftsWhileTheJumpIsHeld()
	{
		State = 10;
		// At y 20 the hero is in the air when the jetpack fires.
		gg.transform.position = new Vector3(0, 20, 0);
		EngineHost.Frame();
		gg.Jumping();
		Assert.True(gg.jet && gg.jetfire.isPlaying && EngineHost.Playing(gg.source));
		Assert.True(gg.jetlight.activeInHierarchy);
		EngineHost.Frame();
		// With jump held the jetpack gives an upward speed of 10 / 1.5. Releasing vertical input
		// stops the jet, its fire, sound and light together.
		Assert.Equal(10f / 1.5f, rb.velocity.y, 4);
		gg.SetMoveVerZero();
		Assert.False(gg.jet || gg.jetfire.isPlaying || EngineHost.Playing(gg.source));
		Assert.False(gg.jetlight.activeInHierarchy);
	}

	[Fact]
	public void RaptorMultipliesSpeedUntilItIsGone()
	{
		State = 11;
		gg.SetMovePozitive();
		EngineHost.Run(0.04f);
		// In the raptor state the run speed is 15 and the jump force 1200, and the raptor collider
		// replaces the circle collider; sliding switches to the raptor slide collider.
		Assert.Equal(15f, rb.velocity.x);
		Assert.Equal(1200f, gg.jumpForce);
		Assert.True(EngineHost.Enabled(gg.veloceraptorcol));
		Assert.False(EngineHost.Enabled(gg.circCol));
		gg.Sliding();
		Assert.True(EngineHost.Enabled(gg.veloceraptorcolSlide));
		Assert.False(EngineHost.Enabled(gg.veloceraptorcol));

		// Leaving state 11 restores speed 10, jump force 800 and the circle collider on the next
		// frame.
		State = 0;
		EngineHost.Frame();
		Assert.Equal(10f, gg.maxSpeed);
		Assert.Equal(800f, gg.jumpForce);
		Assert.True(EngineHost.Enabled(gg.circCol));
		Assert.False(EngineHost.Enabled(gg.veloceraptorcol) || EngineHost.Enabled(gg.veloceraptorcolSlide));
	}

	[Fact]
	public void RocketZeroesGravityAndFliesRight()
	{
		// The hero first turns left, so the test shows that the rocket turns him right.
		gg.SetMoveNegative();
		EngineHost.Frame();
		State = 12;
		gg.SetMoveHorZero();
		EngineHost.Run(0.04f);
		Assert.True(gg.rocket && gg.isFacingRight);
		Assert.Equal(0f, EngineHost.Gravity(rb));
		// Gravity is 0 and the hero flies at x 20 with no input, or 35 with right held. Jump adds
		// 7 in y and slide gives -7, and both the slide and attack flags are cleared.
		Assert.Equal(new Vector2(20, 0), rb.velocity);
		gg.SetMovePozitive();
		gg.Jumping();
		EngineHost.Frame();
		Assert.Equal(new Vector2(35, 7), rb.velocity);
		gg.Sliding();
		gg.Hitting();
		EngineHost.Frame();
		Assert.Equal(new Vector2(35, -7), rb.velocity);
		Assert.False(gg.slide || gg.anim.GetBool("attack"));

		State = 0;
		EngineHost.Frame();
		Assert.False(gg.rocket);
		// Leaving state 12 restores a gravity scale of 7.
		Assert.Equal(7f, EngineHost.Gravity(rb));
	}
}
