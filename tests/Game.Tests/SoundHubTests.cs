/*
 * Checks the static players on the Aud sound hub built by BuildAud, and four small scripts that
 * play sounds or show objects. The tests load the scene, call Aud's static methods or trigger the
 * scripts, and read the clips each source played through Clips or EngineHost.Played. The counts
 * and order of those plays are the results checked.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J11: the sound hub Aud and its static players; AcidRainSound, PostAppear, AppearOnEnable, SteamAchieves.</summary>
public class SoundHubTests : SceneTest
{
	[Fact]
	public void HubPlaysOneShotsAndSwitchesMusic()
	{
		Aud aud = BuildAud();
		EngineHost.Load();

		Aud.FlagReady();
		Assert.Equal(new[] { aud.flagsparcles }, Clips(aud.other));
		Assert.Equal(new[] { aud.readyflag }, Clips(aud.gg));

		// Switching to boss music twice plays it only once, and it loops; victory music called
		// twice also plays once and loops, while Win plays win again without looping.
		Aud.ToBossMucic();
		Assert.Same(aud.boss, aud.music.clip);
		Assert.True(EngineHost.Playing(aud.music) && EngineHost.Loop(aud.music));
		Aud.ToBossMucic();
		Assert.Single(EngineHost.Played(aud.music));

		Aud.ToVictoryMusic();
		Aud.ToVictoryMusic();
		Assert.Equal(new[] { aud.boss, aud.win }, Clips(aud.music));
		Assert.True(EngineHost.Loop(aud.music));

		Aud.Win();
		Assert.Equal(new[] { aud.boss, aud.win, aud.win }, Clips(aud.music));
		Assert.False(EngineHost.Loop(aud.music));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void RandomPicksReachEveryClipAndNoEmptyOne()
	{
		Aud aud = BuildAud();
		EngineHost.Load();
		// With seed 5 and 200 rounds, the picks reach 20 distinct gg clips (2 + 10 + 8), 15 enemy
		// clips (6 + 9) and 3 other clips, none of them null.
		EngineHost.Seed(5);
		for (int i = 0; i < 200; i++)
		{
			Aud.Hit();
			Aud.Death();
			Aud.Damage();
			Aud.SmallDeath();
			Aud.BigDeath();
			Aud.Roots(1);
		}
		List<AudioClip> gg = Clips(aud.gg), enemy = Clips(aud.enemy), other = Clips(aud.other);
		Assert.DoesNotContain(null, gg.Concat(enemy).Concat(other));
		Assert.Equal(2 + 10 + 8, gg.Distinct().Count());
		Assert.Equal(6 + 9, enemy.Distinct().Count());
		Assert.Equal(3, other.Distinct().Count());
	}

	[Fact]
	public void AcidRainPlaysAtOnceThenEveryInterval()
	{
		AcidRainSound rain = Wire(New<AcidRainSound>("Rain"));
		// With min and max both 1 the interval is fixed at 1 s: one play on the first frame, none
		// more by 0.9 s, and a second by 1.1 s.
		rain.min = rain.max = 1f;
		EngineHost.Frame();
		Assert.Single(EngineHost.Played(rain.source));
		EngineHost.Run(0.9f);
		Assert.Single(EngineHost.Played(rain.source));
		EngineHost.Run(0.2f);
		Assert.Equal(2, EngineHost.Played(rain.source).Count);
	}

	[Fact]
	public void PostAppearsOncePerEnable()
	{
		GGMovement hero = BuildHero();
		PostAppear post = Wire(New<PostAppear>("Post"));
		AppearOnEnable dust = Wire(New<AppearOnEnable>("Dust", post.gameObject));
		EngineHost.Load();
		Assert.False(post.animmm.activeInHierarchy);
		Assert.True(dust.particles.isPlaying);

		// Two hero touches play the appear animation and sound once; after the post is turned off
		// and on, one more touch plays the sound again, and the stopped dust is playing again.
		EngineHost.Trigger(post.gameObject, hero.gameObject);
		EngineHost.Trigger(post.gameObject, hero.gameObject);
		Assert.Equal("2 post APPEAR", EngineHost.State(post.anim));
		Assert.Single(EngineHost.Played(post.source));

		dust.particles.Stop();
		post.gameObject.SetActive(false);
		post.gameObject.SetActive(true);
		EngineHost.Trigger(post.gameObject, hero.gameObject);
		Assert.Equal(2, EngineHost.Played(post.source).Count);
		Assert.True(dust.particles.isPlaying);
	}

	[Fact]
	public void SteamAchievementMarksOnlyKnownNumbersForThePlayer()
	{
		GGMovement hero = BuildHero();
		SteamAchieves last = New<SteamAchieves>("Ach10");
		last.numOfAch = 10;
		SteamAchieves unknown = New<SteamAchieves>("Ach11");
		unknown.numOfAch = 11;
		GameObject stranger = Obj("Stranger");
		Add<BoxCollider2D>(stranger);
		EngineHost.Load();

		// A stranger's touch marks nothing; the hero marks achievement 10, while the same touch on
		// 11 leaves get false.
		EngineHost.Trigger(last.gameObject, stranger);
		Assert.False(last.get);
		EngineHost.Trigger(last.gameObject, hero.gameObject);
		EngineHost.Trigger(unknown.gameObject, hero.gameObject);
		Assert.True(last.get);
		Assert.False(unknown.get);
	}
}
