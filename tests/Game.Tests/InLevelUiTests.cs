/*
 * Checks two in-level toggles: ControlsChange switches between the middle panel with bottom text
 * and the left and right panels with side text, and PauseMenu opens the pause panel at time scale
 * 0 and closes it again at 1.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J9: in-level UI and pause (UIscript.ControlsChange, GGMovement.PauseMenu).</summary>
public class InLevelUiTests : SceneTest
{
	[Fact]
	public void ControlsSwitchBetweenMiddlePanelAndSidePair()
	{
		UIscript ui = Wire(New<UIscript>("UI"));
		GameObject[] sides = { ui.panelLeft, ui.panelRight, ui.sidesText };
		foreach (GameObject go in sides) go.SetActive(false);
		EngineHost.Load();

		ui.ControlsChange();
		Assert.All(sides, go => Assert.True(go.activeInHierarchy));
		Assert.False(ui.panelMiddle.activeInHierarchy || ui.bottomText.activeInHierarchy);

		ui.ControlsChange();
		Assert.All(sides, go => Assert.False(go.activeInHierarchy));
		Assert.True(ui.panelMiddle.activeInHierarchy && ui.bottomText.activeInHierarchy);
	}

	[Fact]
	public void PauseFreezesTimeAndSecondPressResumes()
	{
		BuildAud();
		GGMovement hero = BuildHero();
		hero.panel.SetActive(false);
		EngineHost.Frame();

		hero.PauseMenu();
		Assert.True(hero.panel.activeInHierarchy);
		Assert.Equal(0, EngineHost.TimeScale);
		hero.SetMovePozitive();
		// At time scale 0, half a second of run input leaves the speed at 0. After resuming, one
		// frame brings it to maxSpeed.
		EngineHost.Run(0.5f);
		Assert.Equal(0, hero.rigidbody2D.velocity.x);

		hero.PauseMenu();
		Assert.False(hero.panel.activeInHierarchy);
		Assert.Equal(1, EngineHost.TimeScale);
		EngineHost.Frame();
		Assert.Equal(hero.maxSpeed, hero.rigidbody2D.velocity.x);
		Assert.Empty(EngineHost.Errors);
	}
}
