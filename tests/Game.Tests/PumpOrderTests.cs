/*
 * Tests the pump puzzle: six pumps numbered 2 to 7 feed one tube. Each pump's trigger plays its
 * animation, particles and sound and starts the tube's matching stream. Step triggers a pump and
 * waits 0.6 s so it can be used again. The order 4, 2, 3, 4, 6, 5, 7 runs every stream and shows
 * the button.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J39: the pump order (Tube, TubeSingle).</summary>
public class PumpOrderTests : SceneTest
{
	Tube tube;
	GameObject hero;
	readonly Dictionary<int, TubeSingle> pumps = new Dictionary<int, TubeSingle>();

	void Build()
	{
		hero = Obj("Hero");
		hero.tag = "Player";
		Add<BoxCollider2D>(hero);
		tube = Wire(New<Tube>("Tube"));
		for (int n = 2; n <= 7; n++)
		{
			TubeSingle pump = Wire(New<TubeSingle>("Pump" + n));
			pump.tube = tube;
			pump.num = n;
			pumps[n] = pump;
		}
		EngineHost.Frame();
	}

	void Step(int n)
	{
		EngineHost.Trigger(pumps[n].gameObject, hero);
		EngineHost.Run(0.6f);
	}

	ParticleSystem[] Streams => new[] { tube.ps2, tube.ps3, tube.ps4, tube.ps5, tube.ps6, tube.ps7 };

	[Fact]
	public void PumpsInOrderOpenTheButton()
	{
		Build();
		Assert.False(tube.button.activeInHierarchy);
		EngineHost.Trigger(pumps[4].gameObject, hero);
		Assert.Equal("tubepump", EngineHost.State(pumps[4].anim));
		Assert.True(pumps[4].ps.isPlaying && EngineHost.Playing(pumps[4].sor));
		Assert.True(tube.ps4.isPlaying);
		EngineHost.Run(0.6f);
		foreach (int n in new[] { 2, 3, 4, 6, 5 }) Step(n);
		Assert.True(tube.ps2.isPlaying && tube.ps3.isPlaying && tube.ps6.isPlaying && tube.ps5.isPlaying);
		Assert.False(tube.ps7.isPlaying || tube.button.activeInHierarchy);
		Step(7);
		Assert.True(tube.ps7.isPlaying && tube.button.activeInHierarchy);
		Assert.True(EngineHost.Playing(tube.sor));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void WrongPumpStopsStreamsAndStartsOver()
	{
		Build();
		// 4 then 2 keeps the order, but 5 breaks it. Every stream stops, a following 2 no longer
		// starts, and 4 begins a new run.
		Step(4);
		Step(2);
		Step(5);
		Assert.DoesNotContain(Streams, s => s.isPlaying);
		Step(2);
		Assert.False(tube.ps2.isPlaying);
		Step(4);
		Assert.True(tube.ps4.isPlaying);
	}

	[Fact]
	public void PumpIgnoresTheHeroUntilItIsReady()
	{
		Build();
		Step(4);
		// Two quick triggers count once, so stream 2 keeps running. After SetReady, a third
		// trigger of 2 is a wrong step and stops everything.
		EngineHost.Trigger(pumps[2].gameObject, hero);
		EngineHost.Trigger(pumps[2].gameObject, hero);
		Assert.True(tube.ps2.isPlaying);
		EngineHost.Send(pumps[2].gameObject, "SetReady");
		EngineHost.Trigger(pumps[2].gameObject, hero);
		Assert.False(tube.ps2.isPlaying || tube.ps4.isPlaying);
	}
}
