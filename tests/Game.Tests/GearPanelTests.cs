/*
 * Builds a gear puzzle: a PanelGears with six ActionGears and four GearStatics, four direction
 * GearButtons plus a central one, and a hero collider. Buttons act only after the hero enters the
 * panel trigger. A held direction button moves the current gear up to its limit transform. The
 * central button moves on to the next gear, wrapping after the sixth. The exit closes once every
 * static gear spins faster than requiredRot.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J41: the gear panel (PanelGears, GearButton, GearStatic, ActionGear).</summary>
public class GearPanelTests : SceneTest
{
	PanelGears panel;
	GameObject hero;
	GearButton central;
	readonly Dictionary<int, GearButton> buttons = new Dictionary<int, GearButton>();

	GearButton Button(int num, bool isCentral)
	{
		GearButton b = Wire(New<GearButton>("Button" + num));
		b.numOfButn = num;
		b.central = isCentral;
		b.main = panel;
		return b;
	}

	ActionGear Gear(int i)
	{
		ActionGear act = Wire(New<ActionGear>("ActionGear" + i));
		// The gear and its four limits are parented under the ActionGear, so the localPosition
		// values and asserts all share one space.
		foreach (Transform t in new[] { act.gear.transform, act.up, act.right, act.down, act.left }) t.SetParent(act.transform);
		act.up.localPosition = new Vector3(0, 2, 0);
		act.right.localPosition = new Vector3(3, 0, 0);
		act.down.localPosition = new Vector3(0, -2, 0);
		act.left.localPosition = new Vector3(-3, 0, 0);
		act.speed = 1;
		return act;
	}

	GearStatic Static(string name)
	{
		GearStatic st = Wire(New<GearStatic>(name));
		st.requiredRot = 100;
		st.main = panel;
		return st;
	}

	void Build()
	{
		Add<Camera>(Obj("Main Camera")).gameObject.tag = "MainCamera";
		hero = Obj("Hero");
		Add<BoxCollider2D>(hero);
		panel = New<PanelGears>("Panel");
		panel.actGear = Enumerable.Range(0, 6).Select(Gear).ToArray();
		panel.gearST1 = Static("ST1");
		panel.gearST2 = Static("ST2");
		panel.gearST3 = Static("ST3");
		panel.gearST4 = Static("ST4");
		Wire(panel).hunahpu = hero;
		for (int n = 1; n <= 4; n++) buttons[n] = Button(n, false);
		central = Button(0, true);
		EngineHost.Frame();
	}

	[Fact]
	public void HeldButtonsDriveTheChosenGearAndSpinningGearsOpenTheExit()
	{
		Build();
		ActionGear first = panel.actGear[0];
		// Before any input, gear 0 is current with its particles playing, the exit is open and the
		// panel light is off.
		Assert.True(first.ps.isPlaying);
		Assert.True(panel.exit.activeInHierarchy);
		Assert.False(EngineHost.Enabled(panel.lightPan));

		EngineHost.Trigger(panel.gameObject, hero);
		Assert.True(panel.panelOn && EngineHost.Enabled(panel.lightPan));
		Assert.Equal(-1f, panel.anim.GetFloat("state"));
		EngineHost.Mouse(buttons[2].gameObject, "Down");
		Assert.Equal(2, first.numOfActionGear);
		Assert.True(buttons[2].signpressed.activeInHierarchy && !buttons[2].sign.activeInHierarchy);
		// At speed 1, holding button 2 moves the gear 1 unit in 1 s. After 3 s more it stops at
		// the right limit (3,0,0).
		EngineHost.Run(1f);
		Assert.Equal(1f, first.gear.transform.localPosition.x, 3);
		EngineHost.Run(3f);
		Assert.Equal(new Vector3(3, 0, 0), first.gear.transform.localPosition);
		EngineHost.Mouse(buttons[2].gameObject, "Up");
		Assert.Equal(0, first.numOfActionGear);
		Assert.True(buttons[2].sign.activeInHierarchy);

		// A central press makes gear 1 current, moves the particles to it and plays clGearChange.
		// Gear 0 keeps its place.
		EngineHost.Mouse(central.gameObject, "Down");
		Assert.Same(panel.actGear[1], panel.currentActGear);
		Assert.False(first.ps.isPlaying);
		Assert.True(panel.actGear[1].ps.isPlaying);
		Assert.Contains(panel.clGearChange, Clips(panel.sor));
		EngineHost.Mouse(buttons[1].gameObject, "Down");
		EngineHost.Run(0.5f);
		Assert.Equal(0.5f, panel.actGear[1].gear.transform.localPosition.y, 3);
		Assert.Equal(new Vector3(3, 0, 0), first.gear.transform.localPosition);

		// Spinning all four statics at 150, above requiredRot 100, marks them done and closes the
		// exit. clExitOff plays once at volume 0.35.
		foreach (GearStatic st in new[] { panel.gearST1, panel.gearST2, panel.gearST3, panel.gearST4 })
			st.rb.angularVelocity = 150;
		EngineHost.Run(0.1f);
		Assert.True(panel.gearST1.done && panel.gearST1.green.activeInHierarchy && !panel.gearST1.red.activeInHierarchy);
		Assert.False(panel.exit.activeInHierarchy);
		Assert.Single(EngineHost.Played(panel.sor), p => p.Key == panel.clExitOff && p.Value == 0.35f);

		// A speed of exactly 100 does not count, so ST3 goes red and the exit opens again.
		panel.gearST3.rb.angularVelocity = 100;
		EngineHost.Run(0.1f);
		Assert.False(panel.gearST3.done);
		Assert.True(panel.gearST3.red.activeInHierarchy);
		Assert.True(panel.exit.activeInHierarchy);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void PressesWhileThePanelIsOffDoNothing()
	{
		Build();
		// The hero never entered the panel, so presses change no gear, sign or sound.
		EngineHost.Mouse(buttons[3].gameObject, "Down");
		EngineHost.Mouse(central.gameObject, "Down");
		EngineHost.Run(0.5f);
		Assert.Equal(0, panel.actGear[0].numOfActionGear);
		Assert.Same(panel.actGear[0], panel.currentActGear);
		Assert.Equal(new Vector3(), panel.actGear[0].gear.transform.localPosition);
		Assert.True(buttons[3].sign.activeInHierarchy);
		Assert.Empty(EngineHost.Played(panel.sor));
	}

	[Fact]
	public void CentralButtonWrapsAfterTheSixthGearAndLeavingAButtonStopsTheGear()
	{
		Build();
		EngineHost.Trigger(panel.gameObject, hero);
		// Five central presses from gear 0 reach gear 5. The sixth wraps back to gear 0.
		for (int i = 0; i < 5; i++) EngineHost.Mouse(central.gameObject, "Down");
		Assert.Same(panel.actGear[5], panel.currentActGear);
		EngineHost.Mouse(central.gameObject, "Down");
		Assert.Same(panel.actGear[0], panel.currentActGear);
		Assert.True(panel.actGear[0].ps.isPlaying);
		Assert.False(panel.actGear[5].ps.isPlaying);

		EngineHost.Mouse(buttons[4].gameObject, "Down");
		// Leaving a held button clears the gear's action, just as releasing it does.
		EngineHost.Mouse(buttons[4].gameObject, "Exit");
		Assert.Equal(0, panel.actGear[0].numOfActionGear);
		Assert.True(buttons[4].sign.activeInHierarchy);
	}
}
