/*
 * Scene tests for the Tez boss and his fireball. The Build and Hit helpers share the four fields.
 * Build puts the hero at x 10 and Tez at the origin with attack timer 1, drop height 15, snow
 * bounds -10 and 20 and one counted enemy, then runs one frame. Hit triggers Tez with a fresh
 * box-collider object tagged hit2.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J27: the winter boss Tez and his fireballs; the snowmen are plain objects here (the SnowMan script is J31's).</summary>
public class TezTests : SceneTest
{
	Aud aud;
	GGMovement hero;
	Tez tez;
	Flag flag;

	void Build()
	{
		aud = BuildAud();
		hero = BuildHero(10, 0);
		flag = Wire(New<Flag>("Flag"));
		flag.enemies = 1;
		tez = Add<Tez>(Obj("Tez", 0, 0));
		tez.gg = hero.gameObject;
		tez.ggmove = hero;
		tez.flagscr = flag;
		tez.timer = 1;
		tez.high = 15;
		tez.leftsnow = -10;
		tez.rightsnow = 20;
		Wire(tez);
		EngineHost.Frame();
	}

	void Hit()
	{
		GameObject spear = Obj("spear");
		spear.tag = "hit2";
		Add<BoxCollider2D>(spear);
		EngineHost.Trigger(tez.gameObject, spear);
	}

	[Fact]
	public void TezAttacksTakesThreeGatedHitsThenTheOutroSavesLevelFive()
	{
		Build();
		// The level pref starts at 4 so the outro can be seen saving 5.
		PlayerPrefs.SetInt("level", 4);
		tez.state = 1;
		// In state 1 with timer 1, the first fireball appears by 1.1 seconds at (10, 15): the
		// hero's x and the height high. The staff animation, staff particles and poison clip at
		// 1.8 accompany it.
		EngineHost.Run(1.1f);
		Assert.True(tez.fireballrock1.activeInHierarchy);
		Assert.Equal(new Vector3(10, 15, 0), tez.fireballrock1.transform.position);
		Assert.Equal("TezStaff", EngineHost.State(tez.anim));
		Assert.True(tez.psStaff.isPlaying);
		Assert.Contains(new KeyValuePair<AudioClip, float>(aud.getpoison, 1.8f), EngineHost.Played(aud.other));
		Assert.True(tez.isFacingRight);
		Assert.True(tez.sosRight.activeInHierarchy);

		// By 8.7 seconds the third fireball has shown but not the fourth. Snowball1 dropped at
		// leftsnow -10, and a rightward wind gust plays. The gust is gone 4.1 seconds later.
		EngineHost.Run(7.6f);
		Assert.True(tez.fireballrock3.activeInHierarchy);
		Assert.False(tez.fireballrock4.activeInHierarchy);
		Assert.Equal(new Vector3(-10, 15, 0), tez.snowball1.transform.position);
		Assert.True(tez.snowball2.activeInHierarchy);
		Assert.Equal("TezStaffRotate", EngineHost.State(tez.anim));
		Assert.True(tez.wind && tez.effector1.activeInHierarchy && tez.sprayToRight.isPlaying);
		Assert.Contains(aud.wind, Clips(aud.other));
		EngineHost.Run(4.1f);
		Assert.False(tez.wind || tez.effector1.activeInHierarchy);

		// The first hit moves state 1 to 2. A second hit does nothing until a SetDamageOn message
		// re-opens damage, and each gated hit then adds one. State 4 means dead and readies the
		// flag.
		Hit();
		Assert.Equal(2, tez.state);
		Assert.Equal(2, EngineHost.Integer(tez.anim, "state"));
		Assert.False(tez.sosRight.activeInHierarchy);
		Hit();
		Assert.Equal(2, tez.state);
		EngineHost.Send(tez.gameObject, "SetDamageOn");
		Hit();
		Assert.Equal(3, tez.state);
		EngineHost.Send(tez.gameObject, "SetDamageOn");
		Hit();
		Assert.Equal(4, tez.state);
		Assert.True(tez.dead);
		Assert.True(flag.ready && flag.uiFlag.activeInHierarchy);
		Assert.Contains(aud.flagsparcles, Clips(aud.other));
		// The poison-clip count stays unchanged for 8 seconds after death, so attacks have
		// stopped.
		int poison = Clips(aud.other).Count(c => c == aud.getpoison);
		EngineHost.Run(8f);
		Assert.Equal(poison, Clips(aud.other).Count(c => c == aud.getpoison));

		// Final plays the teleport clip and particles. No scene loads by 3.9 seconds; by 4.9 scene
		// 1 has loaded and both level prefs read 5.
		EngineHost.Send(tez.gameObject, "Final");
		Assert.Contains(tez.finaleteleport, Clips(tez.sourceFinale));
		Assert.True(tez.psFinale.isPlaying);
		EngineHost.Run(3.9f);
		Assert.Empty(EngineHost.Scenes);
		EngineHost.Run(1f);
		Assert.Equal(5, PlayerPrefs.GetInt("level"));
		Assert.Equal(5, PlayerPrefs.GetInt("curlevel"));
		Assert.Equal(new[] { 1 }, EngineHost.Scenes);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void InStateTwoGustSnowAndSnowmanComeFromTheOtherSide()
	{
		Build();
		EngineHost.Run(5f);
		// Left in its initial state, Tez drops neither fireball nor snowball in 5 seconds.
		Assert.False(tez.fireballrock1.activeInHierarchy || tez.snowball1.activeInHierarchy);

		// Forcing state 2 with both timers at zero and the hero at x -5, left of Tez, mirrors the
		// attack. The gust blows left, the snowball drops at rightsnow 20, and the snowman message
		// raises snowman2 instead of snowman1.
		tez.state = 2;
		tez.numattack = 1;
		tez._timer = 0;
		tez.timersnow = 0;
		hero.transform.position = new Vector3(-5, 0, 0);
		EngineHost.Frame();
		Assert.True(tez.effector2.activeInHierarchy && tez.sprayToLeft.isPlaying);
		Assert.False(tez.effector1.activeInHierarchy);
		Assert.Equal(new Vector3(20, 15, 0), tez.snowball1.transform.position);
		Assert.True(tez.sosLeft.activeInHierarchy);
		EngineHost.Send(tez.gameObject, "SnowMan");
		Assert.True(tez.snowman2.activeInHierarchy);
		Assert.False(tez.snowman1.activeInHierarchy);
	}

	[Fact]
	public void FireballBurstsOnThePlayerOrGroundAndHidesAfterFiveSeconds()
	{
		aud = BuildAud();
		tezfireball ball = Wire(Add<tezfireball>(Obj("fireball")));
		EngineHost.Frame();
		GameObject snow = Obj("snow");
		snow.tag = "enemy";
		// An enemy-tagged hit leaves the ball intact. A ground-layer hit bursts it: collider and
		// renderer off, particles and expmeteor on. It hides 5.1 seconds later, and re-enabling it
		// restores both components.
		EngineHost.Collide(ball.gameObject, snow);
		Assert.True(EngineHost.Enabled(ball.circcol));
		GameObject ground = Obj("ground");
		ground.layer = GroundLayer;
		EngineHost.Collide(ball.gameObject, ground);
		Assert.False(EngineHost.Enabled(ball.circcol) || EngineHost.Enabled(ball.spren));
		Assert.True(ball.ps.isPlaying);
		Assert.Contains(aud.expmeteor, Clips(aud.other));
		EngineHost.Run(5.1f);
		Assert.False(ball.gameObject.activeInHierarchy);
		ball.gameObject.SetActive(true);
		Assert.True(EngineHost.Enabled(ball.circcol) && EngineHost.Enabled(ball.spren));
	}
}
