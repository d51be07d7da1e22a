// The game's start without the engine: a console host that does the engine's part for the chapter menu (scene 0)
// and one level (scene 2), built from code as the scenes would be, and prints what the scripts did at each step.
using System;
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;

/// <summary>
/// Runs the chapter menu until scene 2 is requested, then simulates the scene load, builds the
/// level in code and plays it step by step, printing the state after each step.
/// </summary>
static class Program
{
	static GGMovement hero;
	static Flag flag;
	static Camera2DFollow cam;
	/// <summary>
	/// These are the level's five audio sources. heard[i] counts the entries of sources[i] that
	/// were already printed, so Print lists only the sounds played since the previous call.
	/// </summary>
	static AudioSource[] sources = new AudioSource[0];
	static int[] heard = new int[5];

	/// <summary>
	/// The new object is not loaded yet, so the behaviour's Awake waits for the next frame or for
	/// Load.
	/// </summary>
	static T Make<T>(string name, GameObject parent = null) where T : MonoBehaviour
	{
		return EngineHost.Add<T>(EngineHost.Create(name, parent));
	}

	/// <summary>
	/// Creates a bare transform that serves only as a position marker.
	/// </summary>
	static Transform Marker(string name, float x, float y)
	{
		Transform t = EngineHost.Create(name).transform;
		t.position = new Vector3(x, y, 0);
		return t;
	}

	/// <summary>
	/// Stage n spans x from n*100 to n*100+100 and y from 0 to 10, and the hero starts at x
	/// n*100+5. For stage 1 that is x 100 to 200 with the start at 105.
	/// </summary>
	static Stage MakeStage(int number, MainLevel main)
	{
		Stage stage = Make<Stage>("Stage " + number);
		stage.stage = number;
		stage.mainscr = main;
		stage.ggIndian = hero.gameObject;
		stage.animatorGG = hero.anim;
		stage.ggmove = hero;
		stage.camscript = cam;
		// One marker on each side serves as both the camera limit and the hero limit.
		stage.camXmin = stage.ggXmin = stage.camYmin = Marker("left", number * 100, 0);
		stage.camXmax = stage.ggXmax = stage.camYmax = Marker("right", number * 100 + 100, 10);
		stage.ggStartPos = Marker("start", number * 100 + 5, 0);
		stage.box = EngineHost.Create("box", stage.gameObject);
		stage.nonHint = true;
		stage.camDamping = 0.3f;
		// The stage is made inactive before wiring, so it wakes only when something activates it.
		// Wire then gives each engine-typed public field that is still empty a fresh object of its
		// own.
		stage.gameObject.SetActive(false);
		return EngineHost.Wire(stage);
	}

	static void Print(string step)
	{
		// Builds the names of the clips played since the last Print, source by source. heard is
		// updated only after this, so each sound is listed once.
		string sounds = string.Join(",", sources.SelectMany((s, i) => EngineHost.Played(s).Skip(heard[i])).Select(p => EngineHost.Name(p.Key)));
		heard = sources.Select(s => EngineHost.Played(s).Count).ToArray();
		Vector3 p = hero.transform.position, c = cam.transform.position;
		Vector2 v = hero.rigidbody2D.velocity;
		// Scene -1 means no scene has been requested yet.
		Console.WriteLine($"{step,-26} scene {(EngineHost.Scenes.Count > 0 ? EngineHost.Scenes.Last() : -1)} hero ({p.x:0.##}, {p.y:0.##}) "
			+ $"v ({v.x:0.##}, {v.y:0.##}) state {hero.anim.GetFloat("state")} camera ({c.x:0.##}, {c.y:0.##}) flag {flag.curcoins}/{flag.curenemies} "
			+ $"ready {flag.ready} sounds [{sounds}] ads {Appodeal.Requests.Count}");
	}

