/*
 * Builds MenuManager scenes to check the chapter menu. It opens on LevelStatic.menulevel, limits
 * arrow paging to 0–6, shows the coin panel except on chapter 0, toggles the TOOHARD panel, and
 * switches language through the "Lang" PlayerPrefs key. LangEngRus is checked for both saved
 * values.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J1: the chapter menu (MenuManager, VjuhForTitle, LangEngRus).</summary>
public class ChapterMenuTests : SceneTest
{
	MenuManager menu;

	MenuManager BuildMenu()
	{
		menu = Wire(New<MenuManager>("Menu"));
		// The TOOHARD panel starts hidden, so the first OpenTOOHARDPanel call opens it.
		menu.panelTOOHARD.SetActive(false);
		return menu;
	}

	[Fact]
	public void MenuOpensOnSavedChapterAndArrowsClamp()
	{
		LevelStatic.menulevel = 3;
		PlayerPrefs.SetInt("Lang", 1);
		BuildMenu();
		VjuhForTitle title = New<VjuhForTitle>("Title");
		title.scr = menu;
		EngineHost.Frame();

		Assert.True(menu.rus1.activeInHierarchy && menu.r5.activeInHierarchy);
		Assert.False(menu.en1.activeInHierarchy || menu.e5.activeInHierarchy);
		Assert.Equal(3, EngineHost.Integer(menu.anim, "level"));
		Assert.True(menu.panelMayaCoins.activeInHierarchy);
		Assert.Equal(1f, EngineHost.TimeScale);

		// Five steps down from chapter 3 stop at 6. Seven steps up from 6 stop at 0.
		for (int i = 0; i < 5; i++) menu.ArrowDown();
		Assert.Equal(6, menu.lev);
		Assert.Equal(6, EngineHost.Integer(menu.anim, "level"));
		for (int i = 0; i < 7; i++) menu.ArrowUp();
		Assert.Equal(0, menu.lev);
		Assert.False(menu.panelMayaCoins.activeInHierarchy);
		EngineHost.Send(title.gameObject, "PlayVjuh");
		// Played holds every vjuh play at volume 0.5 since the menu was built, not just the one
		// from PlayVjuh, so the total is 13.
		Assert.Equal(13, EngineHost.Played(menu.sor).Count(p => p.Key == menu.vjuh && p.Value == 0.5f));

		menu.OpenTOOHARDPanel();
		Assert.True(menu.panelTOOHARD.activeInHierarchy);
		menu.OpenTOOHARDPanel();
		Assert.False(menu.panelTOOHARD.activeInHierarchy);

		// SetLanguageEng saves Lang 0 and swaps the Russian objects for the English ones.
		menu.SetLanguageEng();
		Assert.Equal(0, PlayerPrefs.GetInt("Lang"));
		Assert.True(menu.en3.activeInHierarchy && menu.e4.activeInHierarchy);
		Assert.False(menu.rus3.activeInHierarchy || menu.r4.activeInHierarchy);
	}

	[Fact]
	public void ArrowUpHidesCoinPanelOnlyAtChapterZero()
	{
		LevelStatic.menulevel = 2;
		BuildMenu();
		EngineHost.Load();
		// Starting from chapter 2: up to 1 keeps the coin panel shown, up to 0 hides it, down to 1
		// shows it again.
		menu.ArrowUp();
		Assert.True(menu.panelMayaCoins.activeInHierarchy);
		menu.ArrowUp();
		Assert.False(menu.panelMayaCoins.activeInHierarchy);
		menu.ArrowDown();
		Assert.True(menu.panelMayaCoins.activeInHierarchy);
	}

	[Fact]
	public void ChapterZeroMenuHasNoCoinPanelAndEnglishByDefault()
	{
		BuildMenu();
		EngineHost.Load();
		Assert.False(menu.panelMayaCoins.activeInHierarchy);
		Assert.True(menu.en1.activeInHierarchy);
		Assert.False(menu.rus1.activeInHierarchy);
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(1, true)]
	public void LangEngRusShowsTheSavedLanguage(int lang, bool russian)
	{
		PlayerPrefs.SetInt("Lang", lang);
		LangEngRus sign = Wire(New<LangEngRus>("Sign"));
		EngineHost.Load();
		Assert.Equal(russian, sign.rus.activeInHierarchy);
		Assert.Equal(!russian, sign.eng.activeInHierarchy);
	}
}
