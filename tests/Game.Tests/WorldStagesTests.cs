/*
 * Checks the swamp, jungle, winter and hell worlds through one set of reflection helpers, because
 * their root, stage, trigger and boss types share field names. Stage builds a stage at a given x,
 * wires the hero and camera, and places the start and limits around x. Trigger makes a stop
 * trigger under the next stage that points back at the previous stage and its box. WalkInto starts
 * the flag walk and fires that trigger. The theories run the same flow for each world, and two
 * facts follow the winter and hell boss talks to their ends.
 */
using System.Reflection;
using UnityEngine;

namespace Game.Tests;

/// <summary>J23-J24: the swamp, jungle, winter and hell worlds (root, stages, stop triggers) and their boss dialogues.</summary>
public class WorldStagesTests : SceneTest
{
	GGMovement hero;
	MonoBehaviour world;
	Aud aud;

	/// <summary>
	/// Reads a public field by name. A missing name gives a null FieldInfo, so the call throws.
	/// </summary>
	static object Get(object o, string field) => o.GetType().GetField(field).GetValue(o);

	static void Set(object o, string field, object value) => o.GetType().GetField(field).SetValue(o, value);

	static MonoBehaviour AddType(GameObject go, Type type) =>
		(MonoBehaviour)typeof(EngineHost).GetMethod("Add").MakeGenericMethod(type).Invoke(null, new object[] { go });

	// Stage markers: plain values in C/D, Transforms in E/F (whose camera limits are pulled in by 12.5).
	static void Place(object s, string field, float x, float y = 0)
	{
		FieldInfo f = s.GetType().GetField(field);
		// For a float field, the name decides the axis: a name containing Y takes y, any other
		// takes x. Example: at x 60, camYmin becomes -5 and camXmin becomes 30.
		if (f.FieldType == typeof(float)) f.SetValue(s, field.Contains('Y') ? y : x);
		else if (f.FieldType == typeof(Vector2)) f.SetValue(s, new Vector2(x, y));
		else ((Transform)f.GetValue(s)).position = new Vector3(x, y, 0);
	}

	static bool On(GameObject go) => EngineHost.ActiveSelf(go);

	/// <summary>
	/// Returns 12.5 for worlds whose camXmin is a Transform. AssertStageSet moves both limits
	/// inward by it, so a stage at 60 expects 42.5 to 77.5 instead of 30 to 90.
	/// </summary>
	static float Pull(object s) => s.GetType().GetField("camXmin").FieldType == typeof(Transform) ? 12.5f : 0f;

	/// <summary>A stage (or boss stage) of the world at x: hero and camera wired, start and limits around x.</summary>
	MonoBehaviour Stage(Type type, int n, float x, bool active = true)
	{
		GameObject go = Obj("stage_" + n);
		go.SetActive(active);
		MonoBehaviour s = AddType(go, type);
		Set(s, "mainscr", world);
		Set(s, "ggIndian", hero.gameObject);
		Set(s, "animatorGG", hero.anim);
		Set(s, "ggmove", hero);
		Set(s, "camscript", hero.cameraScript);
		// The flag and the stage number are set only on types that declare those fields.
		if (s.GetType().GetField("flagscr") != null) Set(s, "flagscr", Wire(New<Flag>("flag", go)));
		if (s.GetType().GetField("stage") != null) Set(s, "stage", n);
		Wire(s);
		Place(s, "ggStartPos", x);
		Place(s, "camXmin", x - 30, -5);
		Place(s, "camXmax", x + 30, 5);
		Place(s, "camYmin", x, -5);
		Place(s, "camYmax", x, 5);
		Place(s, "ggXmin", x - 20);
		Place(s, "ggXmax", x + 20);
		// The stage object and script are stored on the world under the stage number, as stage_n
		// and scrn.
		Set(world, "stage_" + n, go);
		Set(world, "scr" + n, s);
		return s;
	}

