// Stand-in for the Unity engine, the host, which is not here: only the members the scripts call,
// and Engine.Step, which runs one frame as Unity would. No hierarchy, physics or drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float) Math.Sqrt(x * x + y * y); } }
		// As in Unity, a vector too short to normalize becomes zero.
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1f / m) : new Vector2(0, 0); } }
		public void Normalize () { this = normalized; }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	public static class Mathf {
		public const float Rad2Deg = (float) (180 / Math.PI);
		// Comparisons with NaN are false, so NaN passes through as in Unity.
		public static float Clamp01 (float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
		public static float Pow (float f, float p) { return (float) Math.Pow(f, p); }
		public static float Atan2 (float y, float x) { return (float) Math.Atan2(y, x); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static float value { get { return (float) random.NextDouble(); } }
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public class Object {
		public static void Destroy (GameObject obj, float t = 0f) { obj.destroyAt = Engine.time + t; }

		public static void DestroyImmediate (GameObject obj) {
			obj.destroyed = true;
			Engine.objects.Remove(obj);
		}

		// An active copy, each component copied member by member.
		public static GameObject Instantiate (GameObject original) {
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.components.Clear();
			foreach (Component c in original.components) {
				copy.Add((Component) c.MemberwiseClone());
			}
			return copy;
		}

		protected virtual bool alive { get { return true; } }
		// Unity's `if (obj)`: false once the object is destroyed.
		public static implicit operator bool (Object o) { return o != null && o.alive; }
	}

	public class GameObject : Object {
		public string name;
		public Transform transform { get { return (Transform) components[0]; } }
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();
		internal float destroyAt = float.PositiveInfinity;
		internal bool destroyed;

		public GameObject (string name) {
			this.name = name;
			Add(new Transform());
			Engine.objects.Add(this);
		}

		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new() { return Add(new T()); }

		internal T Add<T> (T c) where T : Component {
			c.gameObject = this;
			components.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}

		protected override bool alive { get { return !destroyed; } }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		// No hierarchy here, so only the object's own components are looked at.
		public T[] GetComponentsInChildren<T> () { return gameObject.components.OfType<T>().ToArray(); }
		protected override bool alive { get { return gameObject; } }
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class SpriteRenderer : Behaviour {
		public int sortingOrder;
	}

	// The host's frame loop.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static float time;

		public static void Step (float deltaTime) {
			Time.deltaTime = deltaTime;
			time += deltaTime;
			foreach (GameObject o in objects.ToArray()) {
				foreach (Component c in o.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || !b.enabled || !o.activeSelf || !o) continue;
					if (!b.started) {
						b.started = true;
						Call(b, "Start");
					}
					if (o) Call(b, "Update");
				}
			}
			foreach (GameObject o in objects.ToArray()) {
				if (o.destroyAt <= time) Object.DestroyImmediate(o);
			}
		}

		// Unity calls the script's own message, private or not, of the most derived class.
		internal static void Call (Component c, string message) {
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(c, null);
		}
	}
}
