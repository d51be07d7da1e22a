/*
 * Builds a crane rig with a Kran, a PanelChanging, five KranButtons (0 is central), a KranBox, and
 * a Shooter tied to a Flag with one enemy. Buttons do nothing until the hero enters the panel
 * trigger and sets panelOn. While a direction button is held, the Kran moves up to its limit
 * transforms. The central button toggles the magnet.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J42: the crane (PanelChanging, Kran, KranButton, KranBox) and a thrown box against a Shooter.</summary>
public class CraneTests : SceneTest
{
	PanelChanging panel;
	Kran kran;
	KranBox box;
	Shooter shooter;
	GameObject hero;
	KranButton central;
	readonly Dictionary<int, KranButton> buttons = new Dictionary<int, KranButton>();

	void Build()
	{
		BuildAud();
		Add<Camera>(Obj("Main Camera")).gameObject.tag = "MainCamera";
		hero = Obj("Hero", -10, 0);
		Add<BoxCollider2D>(hero);
		kran = Wire(New<Kran>("Kran"));
		// Limits of ±4 vertically and ±5 horizontally, with speeds 2 and 1, set the clamp points
		// checked below.
		kran.up.localPosition = new Vector3(0, 4, 0);
		kran.down.localPosition = new Vector3(0, -4, 0);
		kran.right.localPosition = new Vector3(5, 0, 0);
		kran.left.localPosition = new Vector3(-5, 0, 0);
		kran.vertspeed = 2;
		kran.horspeed = 1;
		panel = Wire(New<PanelChanging>("Panel"));
		panel.kran = kran;
		panel.hunahpu = hero;
		// Button numbers 1–4 pick a direction and 0 is the central magnet button.
		for (int n = 0; n <= 4; n++)
		{
			KranButton b = Wire(New<KranButton>("Button" + n));
			b.kran = kran;
			b.numOfButn = n;
			b.central = n == 0;
			buttons[n] = b;
		}
		central = buttons[0];
		box = Wire(New<KranBox>("Box"));
		Add<BoxCollider2D>(box.gameObject);
		box.xspeed = 5;
		box.yspeed = 8;
		Flag flag = Wire(New<Flag>("Flag"));
		flag.enemies = 1;
		shooter = Wire(New<Shooter>("Shooter"));
		shooter.player = hero;
		shooter.flagscr = flag;
		EngineHost.Frame();
	}

	[Fact]
	public void CraneMovesAndAThrownBoxKillsTheShooter()
	{
		Build();
		Assert.False(kran.panelOn || kran.curs.activeInHierarchy || EngineHost.Enabled(panel.f1));
		Assert.False(kran.lights.activeInHierarchy || EngineHost.Enabled(kran.magnit));

		// The hero entering the panel trigger turns the panel on and hides the OS cursor.
		EngineHost.Trigger(panel.gameObject, hero);
		Assert.True(kran.panelOn && kran.curs.activeInHierarchy);
		Assert.True(EngineHost.Enabled(panel.f1) && EngineHost.Enabled(panel.f4));
		Assert.Equal(-1f, panel.anim.GetFloat("state"));
		Assert.False(Cursor.visible);

		EngineHost.Mouse(buttons[3].gameObject, "Down");
		Assert.Equal(3, kran.numOfAction);
		Assert.True(EngineHost.Playing(kran.sourceVerMag) && buttons[3].signpressed.activeInHierarchy);
		// Holding down for 3 s at speed 2 would move 6 units, so the panel stops at the -4 limit.
		EngineHost.Run(3f);
		Assert.Equal(new Vector3(0, -4, 0), kran.fullPanel.transform.localPosition);
		EngineHost.Mouse(buttons[3].gameObject, "Up");
		Assert.Equal(0, kran.numOfAction);
		Assert.False(EngineHost.Playing(kran.sourceVerMag));

		EngineHost.Mouse(buttons[2].gameObject, "Down");
		Assert.True(EngineHost.Playing(kran.sourceHorMag));
		// Leaving button 2 after 1 s stops horizontal travel at 1 × 1 = 1, so the second run adds
		// nothing and the sound stops.
		EngineHost.Run(1f);
		EngineHost.Mouse(buttons[2].gameObject, "Exit");
		EngineHost.Run(1f);
		Assert.Equal(1f, kran.magnetPanel.transform.localPosition.x, 3);
		Assert.False(EngineHost.Playing(kran.sourceHorMag));
		Assert.True(buttons[2].sign.activeInHierarchy);

		EngineHost.Mouse(central.gameObject, "Down");
		Assert.True(EngineHost.Enabled(kran.magnit) && kran.lights.activeInHierarchy && EngineHost.Playing(kran.sourceMag));
		Assert.True(central.signpressed.activeInHierarchy && !central.sign.activeInHierarchy);

		// A box at rest is harmless. Only after a frame at speed 12 does it get the "deathup" tag
		// and kill the shooter, which clears the flag's one enemy.
		EngineHost.Trigger(shooter.gameObject, box.gameObject);
		Assert.False(shooter.dead);
		box.rb.velocity = new Vector2(-12, 0);
		EngineHost.Frame();
		Assert.Equal("deathup", box.tag);
		EngineHost.Trigger(shooter.gameObject, box.gameObject);
		Assert.True(shooter.dead && shooter.ps.isPlaying);
		Assert.False(EngineHost.Enabled(shooter.spr) || EngineHost.Enabled(shooter.circcol));
		Assert.Equal(0, shooter.flagscr.curenemies);

		// A second central press turns the magnet, lights and sound off again.
		EngineHost.Mouse(central.gameObject, "Down");
		Assert.False(EngineHost.Enabled(kran.magnit) || kran.lights.activeInHierarchy || EngineHost.Playing(kran.sourceMag));
		Assert.True(central.sign.activeInHierarchy);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void PressesWhileThePanelIsOffDoNothing()
	{
		Build();
		// The hero never entered the panel, so these presses change nothing.
		EngineHost.Mouse(buttons[1].gameObject, "Down");
		EngineHost.Mouse(central.gameObject, "Down");
		EngineHost.Run(0.5f);
		Assert.Equal(0, kran.numOfAction);
		Assert.Equal(new Vector3(), kran.fullPanel.transform.localPosition);
		Assert.False(EngineHost.Enabled(kran.magnit) || EngineHost.Playing(kran.sourceVerMag));
		Assert.True(central.sign.activeInHierarchy);
	}

	[Fact]
	public void BoxIsDeadlyOnlyWhileFasterThanItsLimits()
	{
		Build();
		// Speeds exactly at the limits (5,8) stay Untagged, a speed of 9 above yspeed gives
		// "deathup", and slowing to (1,1) clears the tag.
		box.rb.velocity = new Vector2(5, 8);
		EngineHost.Frame();
		Assert.Equal("Untagged", box.tag);
		box.rb.velocity = new Vector2(0, -9);
		EngineHost.Frame();
		Assert.Equal("deathup", box.tag);
		box.rb.velocity = new Vector2(1, 1);
		EngineHost.Frame();
		Assert.Equal("Untagged", box.tag);
	}
}
