/*
 * Builds the boss scene in BuildBoss and drives it through EngineHost by running time, sending
 * animation events by name and firing triggers and collisions, then asserts animator states,
 * active flags, clips and rigidbody values. BuildBoss puts the hero at x 0, the Twin at 5 and the
 * boss at 10, with a Flag of one enemy, a rock pool and five skulls. The pool tests call
 * EngineHost.Load before calling Attack directly.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J28: Ah Puch and the twin (AhPuch, AhRockSpawn/AhRock, AhScullSpawn/AhScull, Twin, TwinEnd).</summary>
public class AhPuchTests : SceneTest
{
	GGMovement gg;
	AhPuch ah;
	AhRock rock;
	AhScull[] sculls;
	Flag flag;

	void BuildBoss()
	{
		BuildAud();
		gg = BuildHero(0, 0);
		flag = Wire(New<Flag>("Flag"));
		// With one enemy, the single boss death is expected to bring curenemies to 0 and set
		// ready.
		flag.enemies = 1;
		ah = Wire(New<AhPuch>("AhPuch"));
		ah.transform.position = new Vector3(10, 0, 0);
		ah.gg = gg.gameObject;
		ah.ggmove = gg;
		ah.flag = flag;
		ah.timerAttack = 2;
		rock = Wire(New<AhRock>("AhRock"));
		rock.gameObject.tag = "rock";
		ah.ahrocksp = New<AhRockSpawn>("Rocks");
		ah.ahrocksp.all_objects = new[] { rock.gameObject, null };
		ah.ahscullsp = Wire(New<AhScullSpawn>("Sculls"));
		ah.ahscullsp.spawnpoint.position = new Vector3(9, 2, 0);
		sculls = new AhScull[5];
		for (int i = 0; i < 5; i++)
		{
			sculls[i] = Wire(New<AhScull>("Scull" + i));
			sculls[i].player = gg.gameObject;
			// With timer 1, a launched skull is expected to have gravity 0 at launch and gravity 1
			// after 1.1 seconds.
			sculls[i].timer = 1;
		}
		ah.ahscullsp.all_objects = sculls.Select(s => s.gameObject).ToArray();
		Twin tw = ah.tw = Wire(New<Twin>("Twin"));
		tw.transform.position = new Vector3(5, 0, 0);
		tw.gg = gg.gameObject;
		tw.ggmove = gg;
		tw.ah = ah;
		tw.speed = 3;
		// Speed 3 and distTogg 2 set the twin test's numbers: starting 5 from the hero it moves at
		// -3, and when moved to 1 away it stops to punch.
		tw.distTogg = 2;
	}

	[Fact]
	public void ThreeAcceptedHitsFreeTheTwinAndCountTheFlag()
	{
		BuildBoss();
		ah.state = 1;
		// State 1 starts the attack cycle; the first attack is expected after 0.4 seconds but by
		// 0.6.
		EngineHost.Run(0.4f);
		Assert.Null(EngineHost.State(ah.anim));
		Assert.False(rock.gameObject.activeInHierarchy || sculls[0].gameObject.activeInHierarchy);
		EngineHost.Run(0.2f);
		Assert.Contains(EngineHost.State(ah.anim), new[] { "AhStaffAttack", "AhScullAttack" });

		// Animation events are sent in the order the clip would fire them; the rock must then be
		// active, with y between 3 and 9.
		EngineHost.Send(ah.gameObject, "PreStaffAttack");
		EngineHost.Send(ah.gameObject, "StaffAttack");
		Assert.True(rock.gameObject.activeInHierarchy && ah.staffPS.isPlaying);
		Assert.InRange(rock.transform.position.y, 3f, 9f);
		Assert.Contains(Aud._bigMeteoCollis, Clips(Aud.s_other));
		EngineHost.Send(ah.gameObject, "ScullAttack");
		Assert.True(sculls[0].gameObject.activeInHierarchy);
		Assert.Equal(new Vector3(9, 2, 0), sculls[0].transform.position);

		// The first hit2 drops hp to 2 and the second is ignored. After SetDamageble the third
		// drops it to 1, and after another SetDamageble the fourth drops it to 0. Two hit clips
		// play before death.
		GameObject hit2 = Tagged("hit2");
		EngineHost.Trigger(ah.gameObject, hit2);
		Assert.Equal(2, ah.hp);
		Assert.Equal("AhDamage", EngineHost.State(ah.anim));
		EngineHost.Trigger(ah.gameObject, hit2);
		Assert.Equal(2, ah.hp);
		EngineHost.Send(ah.gameObject, "SetDamageble");
		EngineHost.Trigger(ah.gameObject, hit2);
		EngineHost.Send(ah.gameObject, "SetDamageble");
		Assert.Equal(new[] { ah.hit, ah.hit }, Clips(ah.sor));
		EngineHost.Trigger(ah.gameObject, hit2);

		Assert.Equal(0, ah.hp);
		Assert.Equal(2, ah.state);
		Assert.Equal(2, EngineHost.Integer(ah.anim, "state"));
		Assert.Equal(ah.death, Clips(ah.sor).Last());
		Assert.True(ah.tw.free);
		Assert.Equal(("Untagged", 10), (ah.tw.gameObject.tag, ah.tw.gameObject.layer));
		Assert.Equal(Aud._win, Aud.s_music.clip);
		Assert.True(EngineHost.Playing(Aud.s_music) && EngineHost.Loop(Aud.s_music));
		Assert.Equal(0, flag.curenemies);
		Assert.True(flag.ready);

		EngineHost.Frame();
		// One frame after the boss dies, the twin is expected to move right at 6; a stoptwin
		// trigger brings it to 0 on the next frame.
		Assert.Equal(6f, ah.tw.rigidbody2D.velocity.x);
		EngineHost.Trigger(ah.tw.gameObject, Tagged("stoptwin"));
		EngineHost.Frame();
		Assert.Equal(0f, ah.tw.rigidbody2D.velocity.x);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void NoAttackOutsideStateOneOrWhileTheHeroIsDead()
	{
		BuildBoss();
		// With state left as built, a second passes with no attack. With state 1 but the hero
		// dead, there is still no attack and the twin stays still.
		EngineHost.Run(1f);
		Assert.Null(EngineHost.State(ah.anim));
		ah.state = 1;
		gg.dead = true;
		EngineHost.Run(1f);
		Assert.Null(EngineHost.State(ah.anim));
		Assert.Equal(0f, ah.tw.rigidbody2D.velocity.x);
	}

	[Fact]
	public void TwinWalksToTheHeroPunchesAndKillsHimWhenStruck()
	{
		BuildBoss();
		Twin tw = ah.tw;
		ah.state = 1;
		EngineHost.Run(0.04f);
		Assert.False(tw.isFacingRight);
		Assert.Equal(-3f, tw.rigidbody2D.velocity.x);
		Assert.Equal("rock", tw.gameObject.tag);

		tw.transform.position = new Vector3(1, 0, 0);
		EngineHost.Run(0.04f);
		Assert.False(tw.move);
		Assert.True(tw.anim.GetBool("punch"));
		Assert.Equal(0f, tw.rigidbody2D.velocity.x);

		EngineHost.Trigger(tw.gameObject, Tagged("hit1"));
		Assert.True(tw.dead && gg.dead);
		Assert.Equal(0, gg.health);
	}

	[Fact]
	public void SkullsRecycleInOrderLeavingOneSlotFree()
	{
		BuildBoss();
		EngineHost.Load();
		// Five attacks on five skulls leave index 0 off and 1 to 4 on. A sixth turns 0 on and 1
		// off, so the slot after the newest stays free.
		for (int i = 0; i < 5; i++) ah.ahscullsp.Attack();
		Assert.Equal(new[] { false, true, true, true, true }, sculls.Select(s => s.gameObject.activeInHierarchy));
		ah.ahscullsp.Attack();
		Assert.Equal(new[] { true, false, true, true, true }, sculls.Select(s => s.gameObject.activeInHierarchy));
	}

	[Fact]
	public void SkullFliesThenFallsAndBurstsOnTheHero()
	{
		BuildBoss();
		EngineHost.Load();
		AhScull s = sculls[0];
		ah.ahscullsp.Attack();
		Assert.Equal(0f, EngineHost.Gravity(s.rb));
		Assert.True(s.psFire.isPlaying);
		Assert.Equal(new[] { s.clip1 }, Clips(s.sor));
		EngineHost.Run(1.1f);
		Assert.Equal(1f, EngineHost.Gravity(s.rb));

		EngineHost.Collide(s.gameObject, gg.gameObject);
		Assert.True(s.spear.activeInHierarchy && s.psExp.isPlaying && EngineHost.Kinematic(s.rb));
		Assert.False(s.psFire.isPlaying || EngineHost.Enabled(s.spren) || EngineHost.Enabled(s.circcol));
		Assert.Equal(s.clip2, Clips(s.sor).Last());
	}

	[Fact]
	public void RockBreaksOnGroundOnlyWhileTaggedRock()
	{
		BuildBoss();
		EngineHost.Load();
		ah.ahrocksp.Attack();
		Assert.NotNull(rock.spren.sprite);
		GameObject ground = Tagged("Untagged", GroundLayer);
		rock.gameObject.tag = "Untagged";
		EngineHost.Collide(rock.gameObject, ground);
		Assert.True(EngineHost.Enabled(rock.spren));
		rock.gameObject.tag = "rock";
		EngineHost.Collide(rock.gameObject, ground);
		Assert.False(EngineHost.Enabled(rock.spren) || EngineHost.Enabled(rock.boxcol));
		Assert.True(rock.ps.isPlaying && rock.ps2.isPlaying && EngineHost.Kinematic(rock.rb));

		ah.ahrocksp.TurnOff();
		ah.ahrocksp.Attack();
		Assert.True(EngineHost.Enabled(rock.spren) && !EngineHost.Kinematic(rock.rb));
	}

	[Fact]
	public void TwinEndRunsScreamingAfterTheTouchAndVanishesAtTheTeleport()
	{
		BuildAud();
		TwinEnd te = Wire(New<TwinEnd>("TwinEnd"));
		te.startpos = new Vector2(0, 0);
		te.startScale = new Vector3(1, 1, 1);
		te.goScale = new Vector3(2, 2, 1);
		te.speed = 5;
		te.teleport.transform.position = new Vector3(4, 0, 0);
		EngineHost.Run(1f);
		Assert.Equal("twin", EngineHost.State(te.anim));

		// The hero's touch is expected to apply goScale at once. The twin then stays at x 0
		// through 0.6 seconds and is running, with one clip played, by 0.8.
		EngineHost.Trigger(te.gameObject, BuildHero(0, 0).gameObject);
		Assert.Equal(2f, te.transform.localScale.x);
		EngineHost.Run(0.6f);
		Assert.Equal(0f, te.transform.position.x);
		EngineHost.Run(0.2f);
		Assert.Equal("twinrun", EngineHost.State(te.anim));
		Assert.Single(Clips(te.sor));
		// A further second at speed 5 must take it past the teleport at x 4, where it is
		// deactivated and a second clip has played.
		EngineHost.Run(1f);
		Assert.False(te.gameObject.activeInHierarchy);
		Assert.Equal(2, Clips(te.sor).Count);
	}
}
