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

	protected static T Add<T>(GameObject go) where T : Component => EngineHost.Add<T>(go);

	protected static T New<T>(string name, GameObject parent = null) where T : Component => Add<T>(Obj(name, parent));

	protected static T Asset<T>(string name) where T : Object => EngineHost.Asset<T>(name);

	/// <summary>
	/// Wires what the scene would: every public field of the script still null that holds a GameObject, a Transform,
	/// an asset or an engine component gets an object of its own, named after the field. Game scripts are left to the test.
	/// </summary>
	protected static T Wire<T>(T script) where T : MonoBehaviour
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.GetValue(script) is Object o && o) continue;
			Type type = f.FieldType;
			object value = null;
			if (type == typeof(GameObject)) value = Obj(f.Name);
			else if (type == typeof(Transform)) value = Obj(f.Name).transform;
			else if (type == typeof(AudioClip) || type == typeof(Sprite)) value = Make("Asset", type, f.Name);
			else if (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(Object).Assembly) value = Make("Add", type, Obj(f.Name));
			if (value != null) f.SetValue(script, value);
		}
		return script;
	}

	static object Make(string method, Type type, object arg) =>
		typeof(EngineHost).GetMethod(method).MakeGenericMethod(type).Invoke(null, new[] { arg });

	/// <summary>The sound hub with its five sources and every clip wired.</summary>
	protected static Aud BuildAud()
	{
		GameObject go = Obj("Aud");
		Aud aud = Add<Aud>(go);
		foreach (string s in new[] { "music", "pause", "gg", "enemy", "other" })
			typeof(Aud).GetField(s).SetValue(aud, Add<AudioSource>(Obj(s, go)));
		return Wire(aud);
	}

	protected static List<AudioClip> Clips(AudioSource s) => EngineHost.Played(s).Select(p => p.Key).ToList();
}