	MonoBehaviour Trigger(Type type, MonoBehaviour from, MonoBehaviour to, int n, float x)
	{
		// The trigger is a child of the target stage, placed at (x, 0), with a BoxCollider2D so it
		// can take contacts.
		MonoBehaviour t = AddType(Obj("stop", x, 0, to.gameObject), type);
		Add<BoxCollider2D>(t.gameObject);
		Set(t, "ggmove", hero);
		Set(t, "camscript", hero.cameraScript);
		// Trigger types have stage fields only up to stage6. An n of 7 still writes stage6, which
		// the boss facts use for their second-talk trigger.
		Set(t, "stage" + Math.Min(n, 6), to);
		Set(t, "stageOFSTOPTRIG", n);
		Set(t, "previousStage", from.gameObject);
		Set(t, "previousBOX", Get(from, "box"));
		return t;
	}

	void BuildWorld(Type type, int stage)
	{
		aud = BuildAud();
		hero = BuildHero();
		world = AddType(Obj("World"), type);
		// The start stage is set on the world before any stage is built.
		Set(world, "stage", stage);
	}

	// The stage's flag sends the hero walking; the next stage's stop trigger feels him.
	void WalkInto(MonoBehaviour from, MonoBehaviour to, MonoBehaviour trigger)
	{
		Flag flag = (Flag)Get(from, "flagscr");
		flag.ggscr = hero;
		flag.camscr = hero.cameraScript;
		flag.nextStage = to.gameObject;
		flag.ggGo = 1;
		flag.NextStage();
		// The hero is placed on the trigger, and the hand-on keeps him there, so tests read the
		// trigger's x (45 or 10) as his position.
		hero.transform.position = trigger.transform.position;
		EngineHost.Trigger(trigger.gameObject, hero.gameObject, "Stay");
	}

	void AssertStageSet(MonoBehaviour s, float x)
	{
		Assert.Equal(x - 30 + Pull(s), hero.cameraScript.limXmin);
		Assert.Equal(x + 30 - Pull(s), hero.cameraScript.limXmax);
		Assert.Equal(x - 20, hero.minX);
		Assert.Equal(x + 20, hero.maxX);
	}

