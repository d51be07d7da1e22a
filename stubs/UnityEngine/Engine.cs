// Stand-in for the Unity engine: the engine's own loop (loading, messages, frames, coroutines, destroys, cloning).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal const float FixedDelta = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<string> errors = new List<string>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		internal static float time;
		internal static float deltaTime;
		internal static float timeScale = 1f;
		internal static int frame;

		internal static void Reset()
		{
			objects.Clear();
			destroys.Clear();
			routines.Clear();
			errors.Clear();
			time = 0f;
			deltaTime = 0f;
			timeScale = 1f;
			frame = 0;
		}

		internal static bool Live(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.isEnabled && mb.awoken && mb.owner.loaded && mb.owner.activeInHierarchy;
		}

		static MethodInfo Find(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (c.Name == name && c.GetParameters().Length <= 1) { m = c; break; }
			methods[key] = m;
			return m;
		}

		// Runs a message on one behaviour, with its one parameter if the script declares it; an exception is logged as the engine does.
		internal static object Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return null;
			try
			{
				return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				string message = mb.GetType().Name + "." + name + ": " + e.InnerException;
				errors.Add(message);
				Console.Error.WriteLine(message);
				return null;
			}
		}

		internal static void Send(GameObject go, string name, object arg)
		{
			foreach (Component c in new List<Component>(go.components))
				if (c is MonoBehaviour mb && Live(mb)) Call(mb, name, arg);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb) yield return mb;
		}

		internal static void LoadPending()
		{
			List<GameObject> pending = objects.FindAll(o => !o.loaded);
			foreach (GameObject go in pending) go.loaded = true;
			foreach (GameObject go in pending)
				if (go.activeInHierarchy) ActivateSelf(go);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (!go.loaded || go.destroyed) return;
			bool now = go.activeInHierarchy;
			if (was == now) return;
			if (now) Activate(go); else Deactivate(go);
		}

		static void ActivateSelf(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb) Wake(mb);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.owner.activeInHierarchy || mb.destroyed) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.isEnabled && mb.owner.activeInHierarchy) Call(mb, "OnEnable");
		}

		static void Activate(GameObject go)
		{
			ActivateSelf(go);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.owner.activeSelf && go.activeInHierarchy) Activate(child.owner);
		}

		// An Animator forgets its parameters while its object is inactive.
		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is Animator a) a.parameters.Clear();
				else if (c is MonoBehaviour mb && mb.awoken)
				{
					routines.RemoveAll(r => r.owner == mb);
					if (mb.isEnabled) Call(mb, "OnDisable");
				}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.owner.activeSelf) Deactivate(child.owner);
		}

		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = mb, routine = routine };
			if (Advance(co))
			{
				routines.Add(co);
				co.resume = frame + 1;
			}
			return co;
		}

		static bool Advance(Coroutine co)
		{
			try
			{
				return co.routine.MoveNext();
			}
			catch (Exception e)
			{
				string message = co.owner.GetType().Name + " coroutine: " + e;
				errors.Add(message);
				Console.Error.WriteLine(message);
				return false;
			}
		}

		internal static void Step(float dt)
		{
			LoadPending();
			frame++;
			time += dt * timeScale;
			deltaTime = dt * timeScale;
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb) && !mb.started)
				{
					mb.started = true;
					if (Call(mb, "Start") is IEnumerator r) StartRoutine(mb, r);
				}
			// This stub runs exactly one FixedUpdate per frame, whatever dt is. Unity runs as many
			// fixed steps as the elapsed time needs, which may be none or several.
			if (timeScale > 0f)
			{
				deltaTime = FixedDelta;
				foreach (MonoBehaviour mb in Behaviours())
					if (Live(mb) && mb.started) Call(mb, "FixedUpdate");
			}
			deltaTime = dt * timeScale;
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb) && mb.started) Call(mb, "Update");
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb) && mb.started) Call(mb, "LateUpdate");
			// In this stub, coroutines resume after LateUpdate, and every yielded value,
			// WaitForSeconds included, waits just one frame. In Unity, a yield of null resumes
			// after Update, and a wait object holds the coroutine until it is done.
			foreach (Coroutine co in routines.ToArray())
			{
				if (!routines.Contains(co) || co.resume > frame) continue;
				if (co.owner.destroyed || !co.owner.owner.activeInHierarchy || !Advance(co)) routines.Remove(co);
				else co.resume = frame + 1;
			}
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= time)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
			SceneManagement.SceneManager.EndFrame();
			Input.EndFrame();
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if (!Object.IsNull(obj)) destroys.Add(new KeyValuePair<Object, float>(obj, time + t));
		}

		/// <summary>
		/// This stub sends no OnDestroy message for a destroyed object or component, unlike Unity.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject go)
			{
				if (go.loaded && go.activeInHierarchy) Deactivate(go);
				Transform p = go.transform.parentT;
				if (p != null) p.children.Remove(go.transform);
				MarkDestroyed(go);
			}
			else if (obj is Component c && !(obj is Transform))
			{
				if (c is MonoBehaviour mb)
				{
					routines.RemoveAll(r => r.owner == mb);
					if (Live(mb)) Call(mb, "OnDisable");
				}
				c.owner.components.Remove(c);
				c.destroyed = true;
			}
			else if (!(obj is Component)) obj.destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb) routines.RemoveAll(r => r.owner == mb);
			}
			foreach (Transform child in go.transform.children) MarkDestroyed(child.owner);
		}

		internal static GameObject Create(string name, GameObject parent)
		{
			GameObject go = new GameObject(name);
			objects.Add(go);
			if (parent != null)
			{
				go.transform.parentT = parent.transform;
				parent.transform.children.Add(go.transform);
			}
			return go;
		}

		internal static T AddComponent<T>(GameObject go) where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.owner = go;
			c.name = go.name;
			go.components.Add(c);
			if (go.loaded && c is MonoBehaviour mb) Wake(mb);
			return c;
		}

		// Instantiate: copies the hierarchy, its engine state and the scripts' public fields; references into the copied
		// hierarchy are pointed at the copy's parts.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			// This stub returns assets and any other objects as they are, whereas Unity's
			// Instantiate copies them.
			if (!(original is Component) && !(original is GameObject)) return original;
			GameObject source = original is Component oc ? oc.owner : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPos = position ?? source.transform.position;
			copy.transform.rot = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			LoadPending();
			return map[original];
		}

		static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<Object, Object> map)
		{
			GameObject go = Create(source.name, parent);
			go.tagValue = source.tagValue;
			go.layerValue = source.layerValue;
			go.activeSelf = source.activeSelf;
			go.transform.localPos = source.transform.localPos;
			go.transform.rot = source.transform.rot;
			go.transform.scale = source.transform.scale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.owner = go;
				n.name = go.name;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.owner, go, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool script = t.Assembly != engine;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || !script) && !f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
			if (from is Behaviour b) ((Behaviour)to).isEnabled = b.isEnabled;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			if (value is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (value is IList l && value.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in l) n.Add(CopyValue(e, map));
				return n;
			}
			if (value is IDictionary d && value.GetType().IsGenericType)
				return Activator.CreateInstance(value.GetType(), d);
			return value;
		}
	}
}
