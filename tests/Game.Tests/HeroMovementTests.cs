/*
 * Drives the hero's UI input methods one frame at a time and checks speed, facing, collider swaps,
 * sounds, the maxX clamp, the notfree lock and the Jumper springboard. Every test starts from the
 * grounded hero that HeroTest builds. Jump and slide take effect at the call itself, while run
 * input is read on the next frame.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J12: run, jump, slide and the springboard (GGMovement UI input, Jumper).</summary>
public class HeroMovementTests : HeroTest
{
	[Fact]
	public void HeroRunsJumpsSlidesAndBounces()
	{
		Assert.True(gg.isGrounded);
		gg.SetMovePozitive();
		EngineHost.Frame();
		Assert.Equal(10f, rb.velocity.x);
		Assert.True(gg.isFacingRight);
		gg.SetMoveNegative();
		EngineHost.Frame();
		Assert.Equal(-10f, rb.velocity.x);
		Assert.False(gg.isFacingRight);
		// Facing left is shown by a negative x scale.
		Assert.Equal(-1f, gg.transform.localScale.x);
		// maxX clamps x, so the hero placed at 8 is put back to 5 and stopped.
		gg.maxX = 5;
		gg.transform.position = new Vector3(8, 0, 0);
		gg.SetMoveHorZero();
		EngineHost.Frame();
		Assert.Equal(5f, gg.transform.position.x);
		Assert.Equal(0f, rb.velocity.x);

		// A jump sets y speed 16 at once and clears the "ground" bool.
		gg.Jumping();
		Assert.Equal(16f, rb.velocity.y);
		Assert.Equal(new[] { Aud._jump }, Clips(Aud.s_gg).Skip(1));
		Assert.False(gg.anim.GetBool("ground"));

		rb.velocity = Vector2.zero;
		EngineHost.Frame();
		// The slide goes the way the hero faces, left here. It lasts between 0.4 and 0.6 seconds,
		// with the polygon collider on in place of the circle.
		gg.Sliding();
		Assert.True(gg.slide && gg.anim.GetBool("slide"));
		Assert.Equal(-10f, rb.velocity.x);
		Assert.Contains(Aud._slide, Clips(Aud.s_gg));
		Assert.False(EngineHost.Enabled(gg.circCol));
		Assert.True(EngineHost.Enabled(gg.polCol));
		EngineHost.Run(0.4f);
		Assert.True(gg.slide);
		EngineHost.Run(0.2f);
		Assert.False(gg.slide || gg.anim.GetBool("slide"));
		Assert.True(EngineHost.Enabled(gg.circCol));
		Assert.False(EngineHost.Enabled(gg.polCol));

		Jumper jumper = Wire(New<Jumper>("Jumper"));
		jumper.ggmove = gg;
		EngineHost.Frame();
		rb.velocity = new Vector2(0, -10);
		EngineHost.Trigger(jumper.gameObject, gg.gameObject);
		// A hero falling at -10 onto the springboard leaves with a y speed of 230.
		Assert.Equal(230f, rb.velocity.y);
		Assert.True(jumper.anim.GetBool("jump"));
		Assert.Equal(new[] { Aud._jumper }, Clips(Aud.s_other));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void NoJumpOrSlideInTheAir()
	{
		gg.transform.position = new Vector3(0, 20, 0);
		EngineHost.Frame();
		Assert.False(gg.isGrounded);
		int sounds = Clips(Aud.s_gg).Count;
		gg.Jumping();
		gg.Sliding();
		Assert.Equal(Vector2.zero, rb.velocity);
		Assert.False(gg.slide);
		Assert.Equal(sounds, Clips(Aud.s_gg).Count);
	}

	[Fact]
	public void NotfreeHeroIgnoresInputAndStandsStill()
	{
		gg.notfree = true;
		gg.SetMovePozitive();
		gg.Jumping();
		gg.Sliding();
		EngineHost.Frame();
		Assert.Equal(Vector2.zero, rb.velocity);
		Assert.False(gg.slide);
		Assert.DoesNotContain(Aud._jump, Clips(Aud.s_gg));
		// While notfree, no clamp applies either, so x 2000 stays.
		gg.transform.position = new Vector3(2000, 0, 0);
		EngineHost.Frame();
		Assert.Equal(2000f, gg.transform.position.x);
	}

	[Fact]
	public void SlideHoldsOffRunInputAndDoesNotRestart()
	{
		// A slide started facing right keeps x 10 and the facing even with left held. A second
		// Sliding call neither changes the speed nor replays the slide sound.
		gg.Sliding();
		gg.SetMoveNegative();
		EngineHost.Frame();
		Assert.Equal(10f, rb.velocity.x);
		Assert.True(gg.isFacingRight);
		gg.Sliding();
		Assert.Equal(10f, rb.velocity.x);
		Assert.Single(Clips(Aud.s_gg), Aud._slide);
	}

	[Fact]
	public void SpringboardDoesNotBounceADeadHero()
	{
		Jumper jumper = Wire(New<Jumper>("Jumper"));
		jumper.ggmove = gg;
		EngineHost.Frame();
		// Either dead or health 0 is enough to stop the bounce.
		gg.dead = true;
		rb.velocity = new Vector2(0, -10);
		EngineHost.Trigger(jumper.gameObject, gg.gameObject);
		gg.dead = false;
		gg.health = 0;
		EngineHost.Trigger(jumper.gameObject, gg.gameObject);
		Assert.Equal(-10f, rb.velocity.y);
		Assert.False(jumper.anim.GetBool("jump"));
	}
}
