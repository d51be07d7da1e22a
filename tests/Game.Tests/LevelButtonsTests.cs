/*
 * Tests for the menu's level buttons and chapter locks: a button reads its stage rating from the
 * PlayerPrefs key "st" followed by level and stage, shows that many coins, unlocks the next button
 * and adds the rating to the menu's mc total. The OpenLock calls then spend that total to raise
 * "biglevel", playing lockopen on success and buttonNegative on refusal. The buttons depend on the
 * menu built first, since BuildButton points each one at the shared menu field.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J2: level buttons and chapter purchase (MenuButtonLevel, MenuManager.CoinsCout/OpenLock2..6/Start).</summary>
public class LevelButtonsTests : SceneTest
{
	MenuManager menu;

	MenuManager BuildMenu()
	{
		menu = Wire(New<MenuManager>("Menu"));
		// The too-hard panel is hidden so the tests start from a plain menu.
		menu.panelTOOHARD.SetActive(false);
		return menu;
	}

	MenuButtonLevel BuildButton(int lev, int stage)
	{
		MenuButtonLevel button = New<MenuButtonLevel>("Button" + lev + stage);
		button.lev = lev;
		button.stage = stage;
		button.scr = menu;
		return Wire(button);
	}

	[Fact]
	public void EarnedCoinsShowAndBuyTheNextChapter()
	{
		PlayerPrefs.SetInt("st12", 2);
		// With a saved rating of 2 and mc starting at 15, the button's first frame brings mc to
		// 17.
		BuildMenu().mc = 15;
		MenuButtonLevel button = BuildButton(1, 2);
		button.nextButton.interactable = false;
		EngineHost.Frame();

		Assert.True(button.coin1.activeInHierarchy && button.coin2.activeInHierarchy);
		Assert.False(button.coin3.activeInHierarchy);
		Assert.True(EngineHost.Interactable(button.nextButton));
		Assert.False(button.nextLocker.activeInHierarchy);
		Assert.Equal(17, menu.mc);
		Assert.Equal("17", EngineHost.Text(menu.txtMayaCoins));
		Assert.True(menu.lock2.activeInHierarchy);
		// Issue 18, find 5: shown again, the button does not count its coins twice.
		button.gameObject.SetActive(false);
		button.gameObject.SetActive(true);
		Assert.Equal(17, menu.mc);
		Assert.True(button.coin2.activeInHierarchy);

		// Opening chapter 2 costs 17 here: the balance of 17 is shown as 0 afterwards and biglevel
		// becomes 1.
		menu.OpenLock2();
		Assert.Equal(1, PlayerPrefs.GetInt("biglevel"));
		Assert.False(menu.lock2.activeInHierarchy);
		Assert.Equal(new[] { menu.lockopen }, Clips(menu.sor));
		Assert.Equal("0", EngineHost.Text(menu.txtMayaCoins));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void UnplayedStageShowsNoCoinsAndLocksTheNext()
	{
		BuildMenu();
		MenuButtonLevel button = BuildButton(1, 2);
		button.nextLocker.SetActive(false);
		EngineHost.Load();

		Assert.False(button.coin1.activeInHierarchy || button.coin2.activeInHierarchy || button.coin3.activeInHierarchy);
		Assert.False(EngineHost.Interactable(button.nextButton));
		Assert.True(button.nextLocker.activeInHierarchy);
		Assert.Equal(0, menu.mc);
	}

	[Fact]
	public void LastStageWithoutNextButtonStillCountsItsCoins()
	{
		PlayerPrefs.SetInt("st63", 3);
		BuildMenu();
		MenuButtonLevel button = BuildButton(6, 3);
		// The last stage has no next button, and counting its coins must still work without
		// errors.
		button.nextButton = null;
		EngineHost.Load();

		Assert.True(button.coin3.activeInHierarchy);
		Assert.Equal(3, menu.mc);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void RefusedPurchasesPlayNegativeAndChangeNothing()
	{
		// Each call below is refused: 16 coins are one short of chapter 2's 17, chapter 3 is
		// refused even with 40 while biglevel is 0, and chapter 2 is refused with 40 once
		// lastlevcoin1 is hidden.
		BuildMenu().mc = 16;
		EngineHost.Frame();
		menu.OpenLock2();

		menu.mc = 40;
		menu.OpenLock3();

		menu.lastlevcoin1.SetActive(false);
		menu.OpenLock2();

		Assert.Equal(new[] { menu.buttonNegative, menu.buttonNegative, menu.buttonNegative }, Clips(menu.sor));
		Assert.Equal(0, PlayerPrefs.GetInt("biglevel"));
		Assert.Equal(40, menu.mc);
		Assert.True(menu.lock2.activeInHierarchy && menu.lock3.activeInHierarchy);
		// The label still shows the 16 drawn in the first frame, since refusals do not redraw it.
		Assert.Equal("16", EngineHost.Text(menu.txtMayaCoins));
	}

	// Issue 4, item 5: the paid total comes off mc itself, so a later lock tests the net balance.
	[Fact]
	public void OpenedChaptersAreTakenOffTheBalanceTheLocksTest()
	{
		PlayerPrefs.SetInt("biglevel", 1);
		BuildMenu().mc = 30;
		EngineHost.Frame();
		// With chapter 2 already bought, 30 coins show as 13, which is 30 minus chapter 2's 17.
		Assert.Equal("13", EngineHost.Text(menu.txtMayaCoins));
		Assert.False(menu.lock2.activeInHierarchy);

		menu.OpenLock3();
		Assert.Equal(new[] { menu.buttonNegative }, Clips(menu.sor));
		Assert.Equal(1, PlayerPrefs.GetInt("biglevel"));
		Assert.True(menu.lock3.activeInHierarchy);
		Assert.Equal(13, menu.mc);

		// Adding 5 gives 18, enough for chapter 3, which leaves the shown balance at 0.
		menu.mc += 5;
		menu.OpenLock3();
		Assert.Equal(2, PlayerPrefs.GetInt("biglevel"));
		Assert.Equal("0", EngineHost.Text(menu.txtMayaCoins));
	}
}
