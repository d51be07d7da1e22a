/*
 * Builds ambience behaviours with New and Wire, advances the engine with Frame, Run and Load, and
 * checks timers, active flags, particle playback, played clips and camera position. Several tests
 * give a timer equal lower and upper bounds, so the asserted times do not depend on random draws.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J47: ambience.</summary>
public class AmbienceTests : SceneTest
{
	[Fact]
	public void AmbienceFlickersCallsAndWatches()
	{
		EngineHost.Seed(3);
		Camera2DFollow cam = BuildCamera(100, 50);
		LightShining shine = Wire(New<LightShining>("Shine"));
		shine.minIntensity = 0.5f;
		shine.maxIntensity = 2;
		shine.mintimer = shine.maxtimer = 0.3f;
		LightningJungle storm = Wire(New<LightningJungle>("Storm"));
		storm.camera = cam.gameObject;
		storm.mintime = storm.maxtime = 1;
		storm.vol = 0.7f;
		FrogQua frog = Wire(New<FrogQua>("Frog"));
		frog.min = frog.max = 0.5f;
		EyesFollow eyes = Wire(New<EyesFollow>("Eyes"));
		eyes.objectFollow = Obj("Fly", 0, 5);
		eyes.initialRotation = EyesFollow.spriteRotation.up;
		EngineHost.Frame();
		Assert.Equal(0.3f, shine.curtimer, 3);
		Assert.Equal(0f, eyes.transform.rotation.eulerAngles.z, 1);

		EngineHost.Run(1.05f);
		Assert.True(storm.on && storm.spr.activeInHierarchy && storm.lightningParts.isPlaying);
		// The expected lightning position, set against the camera built with BuildCamera(100, 50),
		// is y 58 and x between 91 and 108.
		Assert.Equal(58f, storm.lightningParts.transform.position.y);
		Assert.InRange(storm.lightningParts.transform.position.x, 91f, 108f);
		Assert.Equal(new[] { new KeyValuePair<AudioClip, float>(storm.thunder, 0.7f) }, EngineHost.Played(storm.source));
		// The flash is expected to end within 0.06 more seconds, and by about 1.11 seconds the
		// frog, with 0.5-second bounds, has played twice.
		EngineHost.Run(0.06f);
		Assert.False(storm.on || storm.spr.activeInHierarchy);
		Assert.Equal(2, EngineHost.Played(frog.source).Count);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void DeactivatableLightGoesOutAfterASecond()
	{
		LightShining shine = Wire(New<LightShining>("Shine"));
		shine.deactivatable = true;
		// A deactivatable light is expected to be still on at 0.9 seconds and off by 1.1.
		EngineHost.Run(0.9f);
		Assert.True(shine.gameObject.activeInHierarchy);
		EngineHost.Run(0.2f);
		Assert.False(shine.gameObject.activeInHierarchy);
	}

	[Fact]
	public void MorganieShowsForItsShutTimeThenHides()
	{
		Morganie morg = Wire(New<Morganie>("Morganie"));
		morg.shuttime = 0.5f;
		morg.vol = 0.3f;
		morg.morg.SetActive(false);
		// Although morg starts inactive, one frame is expected to show it and play one clip. Then
		// 0.6 seconds, past shuttime 0.5, hides it and leaves a timer between 10 and 19.
		EngineHost.Frame();
		Assert.True(morg.morg.activeInHierarchy);
		Assert.Single(EngineHost.Played(morg.sor));
		EngineHost.Run(0.6f);
		Assert.False(morg.morg.activeInHierarchy);
		Assert.InRange(morg.timer, 10f, 19f);
	}

	[Fact]
	public void HeroTouchesStartBurstsChasesAndQuakesOncePerEnable()
	{
		Camera2DFollow cam = BuildCamera();
		GameObject hero = Tagged("Player");
		GameObject rock = Tagged("Untagged");
		babochka butterflies = Wire(New<babochka>("Butterflies"));
		VeloceraptorChase chase = Wire(New<VeloceraptorChase>("Chase"));
		ShakingLast quake = Wire(New<ShakingLast>("Quake"));
		EngineHost.Load();
		// An untagged toucher must start nothing; only the Player-tagged touch below starts all
		// three.
		foreach (MonoBehaviour mb in new MonoBehaviour[] { butterflies, chase, quake }) EngineHost.Trigger(mb.gameObject, rock);
		Assert.False(butterflies.bab.isPlaying);
		Assert.Null(EngineHost.State(chase.anim));
		Assert.Empty(EngineHost.Played(quake.sor));

		foreach (MonoBehaviour mb in new MonoBehaviour[] { butterflies, chase, quake }) EngineHost.Trigger(mb.gameObject, hero);
		Assert.True(butterflies.bab.isPlaying);
		Assert.Equal("VeloChaseCat", EngineHost.State(chase.anim));
		EngineHost.Frame();
		Assert.NotEqual(0f, cam.transform.position.x);
		Assert.InRange(cam.transform.position.x, -2.5f, 2.5f);
		chase.anim.Play("Idle");
		// Second touches are expected to do nothing: the chase animator stays on Idle and the
		// quake has still played one clip. Disabling and enabling the chase object re-arms it.
		EngineHost.Trigger(chase.gameObject, hero);
		EngineHost.Trigger(quake.gameObject, hero);
		Assert.Equal("Idle", EngineHost.State(chase.anim));
		Assert.Single(EngineHost.Played(quake.sor));

		chase.gameObject.SetActive(false);
		chase.gameObject.SetActive(true);
		EngineHost.Trigger(chase.gameObject, hero);
		Assert.Equal("VeloChaseCat", EngineHost.State(chase.anim));
		VeloceraptorLookBackCat look = Wire(New<VeloceraptorLookBackCat>("Look"));
		EngineHost.Load();
		EngineHost.Send(look.gameObject, "VeloceraptorLookBack");
		Assert.Equal("VelocyraptorLookBackCat", EngineHost.State(look.anim));
		EngineHost.Run(2.1f);
		Assert.Equal(0f, cam.transform.position.x);
	}

	[Fact]
	public void DestroyerAndInfinityInstantiateKeepTheirTimers()
	{
		Destroyer doomed = New<Destroyer>("Doomed");
		doomed.timer = 1;
		InfinityInstantiate spawner = Wire(New<InfinityInstantiate>("Spawner"));
		spawner.timer = 2;
		EngineHost.Run(0.9f);
		// Assert.True on a GameObject uses the stub's bool conversion, which gives false once the
		// object is destroyed.
		Assert.True(doomed.gameObject);
		// The box is switched off at 0.9 seconds and expected back between 2.8 and 3.0 seconds,
		// which fits two seconds counted from the switch-off, at 2.9.
		spawner.prefabBox.SetActive(false);
		EngineHost.Run(0.2f);
		Assert.False(doomed.gameObject);
		EngineHost.Run(1.7f);
		Assert.False(spawner.prefabBox.activeInHierarchy);
		EngineHost.Run(0.2f);
		Assert.True(spawner.prefabBox.activeInHierarchy);
	}

	[Fact]
	public void RockParticlesStartOnlyWhenSeen()
	{
		BuildCamera(0, 0);
		RocksParticleActivator rocks = Wire(New<RocksParticleActivator>("Rocks"));
		// With BuildCamera(0, 0), a sprite at x 40 must not start the particles or the sound; once
		// moved to (3, 2), it must start both.
		rocks.spr.transform.position = new Vector3(40, 0, 0);
		EngineHost.Load();
		EngineHost.Send(rocks.gameObject, "OnPS");
		Assert.False(rocks.ps.isPlaying || EngineHost.Playing(rocks.source));
		rocks.spr.transform.position = new Vector3(3, 2, 0);
		EngineHost.Send(rocks.gameObject, "OnPS");
		Assert.True(rocks.ps.isPlaying && EngineHost.Playing(rocks.source));
		rocks.OffPS();
		Assert.False(rocks.ps.isPlaying || EngineHost.Playing(rocks.source));
	}
}
