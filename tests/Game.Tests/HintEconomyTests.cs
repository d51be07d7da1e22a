/*
 * Checks how hints are earned and shown. Each dragonfly swatted by a hit and then touched by the
 * hint button adds one eighth to the fill circle. A full circle makes the hint button interactable
 * and clears DragonFly._enable; viewing and then closing the hint resets the circle and sets
 * _enable again. The stage test checks that the numbered hint or the no-hint image is shown.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J10: the hint economy (DragonFly, UIscript.ButtonHintPushed/BackFromHint, Hint, Stage hint setup).</summary>
public class HintEconomyTests : OneStageLevelTest
{
	DragonFly fly;
	GameObject spear, button;

	void BuildFly()
	{
		BuildAud();
		BuildCamera();
		GameObject go = Obj("DragonFly");
		fly = Add<DragonFly>(go);
		fly.rb = Add<Rigidbody2D>(go);
		fly.boxcol = Add<BoxCollider2D>(go);
		Wire(fly);
		fly.limLeft.position = new Vector3(-10, 0, 0);
		fly.limRight.position = new Vector3(10, 0, 0);
		fly.limDown.position = new Vector3(0, -5, 0);
		fly.limUp.position = new Vector3(0, 5, 0);
		ui = Wire(New<UIscript>("UI"));
		ui.circleFill = fly.circleFill;
		ui.buttonHint = fly.buttonhint;
		spear = Tagged("hit1");
		button = Tagged("buttonhint");
	}

	[Fact]
	public void EightSwattedFliesUnlockOneHint()
	{
		BuildFly();
		// Seed fixes the spawn side; the fly starts 10 units beyond one of its limits, at x ±20 or
		// y ±15.
		EngineHost.Seed(3);
		EngineHost.Frame();
		Vector3 p = fly.transform.position;
		Assert.True(p.x == -20 || p.x == 20 || p.y == -15 || p.y == 15);
		Assert.True(fly.bodyDF.activeInHierarchy);

		EngineHost.Trigger(fly.gameObject, spear);
		// A swat sets gravity 0.5 so the fly drops; only after that does the button touch count.
		Assert.Equal(0.5f, EngineHost.Gravity(fly.rb));
		EngineHost.Trigger(fly.gameObject, button);
		Assert.Equal(0.125f, fly.circleFill.fillAmount);
		Assert.False(fly.bodyDF.activeInHierarchy);
		// Seven more rounds raise the fill from 0.125 to 1.
		for (int i = 1; i < 8; i++)
		{
			EngineHost.Frame();
			EngineHost.Trigger(fly.gameObject, spear);
			EngineHost.Trigger(fly.gameObject, button);
		}
		Assert.Equal(1f, fly.circleFill.fillAmount);
		Assert.True(EngineHost.Interactable(fly.buttonhint));
		// _enable is static, so it stays false across flies until BackFromHint.
		Assert.False(DragonFly._enable);
		EngineHost.Run(6);
		Assert.False(fly.bodyDF.activeInHierarchy);

		ui.ButtonHintPushed();
		Assert.True(ui.panelhint.activeInHierarchy);
		ui.BackFromHint();
		Assert.Equal(0f, fly.circleFill.fillAmount);
		Assert.False(EngineHost.Interactable(fly.buttonhint));
		Assert.False(ui.panelhint.activeInHierarchy);
		Assert.True(DragonFly._enable);
		Assert.Equal(new[] { ui.hintOpen, ui.hintClose }, Clips(ui.sor));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void OnlyASwatOnTheFlyLetsTheButtonKillIt()
	{
		BuildFly();
		EngineHost.Frame();
		EngineHost.Trigger(fly.gameObject, button);
		Assert.Equal(0f, fly.circleFill.fillAmount);

		Vector3 p = fly.transform.position;
		// A press 3 units off the fly swats nothing, and the held button must be released and
		// pressed again on the fly.
		EngineHost.MouseButton(0, true, p + new Vector3(3, 0, 0));
		EngineHost.Frame();
		EngineHost.Trigger(fly.gameObject, button);
		Assert.Equal(0f, fly.circleFill.fillAmount);

		EngineHost.MouseButton(0, false, p);
		EngineHost.MouseButton(0, true, p);
		EngineHost.Frame();
		Assert.Equal(0.5f, EngineHost.Gravity(fly.rb));
		EngineHost.Trigger(fly.gameObject, button);
		Assert.Equal(0.125f, fly.circleFill.fillAmount);
	}

	[Fact]
	public void StageShowsItsHintOrTheNoHintImage()
	{
		BuildLevel();
		stage.numOfHint = 2;
		EngineHost.Frame();
		GameObject[] hints = stage.scrHint.hints;
		// numOfHint selects which hint child is shown: index 2 is on and index 1 is off.
		Assert.True(hints[2].activeInHierarchy);
		Assert.False(hints[1].activeInHierarchy);
		Assert.True(EngineHost.Enabled(stage.hintButton));
		Assert.False(EngineHost.Enabled(stage.imageNonHint));

		// With nonHint set, PlayAgain turns off the hint button and shows the no-hint image, and
		// leaves an already active hint as it is.
		stage.nonHint = true;
		hints[1].SetActive(true);
		ui.PlayAgain();
		Assert.True(hints[1].activeInHierarchy);
		Assert.False(EngineHost.Enabled(stage.hintButton));
		Assert.True(EngineHost.Enabled(stage.imageNonHint));
	}
}
