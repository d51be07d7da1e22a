using System.Reflection;
using AppodealAds.Unity.Api;
using UnityEngine;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests;

/// <summary>
/// Base of every test: a reset engine and fresh game statics, as in a new process, and the scene-building helpers.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		EngineHost.Reset();
		Appodeal.Requests.Clear();
		foreach (Type t in typeof(Aud).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly && !t.IsGenericTypeDefinition)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
	}

	protected static GameObject Obj(string name, GameObject parent = null) => EngineHost.Create(name, parent);

	protected static GameObject Obj(string name, float x, float y, GameObject parent = null)
	{
		GameObject go = EngineHost.Create(name, parent);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>An object named after its tag, on a layer, with a box collider to touch with.</summary>
	public static GameObject Tagged(string tag, int layer = 0)
	{
		GameObject go = EngineHost.Create(tag);
		go.tag = tag;
		go.layer = layer;
		EngineHost.Add<BoxCollider2D>(go);
		return go;
	}

	/// <summary>A button held for one frame.</summary>
	protected static void Tap(string button)
	{
		EngineHost.Press(button);
		EngineHost.Frame();
		EngineHost.Release(button);
	}

	protected static T Add<T>(GameObject go) where T : Component => EngineHost.Add<T>(go);

	protected static T New<T>(string name, GameObject parent = null) where T : Component => Add<T>(Obj(name, parent));

	protected static T Asset<T>(string name) where T : Object => EngineHost.Asset<T>(name);

	/// <summary>Wires what the scene would (EngineHost.Wire): fresh objects for the script's empty engine-typed fields.</summary>
	protected static T Wire<T>(T script) where T : MonoBehaviour => EngineHost.Wire(script);

	/// <summary>The sound hub with its five sources and every clip wired.</summary>
	protected static Aud BuildAud()
	{
		GameObject go = Obj("Aud");
		Aud aud = Add<Aud>(go);
		foreach (string s in new[] { "music", "pause", "gg", "enemy", "other" })
			typeof(Aud).GetField(s).SetValue(aud, Add<AudioSource>(Obj(s, go)));
		return Wire(aud);
	}

	/// <summary>The main camera with Camera2DFollow, following nothing until a target is wired.</summary>
	protected static Camera2DFollow BuildCamera(float x = 0, float y = 0)
	{
		GameObject go = Obj("Main Camera", x, y);
		go.tag = "MainCamera";
		Add<Camera>(go);
		Camera2DFollow follow = Add<Camera2DFollow>(go);
		follow.limXmin = follow.limYmin = -1000;
		follow.limXmax = follow.limYmax = 1000;
		return follow;
	}

	public const int GroundLayer = 8;

	/// <summary>
	/// The hero tagged "Player" at (x, y): GGMovement with its body, Animator, an ad script as scrad, every other
	/// reference wired, weaponPos a child before his hand, groundCheck one unit under him and a 40-unit ground box there
	/// on the whatIsGround layer, and the main camera following him.
	/// </summary>
	protected static GGMovement BuildHero(float x = 0, float y = 0)
	{
		GameObject go = Obj("Hero", x, y);
		go.tag = "Player";
		GGMovement gg = Add<GGMovement>(go);
		gg.rigidbody2D = Add<Rigidbody2D>(go);
		gg.anim = Add<Animator>(go);
		gg.scrad = Add<ADhunahpu>(go);
		Add<BoxCollider2D>(go);
		gg.groundCheck = Obj("groundCheck", x, y - 1, go).transform;
		gg.weaponPos = Obj("weaponPos", x + 1.2f, y + 0.6f, go).transform;
		gg.whatIsGround = 1 << GroundLayer;
		gg.minX = -1000;
		gg.maxX = 1000;
		gg.deadfallspeed = -60;
		gg.jumpForce = 800;
		gg.slidepower = 500;
		gg.slidetimer = 0.5f;
		gg.multSpeed = gg.multJump = gg.multSlide = 1.5f;
		gg.cameraScript = BuildCamera(x, y);
		gg.cameraScript.target = go.transform;
		GameObject ground = Obj("Ground", x, y - 1.5f);
		ground.layer = GroundLayer;
		EngineHost.Box(Add<BoxCollider2D>(ground), new Vector2(40, 1), new Vector2(0, 0));
		Wire(gg).goTotem = null;
		return gg;
	}

	protected static List<AudioClip> Clips(AudioSource s) => EngineHost.Played(s).Select(p => p.Key).ToList();
}