	/// <summary>
	/// Returns 1 if scene 2 is not requested within the frame limit, or if any script error was
	/// logged; otherwise it returns 0.
	/// </summary>
	static int Main()
	{
		// Clears the engine objects, input, PlayerPrefs and scene requests, and seeds Random with
		// 0, so every run behaves the same.
		EngineHost.Reset();

		// Scene 0: the chapter menu and the button of level 1, stage 0.
		MenuManager menu = EngineHost.Wire(Make<MenuManager>("MenuManager"));
		MenuButtonLevel button = Make<MenuButtonLevel>("Level 1-0");
		button.lev = 1;
		button.scr = menu;
		EngineHost.Wire(button);
		// This first frame wakes and starts the menu objects. Before it, OnMouseDown would reach
		// no behaviour, because messages go only to loaded, awoken ones.
		EngineHost.Frame();
		EngineHost.Mouse(button.gameObject, "Down");
		int frames = 0;
		while (!EngineHost.Scenes.Contains(2) && frames++ < 200) EngineHost.Frame();
		Console.WriteLine($"menu: level button clicked, fade on, scene {string.Join(",", EngineHost.Scenes)} requested after {frames} frames");
		if (!EngineHost.Scenes.Contains(2)) return 1;

		// Scene 2: the sound hub, the camera, the hero, the level with two stages, a coin, the flag and a stop trigger.
		EngineHost.Unload();
		Aud aud = Make<Aud>("Aud");
		aud.music = EngineHost.Add<AudioSource>(EngineHost.Create("music", aud.gameObject));
		aud.pause = EngineHost.Add<AudioSource>(EngineHost.Create("pause", aud.gameObject));
		aud.gg = EngineHost.Add<AudioSource>(EngineHost.Create("gg", aud.gameObject));
		aud.enemy = EngineHost.Add<AudioSource>(EngineHost.Create("enemy", aud.gameObject));
		aud.other = EngineHost.Add<AudioSource>(EngineHost.Create("other", aud.gameObject));
		EngineHost.Wire(aud);
		sources = new[] { aud.music, aud.pause, aud.gg, aud.enemy, aud.other };

		GameObject camera = EngineHost.Create("Main Camera");
		// The tag lets Camera.main find this camera.
		camera.tag = "MainCamera";
		EngineHost.Add<Camera>(camera);
		// Camera is added before Camera2DFollow, so Camera2DFollow's Awake on the next frame finds
		// it.
		cam = EngineHost.Add<Camera2DFollow>(camera);

		hero = Make<GGMovement>("Hero");
		hero.gameObject.tag = "Player";
		EngineHost.Add<BoxCollider2D>(hero.gameObject);
		hero.rigidbody2D = EngineHost.Add<Rigidbody2D>(hero.gameObject);
		hero.anim = EngineHost.Add<Animator>(hero.gameObject);
		hero.scrad = EngineHost.Add<ADhunahpu>(hero.gameObject);
		hero.groundCheck = EngineHost.Create("groundCheck", hero.gameObject).transform;
		hero.groundCheck.localPosition = new Vector3(0, -1, 0);
		// This mask is bit 8 (256), matching the ground's layer 8 set below.
		hero.whatIsGround = 1 << 8;
		hero.cameraScript = cam;
		hero.jumpForce = 800;
		hero.deadfallspeed = -60;
		// Wire fills goTotem with a new object like any other empty field. Setting it back to null
		// leaves the hero without one.
		EngineHost.Wire(hero).goTotem = null;
		cam.target = hero.transform;
		GameObject ground = EngineHost.Create("Ground");
		ground.layer = 8;
		// The 200 by 1 box centred at (100, -1.5) spans x 0 to 200 and y -2 to -1. With the hero
		// at y 0, its groundCheck at y -1 lies on the box's top edge.
		ground.transform.position = new Vector3(100, -1.5f, 0);
		EngineHost.Box(EngineHost.Add<BoxCollider2D>(ground), new Vector2(200, 1), new Vector2(0, 0));

		LevelManager levels = EngineHost.Wire(Make<LevelManager>("LevelManager"));
		MainLevel main = Make<MainLevel>("Level 1", levels.gameObject);
		// Level 1 starts inactive, so it and its scripts stay asleep until activated.
		main.gameObject.SetActive(false);
		levels.lev1 = main;
		main.scrGG = hero;
		main.scrUI = EngineHost.Wire(Make<UIscript>("UI"));
		main.scripts = new[] { MakeStage(0, main), MakeStage(1, main) };
		main.stages = main.scripts.Select(s => s.gameObject).ToArray();
		EngineHost.Wire(main);

		// The coin is a child of stage 0's box, so it is active only while stage 0 is.
		Coins coin = Make<Coins>("Coin", main.scripts[0].box);
		coin.transform.position = new Vector3(30, 0, 0);
		flag = Make<Flag>("Flag", main.stages[0]);
		flag.transform.position = new Vector3(90, 0, 0);
		flag.coins = 1;
		flag.nextStage = main.stages[1];
		flag.ggscr = hero;
		flag.camscr = cam;
		flag.ggGo = 1;
		flag.dampCat = 0.3f;
		// The coin and stage 0 share this one flag.
		coin.flagscr = main.scripts[0].flagscr = EngineHost.Wire(flag);
		main.scripts[1].flagscr = EngineHost.Wire(Make<Flag>("Flag", main.stages[1]));
		EngineHost.Wire(coin);
		StopTrig stop = Make<StopTrig>("StopTrig", main.stages[1]);
		stop.ggmove = hero;
		stop.stage = main.scripts[1];
		stop.previousStage = main.stages[0];
		EngineHost.Wire(stop);

		// Play.
		EngineHost.Frame();
		Print("level loaded");
		hero.SetMovePozitive();
		// Running 0.5 s steps 25 frames of 0.02 s.
		EngineHost.Run(0.5f);
		Print("runs right");
		hero.Jumping();
		Print("jumps");
		// The hero is placed by hand and the contact is sent directly. Trigger needs the hero's
		// BoxCollider2D and throws without one.
		hero.transform.position = coin.transform.position;
		EngineHost.Trigger(coin.gameObject, hero.gameObject);
		EngineHost.Run(0.2f);
		Print("takes the coin");
		hero.transform.position = flag.transform.position;
		EngineHost.Trigger(flag.gameObject, hero.gameObject);
		EngineHost.Run(0.5f);
		Print("enters the flag");
		hero.transform.position = new Vector3(105, 0, 0);
		EngineHost.Trigger(stop.gameObject, hero.gameObject);
		EngineHost.Run(0.5f);
		Print("reaches the next stage");
		return EngineHost.Errors.Count == 0 ? 0 : 1;
	}
}
