/*
 * Scene tests for the tutorial's first two stages. BuildWorld creates the hero, the flowers world
 * at a given stage, a one-coin flag and a stop trigger at x 5 tied to a stop-trigger stage number.
 * BuildStage1 and BuildStage2 add their stage, wire everything and load. Arrive fires the
 * trigger's Stay event for the hero reaching it, and AssertWalking checks that the hero is held
 * and walking in the given direction.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J17, J18: the tutorial world's first two stages (A_Flowers_Tutor, A_Stage_1, A_Stage_2, StopCutTrigger, CamSozeDecrease).</summary>
public class TutorialTests : SceneTest
{
	GGMovement gg;
	A_Flowers_Tutor world;
	StopCutTrigger trig;
	Flag flag;

	void BuildWorld(int stage, int stopTrig)
	{
		BuildAud();
		gg = BuildHero();
		world = New<A_Flowers_Tutor>("Flowers");
		world.stage = stage;
		flag = New<Flag>("Flag");
		// One coin lets a single MinusCoin ready the flag in lesson 5.
		flag.coins = 1;
		flag.ggGo = 1;
		flag.ggscr = gg;
		flag.camscr = gg.cameraScript;
		Wire(flag);
		trig = New<StopCutTrigger>("StopTrigger");
		trig.transform.position = new Vector3(5, 0, 0);
		trig.ggmove = gg;
		trig.camscript = gg.cameraScript;
		trig.stageOFSTOPTRIG = stopTrig;
	}

	A_Stage_1 BuildStage1()
	{
		BuildWorld(1, 1);
		A_Stage_1 s = Add<A_Stage_1>(world.stage_1 = Obj("stage_1", world.gameObject));
		world.scr1 = trig.stage1 = s;
		s.ggindian = gg.gameObject;
		s.ggmove = gg;
		s.animatorGG = gg.anim;
		s.camscript = gg.cameraScript;
		s.flagscr = flag;
		// Both trigger fields of the stage point at the same stop trigger.
		s.stopTrigger = s.stoptrigger = trig.gameObject;
		s.ggStartPos = new Vector2(-10, 0);
		s.ggXmin = s.ggXmin_tutor2 = -20;
		s.ggXmax = s.ggXmax_tutor2 = 20;
		CamSozeDecrease zoom = s.camsizescr = Add<CamSozeDecrease>(gg.cameraScript.gameObject);
		zoom.cam = gg.cameraScript.GetComponent<Camera>();
		zoom.a_Flower = world;
		zoom.worldFlowers = world.gameObject;
		Wire(world);
		Wire(trig);
		Wire(s);
		EngineHost.Load();
		EngineHost.Frame();
		return s;
	}

	void Arrive() => EngineHost.Trigger(trig.gameObject, gg.gameObject, "Stay");

	void AssertWalking(int goright = 1)
	{
		Assert.True(gg.notfree && gg.movin);
		Assert.Equal(goright, gg.goright);
	}

	[Fact]
	public void LessonsTickFromInputAndHeroWalksOnToEachLesson()
	{
		A_Stage_1 s = BuildStage1();
		Camera cam = s.camsizescr.cam;
		Assert.Equal(new Vector3(-10, 0, 0), gg.transform.position);
		AssertWalking();
		// The hero starts at ggStartPos walking right, and the camera zoom starts just under 14.
		Assert.InRange(cam.orthographicSize, 13.9f, 13.99f);

		Arrive();
		Assert.Equal(1, s.tutnum);
		Assert.True(s.panel_1.activeInHierarchy && s.uiKusaam.activeInHierarchy && s.skipImage.activeInHierarchy);
		// The first arrival opens lesson 1, shows its panels, frees the hero and turns off the
		// camera's cat flag.
		Assert.False(gg.notfree || gg.movin || gg.cameraScript.cat);

		// Each input ticks one move: right axis for run, Jump, Fire2 for slide and Fire1 for hit.
		// The hero stays free until all four are ticked, then walks on about 1 second later.
		EngineHost.Axis("Horizontal", 1);
		EngineHost.Frame();
		EngineHost.Axis("Horizontal", 0);
		Tap("Jump");
		Tap("Fire2");
		Assert.False(s.hitYes.activeInHierarchy || gg.notfree);
		Tap("Fire1");
		Assert.True(s.runYes.activeInHierarchy && s.jumpYes.activeInHierarchy && s.slideYes.activeInHierarchy && s.hitYes.activeInHierarchy);
		Assert.False(s.runNo.activeInHierarchy || s.jumpNo.activeInHierarchy || s.slideNo.activeInHierarchy || s.hitNo.activeInHierarchy);
		EngineHost.Run(0.9f);
		Assert.False(gg.notfree);
		EngineHost.Run(0.2f);
		AssertWalking();

		GameObject[] foes = { s.smallInd, s.shooterInd, s.bigInd };
		GameObject[] ticks = { s.spearYes, s.tomYes, s.bigYes };
		// Lessons 2 to 4 each show a foe and a weapon on arrival. Hiding the foe with the hero at
		// x 8 ticks the lesson and walks him left.
		for (int lesson = 0; lesson < 3; lesson++)
		{
			Arrive();
			Assert.Equal(lesson + 2, s.tutnum);
			Assert.True(foes[lesson].activeInHierarchy);
			EngineHost.Frame();
			Assert.True(s.weap.activeInHierarchy);
			Assert.False(gg.notfree);
			foes[lesson].SetActive(false);
			gg.transform.position = new Vector3(8, 0, 0);
			EngineHost.Frame();
			Assert.True(ticks[lesson].activeInHierarchy);
			AssertWalking(-1);
		}
		// After the three fights the weapon in hand is the club.
		Assert.Equal(s.clubPref, s.weap);

		Arrive();
		// Lesson 5 shows the coin and platforms. Spending the coin readies the flag and ticks the
		// lesson. 1.1 seconds later the panel closes and Teel hides, and 1.2 seconds after that
		// the zoom is 7.
		Assert.Equal(5, s.tutnum);
		Assert.True(s.panel_5.activeInHierarchy && s.coin1.activeInHierarchy && s.allPlat.activeInHierarchy);
		Assert.False(s.panel_4.activeInHierarchy || s.clubPref.activeInHierarchy);
		flag.MinusCoin();
		Assert.True(flag.ready);
		EngineHost.Frame();
		Assert.True(s.allYes.activeInHierarchy);
		EngineHost.Run(1.1f);
		Assert.False(s.panel_5.activeInHierarchy || s.skipImage.activeInHierarchy);
		Assert.True(s.animatorTeelKus.GetBool("Hide"));
		EngineHost.Run(1.2f);
		Assert.Equal(7f, cam.orthographicSize);
		Assert.Equal(new Vector3(1, 1, 1), cam.transform.localScale);

		// R restarts stage 1 with everything reset and the zoom back near 14.
		EngineHost.Press(KeyCode.R);
		EngineHost.Frame();
		Assert.Equal(0, s.tutnum);
		Assert.Equal(new Vector3(-10, 0, 0), gg.transform.position);
		AssertWalking();
		Assert.False(s.allYes.activeInHierarchy || s.coin1.activeInHierarchy || flag.ready);
		Assert.Equal(14f, cam.orthographicSize, 0.1f);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Fire3SkipsOnlyWhileTheHeroIsFree()
	{
		A_Stage_1 s = BuildStage1();
		// While the hero is held, before any arrival, Fire3 does nothing. After arrival it skips
		// the whole tutorial: trigger and panels off, flag ready, hero walking right.
		Tap("Fire3");
		Assert.True(trig.gameObject.activeInHierarchy);
		Assert.False(flag.ready);

		Arrive();
		Tap("Fire3");
		Assert.Equal(0, s.tutnum);
		Assert.False(trig.gameObject.activeInHierarchy || s.panel_1.activeInHierarchy || s.skipImage.activeInHierarchy);
		Assert.True(flag.ready && s.animatorTeelKus.GetBool("Hide"));
		AssertWalking();
	}

	[Fact]
	public void JumpWhileSlidingAndSlideInTheAirAreNotTicked()
	{
		A_Stage_1 s = BuildStage1();
		Arrive();
		// A jump while sliding is not ticked, nor is a slide at y 10 in the air.
		gg.slide = true;
		gg.timer = 1;
		Tap("Jump");
		Assert.False(s.jumpYes.activeInHierarchy);
		gg.transform.position = new Vector3(-10, 10, 0);
		EngineHost.Frame();
		Tap("Fire2");
		Assert.False(s.slideYes.activeInHierarchy);
	}

	[Fact]
	public void DeathInTheBigLessonDoesNotFinishIt()
	{
		A_Stage_1 s = BuildStage1();
		for (int i = 0; i < 4; i++)
		{
			// Resetting the hero to walking before each arrival runs four lessons and reaches the
			// big one. Dying there with its foe hidden does not tick it.
			gg.notfree = gg.movin = true;
			Arrive();
		}
		Assert.Equal(4, s.tutnum);
		gg.dead = true;
		s.bigInd.SetActive(false);
		EngineHost.Frame();
		Assert.False(s.bigYes.activeInHierarchy || gg.notfree);
	}

	A_Stage_2 BuildStage2()
	{
		BuildWorld(0, 2);
		A_Stage_2 s = Add<A_Stage_2>(world.stage_2 = Obj("stage_2", world.gameObject));
		world.scr2 = trig.stage2 = s;
		s.mainscr = world;
		s.ggIndian = gg.gameObject;
		s.ggmove = gg;
		s.animatorGG = gg.anim;
		s.camscript = gg.cameraScript;
		s.flagscr = flag;
		s.timer = 1;
		s.camXmin = -5;
		s.camXmax = 30;
		s.ggXmin = -20;
		s.ggXmax = 40;
		Wire(world);
		trig.previousStage = world.stage_1;
		Wire(trig);
		Wire(s);
		// Stage 2's dialogue panels and skip image start hidden. Then the world is set to stage 1,
		// the hero is put at the trigger and NextStage plus Arrive enter stage 2.
		foreach (GameObject panel in new[] { s.panelDial_1, s.panelDial_2, s.panelDial_3, s.panelDial_4, s.panelDial_5, s.panelDial_6, s.skipImage })
			panel.SetActive(false);
		EngineHost.Load();
		EngineHost.Frame();
		world.stage = 1;
		gg.transform.position = new Vector3(5, 0, 0);
		flag.NextStage();
		Arrive();
		return s;
	}

	[Fact]
	public void DialoguePanelsAdvanceOnJumpThenTheStageOpens()
	{
		A_Stage_2 s = BuildStage2();
		// On entry the previous stage and the box are hidden, the hero is held still, Teel is
		// shown in her Cat pose and the world stage is 2.
		Assert.False(trig.previousStage.activeInHierarchy || s.box.activeInHierarchy || gg.movin);
		Assert.True(gg.notfree && s.teel_kusaam.activeInHierarchy && s.animTeel.GetBool("Cat"));
		Assert.Equal(2, world.stage);
		Assert.Equal(new Vector3(5, 0, 0), gg.transform.position);

		Tap("Jump");
		// Jump and 1.1 seconds bring the first panel with the skip image. The panel does not close
		// on time alone.
		EngineHost.Run(1.1f);
		Assert.Equal(1, s.numofSpeech);
		Assert.True(s.panelDial_1.activeInHierarchy && s.skipImage.activeInHierarchy);
		EngineHost.Run(1.1f);
		Assert.True(s.panelDial_1.activeInHierarchy);

		GameObject[] panels = { s.panelDial_1, s.panelDial_2, s.panelDial_3, s.panelDial_4, s.panelDial_5, s.panelDial_6 };
		// Each panel closes on a Jump, and a second Jump brings the next one 1.1 seconds later.
		for (int i = 0; i < 6; i++)
		{
			Assert.True(panels[i].activeInHierarchy);
			Tap("Jump");
			Assert.False(panels[i].activeInHierarchy);
			Tap("Jump");
			EngineHost.Run(1.1f);
		}
		// After six panels numofSpeech is 7. Teel and the skip image hide, the box opens, the hero
		// is free, the camera limit is 30 and the hero's min x is -20.
		Assert.Equal(7, s.numofSpeech);
		Assert.False(s.animTeel.GetBool("Cat") || s.teel_kusaam.activeInHierarchy || s.skipImage.activeInHierarchy);
		Assert.True(s.box.activeInHierarchy);
		Assert.False(gg.notfree || gg.cameraScript.cat);
		Assert.Equal(30f, gg.cameraScript.limXmax);
		Assert.Equal(-20f, gg.minX);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Fire3SkipsTheDialogueOnceTheSkipImageShows()
	{
		A_Stage_2 s = BuildStage2();
		Tap("Fire3");
		EngineHost.Run(1.1f);
		Assert.Equal(1, s.numofSpeech);

		// Once the skip image shows, Fire3 jumps numofSpeech from 1 to 6 and closes the panel. The
		// stage opens 1.1 seconds later at 7.
		Tap("Fire3");
		Assert.Equal(6, s.numofSpeech);
		Assert.False(s.panelDial_1.activeInHierarchy);
		EngineHost.Run(1.1f);
		Assert.Equal(7, s.numofSpeech);
		Assert.True(s.box.activeInHierarchy);
		Assert.False(gg.notfree);
	}
}
