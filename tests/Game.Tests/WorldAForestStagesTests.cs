/*
 * Builds whole world scenes by reflection so that stage hand-ons can be checked end to end.
 * BuildWorld creates the root, one object and script per stage, and a Flag per stage pointing at
 * the next stage. It also puts a stop trigger on each later stage that knows the previous stage
 * and its box. HandOn starts the walk through the previous flag's NextStage, then sends the
 * trigger a Stay contact. The LastPlatform and ForestFallinPlat tests cover the sinking last
 * platform and the forest's falling platform.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J19, J20: world A stages 3-8 with LastPlatform, forest stages 1-7 with ForestFallinPlat; stop triggers hand on.</summary>
public class WorldAForestStagesTests : SceneTest
{
	GGMovement gg;
	Aud aud;
	/// <summary>
	/// The root and stage scripts differ per world, so they are held as dynamic, and fields such as
	/// stage, box and flagscr are resolved by name at run time.
	/// </summary>
	dynamic world;
	readonly Dictionary<int, dynamic> stages = new();
	readonly Dictionary<int, GameObject> objs = new();
	readonly Dictionary<int, Flag> flags = new();
	readonly Dictionary<int, GameObject> trigs = new();

	/// <summary>
	/// A world root starting at `start` with stages first..last, each on its own object (only the start one active), a flag
	/// whose next stage is the following one, hero start (k, 0), camera limits (-k, 10k), and a stop trigger inside it.
	/// </summary>
	void BuildWorld<TWorld, TTrig>(int first, int last, int start) where TWorld : MonoBehaviour where TTrig : MonoBehaviour
	{
		aud = BuildAud();
		gg = BuildHero();
		TWorld root = New<TWorld>("World");
		world = root;
		// The start stage is set on the root before any stage exists, and BuildWorld activates
		// only that stage's object.
		world.stage = start;
		for (int k = first; k <= last; k++)
		{
			GameObject go = objs[k] = Obj("stage_" + k, root.gameObject);
			go.SetActive(k == start);
			// TWorld must declare stage_k and scrk for every k in the range. Otherwise GetField
			// returns null and the call on it throws.
			typeof(TWorld).GetField("stage_" + k).SetValue(root, go);
			MonoBehaviour script = AddScript(typeof(TWorld).GetField("scr" + k).FieldType, go);
			typeof(TWorld).GetField("scr" + k).SetValue(root, script);
			dynamic s = stages[k] = script;
			s.mainscr = world;
			s.ggIndian = gg.gameObject;
			s.ggmove = gg;
			s.animatorGG = gg.anim;
			s.camscript = gg.cameraScript;
			// Every value is scaled by k (start (k, 0), camera -k to 10k), so AssertStage can tell
			// which stage last set the camera and hero.
			s.ggStartPos = new Vector2(k, 0);
			s.camXmin = -k;
			s.camXmax = 10 * k;
			s.ggXmin = -1000;
			s.ggXmax = 1000;
			Flag f = flags[k] = New<Flag>("flag" + k, go);
			f.ggscr = gg;
			f.camscr = gg.cameraScript;
			f.ggGo = 1;
			f.xshiftCat = f.yshiftCat = 9;
			s.flagscr = Wire(f);
			Wire(script);
			// The first stage gets no trigger, because the trigger on stage k hands on from stage
			// k-1.
			if (k == first) continue;
			flags[k - 1].nextStage = go;
			dynamic t = AddScript(typeof(TTrig), trigs[k] = Obj("trigger" + k, go));
			t.ggmove = gg;
			t.camscript = gg.cameraScript;
			t.stageOFSTOPTRIG = k;
			typeof(TTrig).GetField("stage" + k).SetValue(t, script);
			t.previousStage = objs[k - 1];
			t.previousBOX = stages[k - 1].box;
			Wire((MonoBehaviour)t);
		}
		Wire(root);
	}

	/// <summary>
	/// Calls EngineHost.Add&lt;T&gt; for a script type known only at run time.
	/// </summary>
	static MonoBehaviour AddScript(Type type, GameObject go) =>
		(MonoBehaviour)typeof(EngineHost).GetMethod("Add").MakeGenericMethod(type).Invoke(null, new object[] { go });

	void Arrive(int k) => EngineHost.Trigger(trigs[k], gg.gameObject, "Stay");

	void AssertStage(int k, Vector3 hero)
	{
		Assert.Equal(k, (int)world.stage);
		Assert.True(objs[k].activeInHierarchy);
		Assert.Equal(hero, gg.transform.position);
		Assert.False(gg.notfree);
		Assert.Equal(-k, gg.cameraScript.limXmin);
		Assert.Equal(10 * k, gg.cameraScript.limXmax);
		// A stage that has become current must not leave its own flag ready.
		Assert.False(flags.ContainsKey(k) && flags[k].ready);
	}

	/// <summary>Hands on from stage k-1 to k as the flag leaves the hero; a second contact changes nothing.</summary>
	void HandOn(int k)
	{
		// The hero is put at x 100+k, away from every start position. This shows that the hand-on
		// leaves him where he stood rather than at the stage start.
		Vector3 at = new Vector3(100 + k, 0, 0);
		gg.transform.position = at;
		flags[k - 1].NextStage();
		Assert.True(gg.notfree && gg.movin);
		Arrive(k);
		Assert.False(objs[k - 1].activeInHierarchy || stages[k - 1].box.activeInHierarchy || gg.movin);
		Assert.Equal(0, gg.goright);
		Assert.True(stages[k].box.activeInHierarchy);
		AssertStage(k, at);
		// A second Stay contact after the hand-on must not move the hero.
		Arrive(k);
		Assert.Equal(at, gg.transform.position);
	}

	[Fact]
	public void WorldAStagesHandOnRestartAndStageEightStartsBossMusic()
	{
		BuildWorld<A_Flowers_Tutor, StopCutTrigger>(3, 8, 3);
		EngineHost.Load();
		EngineHost.Frame();
		AssertStage(3, new Vector3(3, 0, 0));

		// Reaching stage 8 switches the music to the looping boss clip and sets the camera's
		// yshift to 3.
		for (int k = 4; k <= 8; k++) HandOn(k);
		Assert.Equal(new[] { aud.boss }, Clips(aud.music));
		Assert.True(EngineHost.Loop(aud.music));
		Assert.Equal(3f, gg.cameraScript.yshift);

		// R restarts the current stage: the hero goes back to (8, 0), stage 7 stays hidden and the
		// boss music is not queued again.
		EngineHost.Press(KeyCode.R);
		EngineHost.Frame();
		AssertStage(8, new Vector3(8, 0, 0));
		Assert.False(objs[7].activeInHierarchy);
		Assert.Single(Clips(aud.music));
		Assert.Empty(EngineHost.Errors);
	}

	LastPlatform BuildLastPlatform()
	{
		BuildAud();
		gg = BuildHero();
		LastPlatform p = New<LastPlatform>("LastPlatform");
		p.transform.position = new Vector3(0, -1, 0);
		p.player = gg.gameObject;
		p.ggmove = gg;
		p.camscr = gg.cameraScript;
		p.timer = 1;
		Wire(p);
		EngineHost.Load();
		// The hero is set walking right and out of player control, as after a flag, so the
		// platform's trigger has a walk to stop.
		gg.notfree = gg.movin = true;
		gg.goright = 1;
		return p;
	}

	[Fact]
	public void LastPlatformSinksWithTheHeroThenSavesAndLoadsTheCutscene()
	{
		LastPlatform p = BuildLastPlatform();
		EngineHost.Trigger(p.gameObject, gg.gameObject);
		EngineHost.Trigger(p.gameObject, gg.gameObject);
		Assert.Single(Clips(Aud.s_other));
		Assert.False(gg.movin);
		Assert.True(p.fallingParticles.activeInHierarchy);
		Assert.Equal(6f, gg.cameraScript.xshift);
		Assert.Equal(4f, gg.cameraScript.yshift);

		// After 0.5 s both have sunk 5 units: the platform from -1 to -6, the hero from 0 to -5.
		// No scene loads until timer 1 has run out, which the 1.1 s total passes.
		EngineHost.Run(0.5f);
		Assert.Equal(-6f, p.transform.position.y, 0.01f);
		Assert.Equal(-5f, gg.transform.position.y, 0.01f);
		Assert.Empty(EngineHost.Scenes);
		EngineHost.Run(0.6f);
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal(1, PlayerPrefs.GetInt("curlevel"));
		Assert.Contains(1, EngineHost.Scenes);
	}

	[Fact]
	public void LastPlatformNeverLowersTheSavedLevel()
	{
		// A saved level of 3 stays 3, while curlevel still becomes 1.
		PlayerPrefs.SetInt("level", 3);
		LastPlatform p = BuildLastPlatform();
		EngineHost.Trigger(p.gameObject, gg.gameObject);
		EngineHost.Run(1.1f);
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
		Assert.Equal(1, PlayerPrefs.GetInt("curlevel"));
	}

	ForestFallinPlat BuildForest()
	{
		BuildWorld<B_Forest, B_StopTrigger>(1, 7, 1);
		// The falling platform is a child of stage 1's object and uses the hero's camera script.
		ForestFallinPlat plat = New<ForestFallinPlat>("FallingPlatform", objs[1]);
		plat.cam = gg.cameraScript;
		Wire(plat);
		EngineHost.Load();
		EngineHost.Frame();
		return plat;
	}

	[Fact]
	public void ForestPlatformLandsThenStagesHandOnWithTheirCameraShifts()
	{
		ForestFallinPlat plat = BuildForest();
		AssertStage(1, new Vector3(1, 0, 0));
		Assert.True(gg.cameraScript.cat);
		Assert.Equal(-2f, gg.cameraScript.yshift);

		// Touching the hero leaves camera cat mode on. Only the ground-layer floor lands the
		// platform and turns cat mode off.
		EngineHost.Collide(plat.gameObject, gg.gameObject);
		Assert.True(gg.cameraScript.cat);
		GameObject floor = Obj("Floor");
		floor.layer = GroundLayer;
		EngineHost.Collide(plat.gameObject, floor);
		Assert.False(gg.cameraScript.cat);
		Assert.Equal(3f, gg.cameraScript.yshift);
		Assert.False(EngineHost.Enabled(plat.sprite) || EngineHost.Enabled(plat.boxcol));
		Assert.True(plat.particles.isPlaying && EngineHost.Kinematic(plat.rb));

		// (xshift, yshift, damping) each stage leaves the camera with; 9 is the flags' cutscene shift.
		float[,] cam = { { 9, 9, 0.25f }, { 9, 9, 0.25f }, { 9, 9, 0.25f }, { 0, 4, 0.1f }, { 0, -2, 0.1f }, { 0, 3, 0.25f } };
		for (int k = 2; k <= 7; k++)
		{
			HandOn(k);
			// Row k-2 of the table holds what stage k leaves the camera with, so stage 2 reads row
			// 0.
			Assert.Equal(cam[k - 2, 0], gg.cameraScript.xshift);
			Assert.Equal(cam[k - 2, 1], gg.cameraScript.yshift);
			Assert.Equal(cam[k - 2, 2], gg.cameraScript.damping);
		}

		// The hero is moved to x 50 so that R has to put him back at stage 7's start, (7, 0).
		gg.transform.position = new Vector3(50, 0, 0);
		EngineHost.Press(KeyCode.R);
		EngineHost.Frame();
		AssertStage(7, new Vector3(7, 0, 0));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ForestTriggerWaitsForTheWalk()
	{
		BuildForest();
		flags[1].NextStage();
		// NextStage set both notfree and movin. Clearing movin and then notfree shows that either
		// one being false stops the trigger, so stage 1 stays current.
		gg.movin = false;
		Arrive(2);
		Assert.Equal(1, (int)world.stage);
		gg.notfree = false;
		gg.movin = true;
		Arrive(2);
		Assert.Equal(1, (int)world.stage);
		Assert.True(objs[1].activeInHierarchy);
	}
}
