/*
 * Checks how the old main menu starts from saved PlayerPrefs, and how its language and level
 * buttons behave. With level 2 saved, the first three level buttons are interactable and the rest
 * are not. lang 1 shows every Lang's rustxt. ButtonChi stores lang 3, and the level loaders save
 * curlevel and load a scene.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J3: the old main menu (Menu, Lang).</summary>
public class OldMainMenuTests : SceneTest
{
	[Fact]
	public void SavedProgressAndLanguageShowThenChineseAndAWorldLoad()
	{
		PlayerPrefs.SetInt("level", 2);
		PlayerPrefs.SetInt("lang", 1);
		Menu menu = New<Menu>("Menu");
		// The Lang scripts are in place before the first frame starts the menu, which switches
		// each one's text objects.
		menu.langsets = new[] { Wire(New<Lang>("Title")), Wire(New<Lang>("Play")) };
		Wire(menu);
		EngineHost.Frame();

		Assert.True(EngineHost.Interactable(menu.l1) && EngineHost.Interactable(menu.l2) && EngineHost.Interactable(menu.l3));
		Assert.False(EngineHost.Interactable(menu.l4) || EngineHost.Interactable(menu.l5) || EngineHost.Interactable(menu.l6));
		Assert.True(menu.yes2.activeInHierarchy && menu.no1.activeInHierarchy && menu.no3.activeInHierarchy && menu.no4.activeInHierarchy);
		Assert.False(menu.yes1.activeInHierarchy || menu.yes3.activeInHierarchy || menu.yes4.activeInHierarchy || menu.no2.activeInHierarchy);
		Assert.Equal("Menu2", EngineHost.State(menu.anim1));
		Assert.All(menu.langsets, l => Assert.True(l.rustxt.activeInHierarchy && !l.engtxt.activeInHierarchy));

		menu.ButtonChi();
		Assert.Equal(3, PlayerPrefs.GetInt("lang"));
		Assert.True(menu.yes4.activeInHierarchy && menu.no2.activeInHierarchy);
		Assert.False(menu.yes2.activeInHierarchy || menu.no4.activeInHierarchy);
		Assert.All(menu.langsets, l => Assert.True(l.chitxt.activeInHierarchy && !l.rustxt.activeInHierarchy));
		Assert.Equal(new[] { menu.flag, menu.click }, Clips(menu.sor));

		Assert.Empty(EngineHost.Scenes);
		// LoadSwamp saves curlevel 2 and loads build index 1; LoadFlowers afterwards saves 0.
		menu.LoadSwamp();
		Assert.Equal(2, PlayerPrefs.GetInt("curlevel"));
		Assert.Equal(new[] { 1 }, EngineHost.Scenes);
		// Issue 18, find 4: the first world saves its own index over the one chosen before.
		menu.LoadFlowers();
		Assert.Equal(0, PlayerPrefs.GetInt("curlevel"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FreshInstallOpensOnlyTheFirstLevelInEnglish()
	{
		// With no prefs set here, only level 1 opens and English text shows.
		Menu menu = Wire(New<Menu>("Menu"));
		menu.langsets = new[] { Wire(New<Lang>("Title")) };
		EngineHost.Frame();

		Assert.True(EngineHost.Interactable(menu.l1));
		Assert.False(EngineHost.Interactable(menu.l2));
		Assert.True(menu.yes1.activeInHierarchy && menu.no2.activeInHierarchy);
		Assert.False(menu.no1.activeInHierarchy);
		Assert.True(menu.langsets[0].engtxt.activeInHierarchy);
		Assert.False(menu.langsets[0].rustxt.activeInHierarchy);
	}
}
