// Stand-in for the Unity engine: time, input, saved settings, cursor and scene requests. The host sets input and reads
// the requests through EngineHost.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float fixedDeltaTime { get { return Engine.FixedDelta; } }
		public static float time { get { return Engine.time; } }
		public static float timeScale { set { Engine.timeScale = value; } }
	}

	public enum KeyCode { R = 114, KeypadEnter = 271, JoystickButton4 = 334 }

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly bool[] mouse = new bool[3];
		internal static readonly bool[] mouseDown = new bool[3];
		internal static Vector3 mousePoint;

		public static Vector3 mousePosition { get { return mousePoint; } }

		public static float GetAxis(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }

		internal static void EndFrame()
		{
			buttonsDown.Clear();
			keysDown.Clear();
			System.Array.Clear(mouseDown, 0, mouseDown.Length);
		}

		internal static void Reset()
		{
			EndFrame();
			axes.Clear();
			buttons.Clear();
			System.Array.Clear(mouse, 0, mouse.Length);
			mousePoint = new Vector3();
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int v;
			return ints.TryGetValue(key, out v) ? v : 0;
		}

		public static void SetInt(string key, int value) { ints[key] = value; }
		/// <summary>
		/// Save does nothing in this stub, and values live only in the static dictionary for the
		/// life of the process, unlike Unity, which writes the preferences to disk.
		/// </summary>
		public static void Save() { }
	}

	public static class Cursor
	{
		internal static bool shown = true;

		public static bool visible { get { return shown; } set { shown = value; } }
	}

	public static class Application
	{
		internal static bool quit;

		public static void LoadLevel(int index) { SceneManagement.SceneManager.requests.Add(index); }
		public static void Quit() { quit = true; }
	}

	public class AsyncOperation
	{
		internal AsyncOperation() { }

		internal int scene;
		internal int frame;
		internal bool allow = true;
		internal bool done;

		public bool allowSceneActivation
		{
			set
			{
				allow = value;
				if (value && !done)
				{
					done = true;
					SceneManagement.SceneManager.requests.Add(scene);
				}
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static readonly List<int> requests = new List<int>();
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

		public static void LoadScene(int sceneBuildIndex) { requests.Add(sceneBuildIndex); }

		// The load completes at the end of the next frame, unless the caller holds its activation back.
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			AsyncOperation op = new AsyncOperation { scene = sceneBuildIndex, frame = Engine.frame };
			loading.Add(op);
			return op;
		}

		internal static void EndFrame()
		{
			foreach (AsyncOperation op in loading.ToArray())
				if (op.allow && op.frame < Engine.frame)
				{
					loading.Remove(op);
					op.allowSceneActivation = true;
				}
		}
	}
}
