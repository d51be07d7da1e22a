/*
 * Follows the load chain. A MenuManager cutscene call fades and loads scene 1. SincLoad waits and
 * then needs Jump before loading scene 2, and LoadMenu returns to scene 0. The second test checks
 * that turning the menu off and on cancels a pending load.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J5: cutscenes and loading (MenuManager.Play1Cut..Play7Cut, SincLoad, LoadMenu).</summary>
public class CutsceneLoadingTests : SceneTest
{
	[Fact]
	public void CutsceneLoadsThenLevelWaitsForJumpAndMenuReturns()
	{
		MenuManager menu = Wire(New<MenuManager>("Menu"));
		EngineHost.Load();
		menu.Play3Cut();
		Assert.True(menu.fadeToBlackPanel.activeInHierarchy);
		// The load comes between 0.9 and 1.1 s after Play3Cut and records cutlevel 3. It happens
		// only once.
		EngineHost.Run(0.9f);
		Assert.Empty(EngineHost.Scenes);
		EngineHost.Run(0.2f);
		Assert.Equal(3, LevelStatic.cutlevel);
		Assert.Equal(new[] { 1 }, EngineHost.Scenes);
		EngineHost.Run(1.5f);
		Assert.Single(EngineHost.Scenes);

		SincLoad sinc = Wire(New<SincLoad>("Loader"));
		// loadpre starts hidden so the test can see SincLoad turn it on.
		sinc.loadpre.SetActive(false);
		EngineHost.Frame();
		Assert.True(sinc.loadpre.activeInHierarchy);
		Assert.False(sinc.loadafter.activeInHierarchy);
		EngineHost.Run(1f);
		Assert.False(sinc.loadpre.activeInHierarchy);
		Assert.True(sinc.loadafter.activeInHierarchy);
		Assert.Single(EngineHost.Scenes);
		EngineHost.Press("Jump");
		EngineHost.Frame();
		Assert.Equal(new[] { 1, 2 }, EngineHost.Scenes);

		New<LoadMenu>("LoadMenu");
		EngineHost.Run(0.1f);
		Assert.Equal(new[] { 1, 2, 0 }, EngineHost.Scenes);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ReopeningTheMenuDropsAPendingLoad()
	{
		MenuManager menu = Wire(New<MenuManager>("Menu"));
		EngineHost.Load();
		menu.Play1Cut();
		EngineHost.Frame();
		// Turning the menu off and on after Play1Cut leaves no fade panel and loads no scene over
		// the next two seconds.
		menu.gameObject.SetActive(false);
		menu.gameObject.SetActive(true);
		EngineHost.Run(2f);
		Assert.False(menu.fadeToBlackPanel.activeInHierarchy);
		Assert.Empty(EngineHost.Scenes);
	}
}