	[Theory]
	[InlineData(typeof(C_Swamp), typeof(C_Stage), typeof(C_Stop_Trigger))]
	[InlineData(typeof(D_Jungle), typeof(D_Stage), typeof(D_StopTrigger))]
	[InlineData(typeof(E_Winter), typeof(E_Stage), typeof(E_Stop_Trigger))]
	[InlineData(typeof(F_Hell), typeof(F_Stage), typeof(F_Stop_Trigger))]
	public void WorldStartsAtStageOneHandsOnByTriggerAndRestartsOnR(Type worldType, Type stageType, Type triggerType)
	{
		BuildWorld(worldType, 1);
		// Stage 2 at x 60 starts hidden, and its stop trigger sits at x 45.
		MonoBehaviour s1 = Stage(stageType, 1, 0), s2 = Stage(stageType, 2, 60, false);
		MonoBehaviour stop = Trigger(triggerType, s1, s2, 2, 45);
		Wire(world);
		// The hero starts off position at (5, 3), and the first frame must move him to stage 1's
		// start at (0, 0).
		hero.transform.position = new Vector3(5, 3, 0);
		EngineHost.Frame();

		Assert.Equal(0f, hero.transform.position.x);
		Assert.Equal(0f, hero.transform.position.y);
		Assert.Equal(1, Get(world, "stage"));
		AssertStageSet(s1, 0);
		Assert.True(On(s1.gameObject));
		Assert.False(On(s2.gameObject));

		WalkInto(s1, s2, stop);
		Assert.False(On(s1.gameObject));
		Assert.False(On((GameObject)Get(s1, "box")));
		Assert.Equal(2, Get(world, "stage"));
		Assert.Equal(45f, hero.transform.position.x);
		AssertStageSet(s2, 60);
		Assert.False(hero.notfree || hero.movin);
		Assert.Equal(0, hero.goright);

		// Refused: a repeated trigger while the hero no longer walks restarts nothing.
		EngineHost.Trigger(stop.gameObject, hero.gameObject, "Stay");
		Assert.Equal(45f, hero.transform.position.x);

		GameObject pan1 = (GameObject)Get(world, "pan1");
		// timeScale is zeroed before R to show that the restart sets it back to 1 and hides pan1.
		Time.timeScale = 0;
		// At x 70 the hero is away from stage 2's start, so R must bring him back to 60.
		hero.transform.position = new Vector3(70, 0, 0);
		EngineHost.Press(KeyCode.R);
		EngineHost.Frame();
		Assert.Equal(60f, hero.transform.position.x);
		Assert.True(On(s2.gameObject));
		Assert.False(On(pan1));
		Assert.Equal(1f, EngineHost.TimeScale);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void StopTriggerIgnoresOthersThanTheWalkingHero()
	{
		BuildWorld(typeof(D_Jungle), 1);
		MonoBehaviour s1 = Stage(typeof(D_Stage), 1, 0), s2 = Stage(typeof(D_Stage), 2, 60);
		MonoBehaviour stop = Trigger(typeof(D_StopTrigger), s1, s2, 2, 45);
		Wire(world);
		EngineHost.Frame();
		GameObject enemy = Obj("enemy");
		Add<BoxCollider2D>(enemy);
		// The hero is marked as walking while another object touches the trigger. Then the hero
		// touches it with notfree false. Neither contact hands on.
		hero.notfree = hero.movin = true;
		EngineHost.Trigger(stop.gameObject, enemy, "Stay");
		hero.notfree = false;
		EngineHost.Trigger(stop.gameObject, hero.gameObject, "Stay");
		Assert.Equal(1, Get(world, "stage"));
		Assert.True(On(s1.gameObject));
	}

	MonoBehaviour BossStage(Type type, Type bossType, string bossField, float x, bool active = true)
	{
		MonoBehaviour boss = Stage(type, 6, x, active);
		GameObject go = Obj(bossType.Name);
		go.SetActive(false);
		Set(boss, bossField, AddType(go, bossType));
		// Each dialogue countdown lasts 1 s, so the 1.1 s runs below pass one countdown each.
		Set(boss, "timer", 1f);
		((GameObject)Get(boss, "skipImage")).SetActive(false);
		return boss;
	}

	bool Shown(MonoBehaviour s, string field) => On((GameObject)Get(s, field));

	[Theory]
	[InlineData(typeof(C_Swamp), typeof(C_Stage), typeof(C_Stop_Trigger), typeof(C_Stage_Boss), typeof(Chuck), "chuckscr", "stage", "animChuck", 3)]
	[InlineData(typeof(D_Jungle), typeof(D_Stage), typeof(D_StopTrigger), typeof(D_Stage_Boss), typeof(WicliPucly), "wiscr", "state", "animWi", 3)]
	[InlineData(typeof(E_Winter), typeof(E_Stage), typeof(E_Stop_Trigger), typeof(E_Stage_Boss), typeof(Tez), "tezScr", "state", "animTez", 5)]
	[InlineData(typeof(F_Hell), typeof(F_Stage), typeof(F_Stop_Trigger), typeof(F_Stage_Boss), typeof(AhPuch), "ahScr", "state", "animAh", 3)]
	public void BossStageTalksThenStartsTheFight(Type worldType, Type stageType, Type triggerType, Type bossStageType,
		Type bossType, string bossField, string stateField, string animField, int fightStep)
	{
		BuildWorld(worldType, 5);
		aud.music.clip = Asset<AudioClip>("level music");
		MonoBehaviour s5 = Stage(stageType, 5, 0), boss = BossStage(bossStageType, bossType, bossField, 60, false);
		MonoBehaviour stop = Trigger(triggerType, s5, boss, 6, 45);
		object bossScr = Get(boss, bossField);
		Animator bossAnim = (Animator)Get(boss, animField);
		Wire(world);
		EngineHost.Frame();
		// The boss state is set to 7 so that the hand-on can be seen resetting it to 0.
		Set(bossScr, stateField, 7);

		WalkInto(s5, boss, stop);
		Assert.Equal(6, Get(world, "stage"));
		Assert.Equal(45f, hero.transform.position.x);
		Assert.True(hero.notfree);
		Assert.False(hero.movin);
		Assert.False(Shown(boss, "flagUI"));
		Assert.Equal(0, Get(bossScr, stateField));
		// Boss music: Aud.ToBossMucic swaps the level music for the looping boss clip.
		Assert.Same(aud.boss, aud.music.clip);
		Assert.True(EngineHost.Playing(aud.music) && EngineHost.Loop(aud.music));

		// Refused: Jump during the countdown, Fire3 while the skip image is hidden.
		EngineHost.Press("Fire3");
		Tap("Jump");
		EngineHost.Release("Fire3");
		Assert.Equal(0, Get(boss, "numofSpeech"));
		EngineHost.Run(1.1f);
		Assert.Equal(1, Get(boss, "numofSpeech"));
		Assert.True(Shown(boss, "panelDial_1") && Shown(boss, "skipImage"));
		Tap("Jump");
		Assert.False(Shown(boss, "panelDial_1"));
		EngineHost.Run(1.1f);
		Assert.True(Shown(boss, "panelDial_2"));
		// Fire3 from panel 2 skips the rest of the talk. One more countdown brings numofSpeech to
		// fightStep (5 for winter, 3 for the others) and frees the hero.
		Tap("Fire3");
		Assert.False(Shown(boss, "panelDial_2"));
		EngineHost.Run(1.1f);

		Assert.Equal(fightStep, Get(boss, "numofSpeech"));
		Assert.False(hero.notfree);
		Assert.False(Shown(boss, "skipImage"));
		Assert.Equal(1, Get(bossScr, stateField));
		// The boss animator's state integer is expected to follow the script's state of 1.
		Assert.Equal(1, EngineHost.Integer(bossAnim, "state"));
		AssertStageSet(boss, 60);
		Assert.Empty(EngineHost.Errors);
	}

	// Talks through to the fight: the first panel, then Fire3 and the countdown.
	void SkipToFight()
	{
		// Runs the first frame, waits out the countdown to panel 1, skips with Fire3, and waits
		// out the countdown to the fight.
		EngineHost.Frame();
		EngineHost.Run(1.1f);
		Tap("Fire3");
		EngineHost.Run(1.1f);
	}

	[Fact]
	public void WinterFightTiltsPlatformsAndTheSecondTalkEndsInTheOutro()
	{
		BuildWorld(typeof(E_Winter), 6);
		E_Stage_Boss boss = (E_Stage_Boss)BossStage(typeof(E_Stage_Boss), typeof(Tez), "tezScr", 0);
		// The second trigger points from the boss stage back to itself with n 7, which Trigger
		// writes into stage6.
		MonoBehaviour stop = Trigger(typeof(E_Stop_Trigger), boss, boss, 7, 10);
		Wire(world);
		SkipToFight();
		Assert.Equal(5, boss.numofSpeech);
		// The fight start tilts the two platforms by -17 and +17 degrees, read back through
		// eulerAngles as 343 and 17.
		Assert.Equal(343f, boss.rotPlat1.transform.rotation.eulerAngles.z, 3);
		Assert.Equal(17f, boss.rotPlat2.transform.rotation.eulerAngles.z, 3);
		Assert.True(boss.par1.isPlaying && boss.par2.isPlaying && boss.flakes1.isPlaying && boss.flakes2.isPlaying);
		Assert.Contains(new KeyValuePair<AudioClip, float>(aud.endplatform, 0.7f), EngineHost.Played(aud.other));
		// Step 5 has no panel: Jump in the fight does nothing.
		Tap("Jump");
		EngineHost.Run(1.1f);
		Assert.Equal(5, boss.numofSpeech);

		// Walking into the second trigger reopens the talk at step 6 with panel 5, and the hero
		// stops walking.
		WalkInto(boss, boss, stop);
		Assert.Equal(6, boss.numofSpeech);
		Assert.True(On(boss.panelDial_5) && On(boss.skipImage));
		Assert.False(hero.movin);
		Tap("Fire3");
		Assert.False(On(boss.panelDial_5));
		EngineHost.Run(1.1f);
		Assert.Equal(7, boss.numofSpeech);
		// Skipping the outro leaves numofSpeech at 7 and the Tez animator's state at 5.
		Assert.Equal(5, EngineHost.Integer(boss.animTez, "state"));
		Assert.False(On(boss.skipImage));

		// R resets the talk to step 0 and the first platform to no rotation.
		EngineHost.Press(KeyCode.R);
		EngineHost.Frame();
		Assert.Equal(0, boss.numofSpeech);
		Assert.Equal(Quaternion.identity, boss.rotPlat1.transform.rotation);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void HellTalkGoesOnAfterTheFightThroughMaisToTheEnd()
	{
		BuildWorld(typeof(F_Hell), 6);
		F_Stage_Boss boss = (F_Stage_Boss)BossStage(typeof(F_Stage_Boss), typeof(AhPuch), "ahScr", 0);
		MonoBehaviour stop = Trigger(typeof(F_Stop_Trigger), boss, boss, 7, 10);
		// Mais is added on the boss stage's mais object and pointed back at the stage, so that
		// NewDi can resume the talk.
		Mais mais = Add<Mais>(boss.mais);
		mais.scr = boss;
		Wire(world);
		SkipToFight();
		Assert.Equal(3, boss.numofSpeech);
		Assert.Equal(4f, hero.cameraScript.yshift);
		// Refused: the skip button in the fight neither talks on nor leaves.
		boss.SkipDialog();
		EngineHost.Run(1.1f);
		Assert.Equal(3, boss.numofSpeech);

		WalkInto(boss, boss, stop);
		Assert.True(On(boss.panelDial_3) && On(boss.blabla));
		Assert.Equal(-6f, hero.cameraScript.xshift);
		Assert.Equal(5f, hero.cameraScript.yshift);
		Assert.Equal(-1f, hero.transform.localScale.x);
		Tap("Jump");
		EngineHost.Run(1.1f);
		Assert.True(On(boss.panelDial_4));
		Tap("Jump");
		EngineHost.Run(1.1f);
		// After panel 4 the mais object shows and blabla hides. The next Jump takes the talk to
		// step 6, where it waits.
		Assert.True(On(boss.mais));
		Assert.False(On(boss.blabla));
		Tap("Jump");
		EngineHost.Run(1.1f);
		Assert.Equal(6, boss.numofSpeech);

		// NewDi resumes the talk at panel 5, and two more panels bring numofSpeech to 9 and the
		// end panel.
		mais.NewDi();
		Assert.True(On(boss.panelDial_5));
		Tap("Jump");
		EngineHost.Run(1.1f);
		Assert.True(On(boss.panelDial_6));
		Tap("Jump");
		EngineHost.Run(1.1f);
		Assert.Equal(9, boss.numofSpeech);
		Assert.True(boss.end && On(boss.panelEnd));
		Assert.Equal("Flowers", EngineHost.State(boss.anim));
		Assert.Empty(EngineHost.Scenes);
		// Issue 18, find 2: the skip button shows again at the end, and Fire3 leaves the level.
		Tap("Fire3");
		// Fire3 at the end loads scene 0, the only scene loaded in this test.
		Assert.Equal(new[] { 0 }, EngineHost.Scenes);
		Assert.Empty(EngineHost.Errors);
	}
}
