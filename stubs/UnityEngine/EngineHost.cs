// Stand-in for the Unity engine: the host's part, for the example and the tests only. It builds a scene's objects from
// code, sends frames, input, contacts, clicks and animation events, and reads what the scripts left behind.
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static void Reset()
		{
			Engine.Reset();
			Input.Reset();
			PlayerPrefs.ints.Clear();
			SceneManager.requests.Clear();
			SceneManager.loading.Clear();
			Application.quit = false;
			Cursor.shown = true;
			Random.generator = new System.Random(0);
		}

		// Scene building: objects wait, as in a scene file, until Load or the next frame wakes them.
		public static GameObject Create(string name, GameObject parent = null) { return Engine.Create(name, parent); }

		public static T Add<T>(GameObject go) where T : Component { return Engine.AddComponent<T>(go); }

		public static T Asset<T>(string name) where T : Object
		{
			T asset = (T)System.Activator.CreateInstance(typeof(T), true);
			asset.name = name;
			return asset;
		}

		public static void Box(Collider2D collider, Vector2 size, Vector2 offset)
		{
			collider.size = size;
			collider.offset = offset;
		}

		public static void Circle(CircleCollider2D collider, float radius) { collider.radius = radius; }

		// Engine calls: Awake and OnEnable of what waits, then frames of dt seconds.
		public static void Load() { Engine.LoadPending(); }

		public static void Frame(float dt = 0.02f) { Engine.Step(dt); }

		public static void Run(float seconds, float dt = 0.02f)
		{
			for (float t = 0f; t < seconds - 1E-4f; t += dt) Engine.Step(dt);
		}

		public static void Trigger(GameObject target, GameObject other, string phase = "Enter")
		{
			Engine.Send(target, "OnTrigger" + phase + "2D", other.GetComponent<Collider2D>());
		}

		public static void Collide(GameObject target, GameObject other, string phase = "Enter")
		{
			Engine.Send(target, "OnCollision" + phase + "2D", new Collision2D { other = other });
		}

		// Clicks: "Down", "Up", "Enter", "Exit" on the object's collider.
		public static void Mouse(GameObject target, string evt) { Engine.Send(target, "OnMouse" + evt, null); }

		// An animation event, or another message, by name.
		public static void Send(GameObject target, string method, object arg = null) { Engine.Send(target, method, arg); }

		public static void Axis(string name, float value) { Input.axes[name] = value; }

		public static void Press(string button)
		{
			Input.buttons.Add(button);
			Input.buttonsDown.Add(button);
		}

		public static void Release(string button) { Input.buttons.Remove(button); }

		public static void Press(KeyCode key) { Input.keysDown.Add(key); }

		public static void MouseButton(int button, bool held, Vector3 position)
		{
			if (held && !Input.mouse[button]) Input.mouseDown[button] = true;
			Input.mouse[button] = held;
			Input.mousePoint = position;
		}

		public static void Seed(int seed) { Random.generator = new System.Random(seed); }

		// What the scripts left behind.
		public static List<int> Scenes { get { return SceneManager.requests; } }
		public static bool QuitRequested { get { return Application.quit; } }
		public static List<string> Errors { get { return Engine.errors; } }
		public static float TimeScale { get { return Engine.timeScale; } }
		public static string Name(Object o) { return o.name; }
		public static bool ActiveSelf(GameObject go) { return go.activeSelf; }
		public static bool Enabled(Behaviour b) { return b.isEnabled; }
		public static bool Enabled(Renderer r) { return r.isEnabled; }
		public static string Text(Text t) { return t.value; }
		public static bool Interactable(Selectable s) { return s.isInteractable; }
		public static int Integer(Animator a, string name) { return a.GetInteger(name); }
		public static string State(Animator a) { return a.state; }
		public static bool Playing(AudioSource s) { return s.playing; }
		public static bool Loop(AudioSource s) { return s.loopValue; }
		public static List<KeyValuePair<AudioClip, float>> Played(AudioSource s) { return s.played; }
		public static float Gravity(Rigidbody2D rb) { return rb.gravity; }
		public static bool IsTrigger(Collider2D c) { return c.trigger; }

		// The live objects of a name, e.g. "rocket(Clone)" for what a script cloned from a template named "rocket".
		public static List<GameObject> Objects(string name) { return Engine.objects.FindAll(o => o.name == name); }
	}
}
