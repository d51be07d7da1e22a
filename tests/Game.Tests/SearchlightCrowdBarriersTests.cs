/*
 * Tests a searchlight that sets a crowd chasing the hero, plus a death ray, lightning barriers, a
 * wall button, a rolling stone and several props that react to touches. BuildSearchlight wires the
 * sound hub, the hero, a Crowd at speed 10 and a MovingLights with timeToattack 1 that refers to
 * both, then steps one frame. StayLit keeps the hero in the beam by sending one enter trigger,
 * then a stay trigger before every 0.02 s step. The remaining tests build their objects alone and
 * drive them with Trigger, Collide and Send calls, timed runs and animator state checks.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J46: searchlight, crowd and barriers.</summary>
public class SearchlightCrowdBarriersTests : SceneTest
{
	/// <summary>
	/// Set by BuildSearchlight and read by StayLit and the tests.
	/// </summary>
	GGMovement hero;

	MovingLights BuildSearchlight()
	{
		BuildAud();
		hero = BuildHero();
		Crowd crowd = Wire(New<Crowd>("Crowd"));
		crowd.scrGG = hero;
		crowd.speed = 10;
		MovingLights light = Wire(New<MovingLights>("Light"));
		light.scrgg = hero;
		light.hun = hero.gameObject;
		light.crowd = crowd;
		light.timeToattack = 1;
		EngineHost.Frame();
		return light;
	}

	void StayLit(MovingLights light, float seconds)
	{
		EngineHost.Trigger(light.gameObject, hero.gameObject);
		// The loop adds 0.02 per pass, so 1.2 s is about 60 stay triggers and frames, past
		// timeToattack 1, while 0.5 s stays under it.
		for (float t = 0; t < seconds; t += 0.02f)
		{
			EngineHost.Trigger(light.gameObject, hero.gameObject, "Stay");
			EngineHost.Frame();
		}
	}

	[Fact]
	public void SearchlightCatchesTheLitHeroAndTheCrowdChasesHim()
	{
		MovingLights light = BuildSearchlight();
		// Lit for longer than timeToattack, the light catches the hero: its alert is on, its
		// animator is off, and the crowd is in red alert with its left group, ray, siren and
		// particles running.
		StayLit(light, 1.2f);

		Assert.True(light.catched);
		Assert.True(light.lightalert.activeInHierarchy);
		Assert.False(EngineHost.Enabled(light.anim));
		Crowd crowd = light.crowd;
		Assert.True(crowd.redalert && crowd.leftcrowd.activeInHierarchy && crowd.ray.activeInHierarchy);
		Assert.True(EngineHost.Playing(crowd.sorSirena) && crowd.leftPS.isPlaying);
		// Issue 18, find 12: the chase moves speed x frame time, whatever the frame rate.
		Vector3 start = crowd.leftcrowd.transform.position;
		// Worked number: speed 10 times a 0.1 s frame moves the left crowd exactly 1 unit.
		EngineHost.Frame(0.1f);
		Assert.Equal(1f, Vector2.Distance(start, crowd.leftcrowd.transform.position), 3);
		EngineHost.Run(0.5f);
		// Half a second later the left crowd is less than 14.9 units from the point 15 above the
		// hero.
		Assert.True(Vector2.Distance(crowd.leftcrowd.transform.position, hero.transform.position + new Vector3(0, 15, 0)) < 14.9f);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void RestartedSearchlightMovesAgain()
	{
		MovingLights light = BuildSearchlight();
		StayLit(light, 1.2f);
		// Turning the light off and on resets it: animator back on in LightStolb, not caught,
		// alert off, and timer back to 1, the value of timeToattack.
		light.gameObject.SetActive(false);
		light.gameObject.SetActive(true);

		Assert.True(EngineHost.Enabled(light.anim));
		Assert.Equal("LightStolb", EngineHost.State(light.anim));
		Assert.False(light.catched || light.lightalert.activeInHierarchy);
		Assert.Equal(1f, light.timer);
	}

	[Fact]
	public void ShadowedOrLeavingHeroIsNotCaught()
	{
		MovingLights light = BuildSearchlight();
		// A shadowed hero lit for 1.2 s is neither caught nor does he set off the crowd's red
		// alert.
		hero.shadowed = true;
		StayLit(light, 1.2f);
		Assert.False(light.catched);
		Assert.False(light.crowd.redalert);

		hero.shadowed = false;
		// After 0.5 s of light, the Exit trigger turns the alert off but leaves timer near 1 - 0.5
		// = 0.5, so leaving does not refill it.
		StayLit(light, 0.5f);
		EngineHost.Trigger(light.gameObject, hero.gameObject, "Exit");
		Assert.False(light.lightalert.activeInHierarchy);
		Assert.InRange(light.timer, 0.4f, 0.6f);
	}

	[Fact]
	public void DeathRayFiresFirstAfterFourSecondsRightOfTheHero()
	{
		// hunahpu is a bare object at x 50 with no movement script.
		GameObject hun = Obj("Hero", 50, 0);
		DeathRay ray = Wire(New<DeathRay>("Ray"));
		ray.hunahpu = hun;
		ray.transform.position = new Vector3(0, 7, 0);
		// Nothing plays in the first 3.9 s; by 4.1 s the Ray state has played, the ray has moved
		// to an x between 51 and 60.5 at its own height 7, and its timer is between 2.4 and 3.
		EngineHost.Run(3.9f);
		Assert.Null(EngineHost.State(ray.anim));
		EngineHost.Run(0.2f);
		Assert.Equal("Ray", EngineHost.State(ray.anim));
		Assert.InRange(ray.transform.position.x, 51f, 60.5f);
		Assert.Equal(7f, ray.transform.position.y);
		Assert.InRange(ray.timer, 2.4f, 3f);
	}

	[Fact]
	public void LightningBarriersGoOffHalfASecondApart()
	{
		LightningOffer offer = Wire(New<LightningOffer>("Offer"));
		EngineHost.Frame();
		// Any Untagged touch lights l1.
		EngineHost.Trigger(offer.gameObject, Tagged("Untagged"));
		EngineHost.Frame();
		Assert.True(offer.l1.activeInHierarchy);

		// Like the Tagged objects, gg gets a BoxCollider2D before it touches the offer.
		Add<BoxCollider2D>(offer.gg);
		EngineHost.Trigger(offer.gameObject, offer.gg);
		EngineHost.Frame();
		Assert.False(offer.l1.activeInHierarchy);
		Assert.True(offer.l2.activeInHierarchy);
		// After 1.6 s more, l2 to l4 are all off and the offer's source has played four sounds.
		EngineHost.Run(1.6f);
		Assert.False(offer.l2.activeInHierarchy || offer.l3.activeInHierarchy || offer.l4.activeInHierarchy);
		Assert.Equal(4, EngineHost.Played(offer.sor).Count);
	}

	[Fact]
	public void WallButtonIgnoresAttacksAndRedButtonToggles()
	{
		WallButton button = Wire(New<WallButton>("Button"));
		GameObject club = Tagged("hit2");
		GameObject stone = Tagged("Untagged");
		EngineHost.Load();

		// While the button is not red, a hit2 club is ignored; an Untagged stone pushes it and
		// lowers the wall, and the stone leaving raises the wall again.
		EngineHost.Trigger(button.gameObject, club);
		Assert.False(button.pushed || button.animWall.GetBool("down"));
		EngineHost.Trigger(button.gameObject, stone);
		Assert.True(button.pushed && button.animWall.GetBool("down"));
		EngineHost.Trigger(button.gameObject, stone, "Exit");
		Assert.False(button.animWall.GetBool("down"));

		// Once red, the club counts and each touch toggles pushed, ending with the button animator
		// in WallButtonUp.
		button.red = true;
		EngineHost.Trigger(button.gameObject, club);
		Assert.True(button.pushed);
		EngineHost.Trigger(button.gameObject, club);
		Assert.False(button.pushed);
		Assert.Equal("WallButtonUp", EngineHost.State(button.animButton));
	}

	[Fact]
	public void StoneRumblesWhileRollingAndBoomsOnceAfterAFastFall()
	{
		BuildCamera();
		StoneQuest stone = Wire(New<StoneQuest>("Stone"));
		GameObject ground = Obj("Ground");
		ground.layer = GroundLayer;
		EngineHost.Frame();
		// Moving at (3, -12), the stone counts as rolling with its source playing; two ground
		// collisions still play the boom clip only once.
		stone.rb.velocity = new Vector2(3, -12);
		EngineHost.Frame();
		Assert.True(stone.moving && EngineHost.Playing(stone.source));
		EngineHost.Collide(stone.gameObject, ground);
		EngineHost.Collide(stone.gameObject, ground);
		Assert.Single(Clips(stone.source), stone.boom);
		// At (0.05, 0) it counts as stopped and the rumble ends.
		stone.rb.velocity = new Vector2(0.05f, 0);
		EngineHost.Frame();
		Assert.False(stone.moving || EngineHost.Playing(stone.source));
	}

	[Fact]
	public void TouchesSetOffVentsHandsBallsAndLaunchers()
	{
		BuildAud();
		GameObject player = Tagged("Player");
		GameObject hit1 = Tagged("hit1");
		WaterSteamStoper vent = Wire(New<WaterSteamStoper>("Vent"));
		HandTitan hand = Wire(New<HandTitan>("Hand"));
		PinBall ball = Wire(New<PinBall>("Ball"));
		LauncherForHu launcher = Wire(New<LauncherForHu>("Launcher"));
		EngineHost.Frame();

		// A hit1 touch sets off neither the vent nor the ball; only the Player touch opens the
		// vent with particles and bursts the ball, turning off its sprite and collider and playing
		// ps.
		EngineHost.Trigger(vent.gameObject, hit1);
		EngineHost.Trigger(ball.gameObject, hit1);
		Assert.False(vent.effector.activeInHierarchy);
		Assert.True(EngineHost.Enabled(ball.spr));
		EngineHost.Trigger(vent.gameObject, player);
		EngineHost.Trigger(ball.gameObject, player);
		Assert.True(vent.effector.activeInHierarchy && vent.particles.isPlaying);
		Assert.False(EngineHost.Enabled(ball.spr) || EngineHost.Enabled(ball.circcol));
		Assert.True(ball.ps.isPlaying);
		// Within 1.6 s the vent's effector is off again.
		EngineHost.Run(1.6f);
		Assert.False(vent.effector.activeInHierarchy);

		// Send delivers OnTriggerEnter2D with no other object, and the hand turns into a fist with
		// its hand sprite and box collider off.
		EngineHost.Send(hand.gameObject, "OnTriggerEnter2D");
		Assert.True(hand.fisted && EngineHost.Enabled(hand.fist));
		Assert.False(EngineHost.Enabled(hand.hand) || EngineHost.Enabled(hand.boxcol));

		// Two Player touches on the launcher play a single sound.
		EngineHost.Trigger(launcher.gameObject, player);
		EngineHost.Trigger(launcher.gameObject, player);
		Assert.Single(EngineHost.Played(launcher.sor));
	}

	[Fact]
	public void PressPlaysAfterItsDelayAndWizardBallIsPushedBack()
	{
		BuildAud();
		Press press = Wire(New<Press>("Press"));
		press.time = 1;
		WizardBall ball = Wire(New<WizardBall>("Ball"));
		// WizardBall is given a Rigidbody2D directly, and its limits and hunahpu are placed at x
		// -5, 5 and 3.
		ball.rb = Add<Rigidbody2D>(ball.gameObject);
		ball.leftlim.position = new Vector3(-5, 0, 0);
		ball.rightlim.position = new Vector3(5, 0, 0);
		ball.xforce = 100;
		ball.hunahpu.transform.position = new Vector3(3, 0, 0);
		// With time 1 the press has played nothing by 0.9 s and is in its press state by 1.1 s.
		EngineHost.Run(0.9f);
		Assert.Null(EngineHost.State(press.anim));
		EngineHost.Run(0.2f);
		Assert.Equal("press", EngineHost.State(press.anim));

		// Placed at x -6, left of leftlim, the ball is pushed right; a hit1 fist then lowers its x
		// velocity and drives y above 100.
		ball.transform.position = new Vector3(-6, 0, 0);
		EngineHost.Frame();
		Assert.True(ball.rb.velocity.x > 0);
		GameObject fist = Tagged("hit1");
		float vx = ball.rb.velocity.x;
		EngineHost.Trigger(ball.gameObject, fist);
		Assert.True(ball.rb.velocity.x < vx && ball.rb.velocity.y > 100);
	}

	[Fact]
	public void FollowersAndTriCircleMove()
	{
		GGMovement gg = BuildHero(0, 0);
		RobotsPSFollowing robots = Wire(New<RobotsPSFollowing>("Robots"));
		robots.hunahpu = gg.gameObject;
		robots.scrGG = gg;
		robots.speed = 50;
		robots.rightlim = 100;
		TriCircle tri = New<TriCircle>("Tri");
		tri.transform.position = new Vector3(10, 0, 0);
		tri.island1 = Obj("island1", 13, 0, tri.gameObject).transform;
		tri.island2 = Obj("island2", 10, 3, tri.gameObject).transform;
		tri.island3 = Obj("island3", 7, 0, tri.gameObject).transform;
		tri.x = 90;
		// After 1 s at speed 50 the robots sit at y 15, and tri with x 90 has turned 90 degrees.
		EngineHost.Run(1f);
		Assert.Equal(15f, robots.transform.position.y, 2);
		Assert.Equal(90f, tri.transform.rotation.eulerAngles.z, 1);
		// The islands orbit a quarter turn and stay upright.
		Assert.Equal(10f, tri.island1.position.x, 2);
		Assert.Equal(3f, tri.island1.position.y, 2);
		Assert.Equal(1f, tri.island1.right.x, 3);

		// A dead hero falling to y -50 leaves the robots at y 15 after 0.2 s.
		gg.dead = true;
		gg.transform.position = new Vector3(0, -50, 0);
		EngineHost.Run(0.2f);
		Assert.Equal(15f, robots.transform.position.y, 2);
	}
}
