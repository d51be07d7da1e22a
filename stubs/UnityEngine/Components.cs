// Stand-in for the Unity engine: the built-in components the game's scripts use. They keep what is set; nothing is
// simulated, rendered or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal AudioClip() { }
	}

	public class Sprite : Object
	{
		internal Sprite() { }
	}

	public class Material : Object
	{
		internal Material() { }

		internal Vector2 offset;

		public Vector2 mainTextureOffset { set { offset = value; } }
	}

	public class Renderer : Component
	{
		internal Renderer() { }

		internal bool isEnabled = true;
		internal int order;
		internal Material materialValue;

		public bool enabled { set { isEnabled = value; } }
		public int sortingOrder { set { order = value; } }

		public Material material
		{
			get
			{
				if (materialValue == null) materialValue = new Material();
				return materialValue;
			}
		}

		// Seen by the main camera: enabled, active and inside its view (16:9).
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				if (!isEnabled || !gameObject.activeInHierarchy || cam == null) return false;
				Vector3 d = transform.position - cam.transform.position;
				// This stub tests only the object's position, against a box the size of the main
				// camera's view. Unity instead checks the renderer's bounds against every camera,
				// the scene view included.
				return Mathf.Abs(d.y) <= cam.size && Mathf.Abs(d.x) <= cam.size * 16f / 9f;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		internal SpriteRenderer() { }

		internal Color colorValue = Color.white;
		internal Sprite spriteValue;

		public Color color { get { return colorValue; } set { colorValue = value; } }
		public Sprite sprite { get { return spriteValue; } set { spriteValue = value; } }
	}

	public class Light : Behaviour
	{
		internal Light() { }

		internal float intensityValue = 1f;

		public float intensity { set { intensityValue = value; } }
	}

	public class Camera : Behaviour
	{
		internal Camera() { }

		internal float size = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.loaded && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.isEnabled) return c;
					}
				return null;
			}
		}

		public float orthographicSize { get { return size; } set { size = value; } }

		// Screen units are world units here: the host sends world points as the mouse position.
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class Collider2D : Behaviour
	{
		internal Collider2D() { }

		internal bool trigger;
		internal Vector2 size = new Vector2(1f, 1f);
		internal Vector2 offset;

		public bool isTrigger { set { trigger = value; } }

		internal virtual bool Meets(Vector2 point, float radius)
		{
			Vector2 c = (Vector2)transform.position + offset;
			float dx = System.Math.Max(Mathf.Abs(point.x - c.x) - size.x / 2f, 0f);
			float dy = System.Math.Max(Mathf.Abs(point.y - c.y) - size.y / 2f, 0f);
			return dx * dx + dy * dy <= radius * radius;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		internal BoxCollider2D() { }
	}

	/// <summary>
	/// This stub tests a polygon as its box, unlike Unity, which uses the polygon's points.
	/// </summary>
	public class PolygonCollider2D : Collider2D
	{
		internal PolygonCollider2D() { }
	}

	public class CircleCollider2D : Collider2D
	{
		internal CircleCollider2D() { }

		internal float radius = 0.5f;

		internal override bool Meets(Vector2 point, float r)
		{
			return Vector2.Distance(point, (Vector2)transform.position + offset) <= radius + r;
		}
	}

	public class Collision2D
	{
		internal Collision2D() { }

		internal GameObject other;

		public GameObject gameObject { get { return other; } }
		public Transform transform { get { return other.transform; } }
	}

	public enum RigidbodyConstraints2D { None = 0, FreezeRotation = 4 }

	public class Rigidbody2D : Component
	{
		internal Rigidbody2D() { }

		internal Vector2 velocityValue;
		internal float angular;
		internal float gravity = 1f;
		internal float dragValue;
		internal bool kinematic;
		internal RigidbodyConstraints2D constraintsValue;

		public Vector2 velocity { get { return velocityValue; } set { velocityValue = value; } }
		public float angularVelocity { get { return angular; } set { angular = value; } }
		public float gravityScale { set { gravity = value; } }
		public float drag { set { dragValue = value; } }
		public bool isKinematic { set { kinematic = value; } }
		public RigidbodyConstraints2D constraints { set { constraintsValue = value; } }

		/// <summary>
		/// This stub changes velocity at once by force times the fixed step, as if mass were 1.
		/// Unity divides by the body's mass and applies the force in the next physics step.
		/// </summary>
		public void AddForce(Vector2 force) { velocityValue = velocityValue + force * Time.fixedDeltaTime; }

		public void AddRelativeForce(Vector2 relativeForce)
		{
			AddForce(Quaternion.Rotate(transform.rotation, relativeForce));
		}

		/// <summary>
		/// This stub ignores the position, so no torque arises. In Unity, a force applied off the
		/// centre of mass also turns the body.
		/// </summary>
		public void AddForceAtPosition(Vector2 force, Vector2 position) { AddForce(force); }

		public void AddTorque(float torque) { angular += torque * Time.fixedDeltaTime; }
	}

	public class HingeJoint2D : Behaviour
	{
		internal HingeJoint2D() { }
	}

	public class PointEffector2D : Behaviour
	{
		internal PointEffector2D() { }
	}

	public class AreaEffector2D : Behaviour
	{
		internal AreaEffector2D() { }

		internal float force;

		public float forceMagnitude { set { force = value; } }
	}

	public struct LayerMask
	{
		internal int mask;

		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int bits) { return new LayerMask { mask = bits }; }
	}

	public struct RaycastHit2D
	{
		internal Collider2D hit;

		public Collider2D collider { get { return hit; } }
	}

	public static class Physics2D
	{
		static IEnumerable<Collider2D> Colliders()
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.loaded && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider2D col && col.isEnabled) yield return col;
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			foreach (Collider2D c in Colliders())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Meets(point, radius)) return c;
			return null;
		}

		/// <summary>
		/// This stub ignores the direction and hits the first enabled collider that contains the
		/// origin. Unity casts the ray along the direction.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			foreach (Collider2D c in Colliders())
				if (c.Meets(origin, 0f)) return new RaycastHit2D { hit = c };
			return new RaycastHit2D();
		}
	}

	public class Animator : Behaviour
	{
		internal Animator() { }

		internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		internal string state;
		internal float speedValue = 1f;

		public float speed { get { return speedValue; } set { speedValue = value; } }

		bool Running { get { return gameObject.activeInHierarchy; } }

		T Get<T>(string name)
		{
			object v;
			return Running && parameters.TryGetValue(name, out v) ? (T)v : default(T);
		}

		void Set(string name, object value)
		{
			if (Running) parameters[name] = value;
		}

		public bool GetBool(string name) { return Get<bool>(name); }
		public float GetFloat(string name) { return Get<float>(name); }
		internal int GetInteger(string name) { return Get<int>(name); }
		public void SetBool(string name, bool value) { Set(name, value); }
		public void SetFloat(string name, float value) { Set(name, value); }
		public void SetInteger(string name, int value) { Set(name, value); }

		public void Play(string stateName)
		{
			if (isEnabled && Running) state = stateName;
		}
	}

	public class AudioSource : Behaviour
	{
		internal AudioSource() { }

		internal AudioClip clipValue;
		internal bool loopValue;
		internal float volumeValue = 1f;
		internal bool playing;
		internal readonly List<KeyValuePair<AudioClip, float>> played = new List<KeyValuePair<AudioClip, float>>();

		public AudioClip clip { get { return clipValue; } set { clipValue = value; } }
		public bool loop { set { loopValue = value; } }
		public float volume { set { volumeValue = value; } }

		bool Running { get { return isEnabled && gameObject.activeInHierarchy; } }

		public void Play()
		{
			if (!Running) return;
			playing = true;
			played.Add(new KeyValuePair<AudioClip, float>(clipValue, volumeValue));
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (Running) played.Add(new KeyValuePair<AudioClip, float>(clip, volumeScale));
		}

		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
	}

	public enum ParticleSystemSimulationSpace { Local = 0 }

	public class ParticleSystem : Component
	{
		internal ParticleSystem() { }

		internal bool playing;
		internal MinMaxCurve rate;
		internal bool velocityEnabled;
		internal ParticleSystemSimulationSpace space;
		internal MinMaxCurve velocityX;

		public bool isPlaying { get { return playing; } }
		public EmissionModule emission { get { return new EmissionModule { system = this }; } }
		public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule { system = this }; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }

		public struct MinMaxCurve
		{
			internal float constant;
			internal AnimationCurve curve;

			public MinMaxCurve(float constant) { this.constant = constant; curve = null; }
			public MinMaxCurve(float multiplier, AnimationCurve curve) { constant = multiplier; this.curve = curve; }
		}

		public struct EmissionModule
		{
			internal ParticleSystem system;

			public MinMaxCurve rate { set { system.rate = value; } }
		}

		public struct VelocityOverLifetimeModule
		{
			internal ParticleSystem system;

			public bool enabled { set { system.velocityEnabled = value; } }
			public ParticleSystemSimulationSpace space { set { system.space = value; } }
			public MinMaxCurve x { set { system.velocityX = value; } }
		}
	}
}
