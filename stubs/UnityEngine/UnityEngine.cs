// A stand-in for the Unity engine, which does not run here: only the members that the scripts in
// src/ call, plus the few that example/ needs to build a scene and step it. It keeps the engine's
// names so the scripts compile unchanged.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class TooltipAttribute : Attribute {
		public TooltipAttribute(string tooltip) {}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 right => new Vector2(1f, 0f);
		public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color yellow => new Color(1f, 0.92f, 0.016f, 1f);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		// 1 for zero too, as the engine's.
		public static float Sign(float f) => f >= 0f ? 1f : -1f;
	}

	// One physics step a frame, so both steps are the same.
	public static class Time {
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { A, D, S, Space, LeftShift, Mouse0 }

	public static class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

		// For the example: the keys held in the frame that starts now.
		public static void SetKeys(IEnumerable<KeyCode> keys) {
			before = held;
			held = new HashSet<KeyCode>(keys);
		}

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && GetKeyDown(KeyCode.Mouse0);

		// "Horizontal", the one axis that the scripts read: -1, 0 or 1 from A and D.
		public static float GetAxis(string axisName) => (GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.A) ? 1f : 0f);
	}

	public struct LayerMask {
		int value;
		// The project's layer names, by number; the example sets them as the project's settings would.
		public static readonly string[] names = new string[32];
		public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
	}

	public class SpriteRenderer : Component {
		public bool flipX;
	}

	public class GameObject {
		readonly List<Component> components = new List<Component>();
		public int layer;
		public Transform transform { get; }

		public GameObject() { transform = AddComponent<Transform>(); }

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is Collider2D collider)
				Physics2D.colliders.Add(collider);
			return component;
		}

		// Calls the named method, private or not, on each component that has it.
		public void SendMessage(string methodName) {
			foreach (Component component in components.ToList())
				component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(component, null);
		}
	}

	// No gravity, no collisions and no moving of positions: bodies stay where the scene puts them.
	public class Rigidbody2D : Component {
		public Vector2 velocity;

		// Mass is 1.
		public void AddForce(Vector2 force) { velocity = velocity + force * Time.fixedDeltaTime; }
	}

	// An axis-aligned box of the given size, centred on its transform.
	public class Collider2D : Component {
		public Vector2 size = new Vector2(1f, 1f);

		internal bool Overlaps(Vector2 point, Vector2 boxSize) =>
			Math.Abs(point.x - transform.position.x) < (boxSize.x + size.x) / 2f &&
			Math.Abs(point.y - transform.position.y) < (boxSize.y + size.y) / 2f;

		// Whether the segment from start to end meets the box: the part of it inside each axis's
		// bounds, clipped in turn, must be left non-empty.
		internal bool Meets(Vector2 start, Vector2 end) {
			float enter = 0f, leave = 1f;
			return Clip(start.x, end.x, transform.position.x, size.x, ref enter, ref leave) &&
				Clip(start.y, end.y, transform.position.y, size.y, ref enter, ref leave);
		}

		static bool Clip(float from, float to, float centre, float length, ref float enter, ref float leave) {
			float low = centre - length / 2f, high = centre + length / 2f, d = to - from;
			if (d == 0f)
				return from >= low && from <= high;
			float a = (low - from) / d, b = (high - from) / d;
			enter = Math.Max(enter, Math.Min(a, b));
			leave = Math.Min(leave, Math.Max(a, b));
			return enter <= leave;
		}
	}

	public static class Physics2D {
		internal static readonly List<Collider2D> colliders = new List<Collider2D>();

		// For the example: forgets the colliders of the scene before.
		public static void Clear() { colliders.Clear(); }

		static IEnumerable<Collider2D> OnLayers(int layerMask) => colliders.Where(c => (layerMask & 1 << c.gameObject.layer) != 0);

		// The angle is always 0 here.
		public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask) =>
			OnLayers(layerMask).Where(c => c.Overlaps(point, size)).ToArray();

		public static bool Linecast(Vector2 start, Vector2 end, int layerMask) =>
			OnLayers(layerMask).Any(c => c.Meets(start, end));
	}

	public struct AnimatorStateInfo {
		internal string name;
		public bool IsName(string stateName) => name == stateName;
	}

	// Parameters only; the example stands in for the animator controller that would move between states.
	public class Animator : Component {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		string state = "";

		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetTrigger(string name) { bools[name] = true; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { name = state };

		// For the example. A trigger reads as a bool that is true until it is reset.
		public bool GetBool(string name) => bools.GetValueOrDefault(name);
		public float GetFloat(string name) => floats.GetValueOrDefault(name);
		public void ResetTrigger(string name) { bools[name] = false; }
		public void Play(string stateName) { state = stateName; }
	}

	public static class Gizmos {
		public static Color color;

		// Stands in for the scene view: says what box it draws.
		public static void DrawWireCube(Vector3 center, Vector3 size) {
			Console.WriteLine("gizmo: wire box at " + center + ", size " + size + ", colour " + color);
		}
	}
}
