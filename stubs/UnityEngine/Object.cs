// Stand-in for the Unity engine: objects, components, behaviours and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal Object() { }

		internal string name = "";
		internal bool destroyed;

		internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Engine.QueueDestroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { Engine.QueueDestroy(obj, t); }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Engine.Clone(original, position, rotation);
		}
	}

	public class Component : Object
	{
		internal Component() { }

		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		internal Behaviour() { }

		internal bool isEnabled = true;

		public bool enabled
		{
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (owner != null && owner.loaded && owner.activeInHierarchy && this is MonoBehaviour mb && mb.awoken)
					Engine.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public sealed class Coroutine
	{
		internal Coroutine() { }

		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int resume;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public MonoBehaviour() { }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, methodName));
		}
	}

	public sealed class GameObject : Object
	{
		internal string tagValue = "Untagged";
		internal int layerValue;
		internal bool activeSelf = true;
		internal bool loaded;
		internal readonly List<Component> components = new List<Component>();
		internal readonly Transform transformValue;

		internal GameObject(string name)
		{
			this.name = name;
			transformValue = new Transform();
			transformValue.owner = this;
			components.Add(transformValue);
		}

		public Transform transform { get { return transformValue; } }
		public string tag { get { return tagValue; } set { tagValue = value; } }
		public int layer { get { return layerValue; } set { layerValue = value; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transformValue.parentT == null || transformValue.parentT.owner.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			Engine.ActiveChanged(this, was);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return default(T);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform() { }

		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPos;
		internal Quaternion rot = Quaternion.identity;
		internal Vector3 scale = new Vector3(1f, 1f, 1f);

		// World pose: each parent carries its child's local pose through its own scale, rotation and position.
		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.ToWorld(localPos); }
			set { localPos = parentT == null ? value : parentT.ToLocal(value); }
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		public Quaternion rotation
		{
			get { return parentT == null ? rot : Quaternion.Mul(parentT.rotation, rot); }
			set { rot = Quaternion.Normalized(parentT == null ? value : Quaternion.Mul(Quaternion.Inverse(parentT.rotation), value)); }
		}

		public Vector3 localScale { get { return scale; } set { scale = value; } }

		public Vector3 right
		{
			get { return Quaternion.Rotate(rotation, Vector3.right); }
			// The setter uses only x and y and always turns about the z axis, unlike Unity, which
			// sets the rotation with Quaternion.FromToRotation from Vector3.right to the value.
			set { rotation = Quaternion.AngleAxis(Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg, Vector3.forward); }
		}

		Vector3 ToWorld(Vector3 p)
		{
			p = localPos + Quaternion.Rotate(rot, new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z));
			return parentT == null ? p : parentT.ToWorld(p);
		}

		Vector3 ToLocal(Vector3 p)
		{
			if (parentT != null) p = parentT.ToLocal(p);
			p = Quaternion.Rotate(Quaternion.Inverse(rot), p - localPos);
			return new Vector3(Unscale(p.x, scale.x), Unscale(p.y, scale.y), Unscale(p.z, scale.z));
		}

		static float Unscale(float v, float s) { return s == 0f ? 0f : v / s; }

		public Transform parent { set { SetParent(value); } }

		/// <summary>
		/// World position and rotation are kept across the reparent, as in Unity's SetParent, but
		/// the local scale is left as it was, unlike Unity, which adjusts it to keep the world
		/// scale.
		/// </summary>
		public void SetParent(Transform p)
		{
			Vector3 world = position;
			Quaternion turn = rotation;
			bool was = owner.activeInHierarchy;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			position = world;
			rotation = turn;
			Engine.ActiveChanged(owner, was);
		}

		public void Rotate(Vector3 eulers)
		{
			rot = Quaternion.Mul(rot, Quaternion.Euler(eulers.x, eulers.y, eulers.z));
		}

		public void Translate(Vector3 translation)
		{
			position = position + Quaternion.Rotate(rotation, translation);
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}
}
