/*
 * Checks the boss Chuck and ChuckRockTrigger. Build creates Chuck with 3 health near a hero at
 * (8,0). HitBy delivers a collision from an object with a given tag. The tests check attack
 * choice, hit counting, death timing and the saved level. They also check that rocks are handed
 * out in turn.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J25: the swamp boss Chuck and his rock trigger.</summary>
public class ChuckTests : SceneTest
{
	Aud aud;
	GGMovement hero;
	Chuck chuck;

	void Build()
	{
		aud = BuildAud();
		hero = BuildHero(8, 0);
		chuck = Add<Chuck>(Obj("Chuck", 20, 2));
		chuck.ggmove = hero;
		chuck.health = 3;
		chuck.timer = 2;
		Wire(chuck);
		EngineHost.Frame();
	}

	/// <summary>
	/// Creates a fresh tagged object for each hit, so each call counts as a separate collision.
	/// </summary>
	void HitBy(string tag)
	{
		GameObject rock = Obj("rock");
		rock.tag = tag;
		EngineHost.Collide(chuck.gameObject, rock);
	}

	[Fact]
	public void ChuckAttacksTakesThreeHitsThenSavesLevelThree()
	{
		Build();
		PlayerPrefs.SetInt("level", 2);
		chuck.stage = 1;
		// About a second into stage 1, Chuck is in one of the three attack states and has played
		// exactly one attack clip.
		EngineHost.Run(1.1f);
		Assert.Contains(EngineHost.State(chuck.anim), new[] { "ChuckLeftTomThrow", "ChuckRightTomThrow", "ChuckJump" });
		Assert.Single(Clips(chuck.source), c => c == chuck.hitleft || c == chuck.hitright || c == chuck.jump);
		chuck.JumpDown();
		Assert.True(chuck.rock1.activeInHierarchy);
		// JumpDown drops rock1 at the hero's x.
		Assert.Equal(new Vector3(8, 13, 0), chuck.rock1.transform.position);
		Assert.Contains(aud.bigMeteoCollis, Clips(aud.other));

		// The hit2 tag is ignored: only the two "enemy" hits count, leaving _health at 3−2=1.
		HitBy("hit2");
		HitBy("enemy");
		Assert.Equal("ChuckHitted", EngineHost.State(chuck.anim));
		HitBy("enemy");
		Assert.Equal(1, chuck._health);
		HitBy("enemy");
		Assert.True(chuck.dead);
		Assert.Equal("ChuckDeath", EngineHost.State(chuck.anim));
		Assert.Equal(2, EngineHost.Integer(chuck.anim, "state"));
		// hitted plays twice: the third hit plays death instead.
		Assert.Equal(2, Clips(chuck.source).Count(c => c == chuck.hitted));
		Assert.Contains(chuck.death, Clips(chuck.source));
		int attacks = Clips(chuck.source).Count;

		// 3.1 s after death only the flag sparkle has played. Three seconds later scene 1 loads,
		// level and curlevel are saved as 3, and Chuck has played no further clips.
		EngineHost.Run(3.1f);
		Assert.Single(Clips(aud.other), c => c == aud.flagsparcles);
		Assert.Empty(EngineHost.Scenes);
		EngineHost.Run(3f);
		Assert.Single(Clips(aud.other), c => c == aud.flagsparcles);
		Assert.Equal(attacks, Clips(chuck.source).Count);
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
		Assert.Equal(3, PlayerPrefs.GetInt("curlevel"));
		Assert.NotEmpty(EngineHost.Scenes);
		Assert.All(EngineHost.Scenes, s => Assert.Equal(1, s));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ChuckWaitsForTheFightAndNeverLowersTheSavedLevel()
	{
		Build();
		PlayerPrefs.SetInt("level", 4);
		EngineHost.Run(3f);
		chuck.stage = 1;
		hero.dead = true;
		EngineHost.Run(3f);
		Assert.Empty(Clips(chuck.source));

		chuck.health = 1;
		// Health is lowered to 1 and the component toggled off and on, so the single hit below
		// kills Chuck. The saved level 4 is still not lowered to 3.
		chuck.enabled = false;
		chuck.enabled = true;
		HitBy("enemy");
		EngineHost.Run(6.1f);
		Assert.Equal(4, PlayerPrefs.GetInt("level"));
		Assert.Equal(3, PlayerPrefs.GetInt("curlevel"));
	}

	[Fact]
	public void RocksComeInTurnFreeingTheNextSlot()
	{
		Build();
		GameObject[] rocks = { chuck.rock1, chuck.rock2, chuck.rock3 };
		for (int i = 0; i < 4; i++)
		{
			// Four calls to RockFall cycle rock1, rock2, rock3, rock1. Each call leaves the next
			// slot inactive.
			chuck.RockFall();
			Assert.True(rocks[i % 3].activeInHierarchy);
			Assert.False(rocks[(i + 1) % 3].activeInHierarchy);
		}

		ChuckRockTrigger trigger = Wire(Add<ChuckRockTrigger>(Obj("RockTrigger", 30, 9)));
		GameObject spear = Obj("spear");
		Add<BoxCollider2D>(spear);
		EngineHost.Frame();
		// An untagged object spawns nothing. After that, each hit2 entry alternates rock1 and
		// rock2 at the trigger's position (30,9).
		EngineHost.Trigger(trigger.gameObject, spear);
		Assert.False(trigger.rock1.activeInHierarchy);
		spear.tag = "hit2";
		EngineHost.Trigger(trigger.gameObject, spear);
		Assert.True(trigger.rock1.activeInHierarchy);
		Assert.Equal(new Vector3(30, 9, 0), trigger.rock1.transform.position);
		EngineHost.Trigger(trigger.gameObject, spear);
		Assert.True(trigger.rock2.activeInHierarchy);
		Assert.False(trigger.rock1.activeInHierarchy);
		EngineHost.Trigger(trigger.gameObject, spear);
		Assert.True(trigger.rock1.activeInHierarchy);
		Assert.False(trigger.rock2.activeInHierarchy);
	}
}
