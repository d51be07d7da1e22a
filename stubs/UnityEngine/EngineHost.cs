// Stand-in for the Unity engine: the host's part, for the example and the tests only. It builds a scene's objects from
// code, sends frames, input, contacts, clicks and animation events, and reads what the scripts left behind.
using System.Collections.Generic;
using System.Reflection;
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

		// A scene load: every object of the scene before is destroyed; statics and PlayerPrefs stay.
		public static void Unload()
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.transform.parentT == null) Engine.DestroyNow(go);
			Engine.destroys.Clear();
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

		// Wires what a scene would: each public field of the script still empty that holds a GameObject, a Transform, an
		// asset or an engine component gets a new object of its own, named after the field. Game scripts are left alone.
		public static T Wire<T>(T script) where T : MonoBehaviour
		{
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (!Object.IsNull(f.GetValue(script) as Object)) continue;
				System.Type type = f.FieldType;
				if (type == typeof(GameObject)) f.SetValue(script, Create(f.Name));
				else if (type == typeof(Transform)) f.SetValue(script, Create(f.Name).transform);
				else if (type == typeof(AudioClip) || type == typeof(Sprite)) f.SetValue(script, Make("Asset", type, f.Name));
				else if (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(Engine).Assembly)
					f.SetValue(script, Make("Add", type, Create(f.Name)));
			}
			return script;
		}

		static object Make(string method, System.Type type, object arg)
		{
			return typeof(EngineHost).GetMethod(method).MakeGenericMethod(type).Invoke(null, new[] { arg });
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
			Collider2D collider = other.GetComponent<Collider2D>();
			if (collider == null) throw new System.ArgumentException(other.name + " has no Collider2D to touch with");
			Engine.Send(target, "OnTrigger" + phase + "2D", collider);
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
		public static Vector2 TextureOffset(Renderer r) { return r.material.offset; }
		public static bool Kinematic(Rigidbody2D rb) { return rb.kinematic; }
		// The live objects of a name, e.g. "rocket(Clone)" for what a script cloned from a template named "rocket".
		public static List<GameObject> Named(string name) { return Engine.objects.FindAll(o => o.name == name); }
	}
}
