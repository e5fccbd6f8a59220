// Stand-in for Unity 4's engine: the members src/ calls, and Engine, the host's part that builds scenes and runs frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// Any index other than 0 or 1 gives z here, whereas Unity throws IndexOutOfRangeException.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		static Quaternion Axis(Vector3 a, float degrees) {
			float h = degrees * MathF.PI / 360, s = MathF.Sin(h);
			return new Quaternion(a.x * s, a.y * s, a.z * s, MathF.Cos(h));
		}
		// Unity's order: z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => Axis(Vector3.up, y) * Axis(Vector3.right, x) * Axis(Vector3.forward, z);
		public Quaternion inverse => new Quaternion(-x, -y, -z, w);
		public Vector3 eulerAngles {
			get {
				float ex = MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1)),
					ey = MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y)),
					ez = MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				Func<float, float> deg = r => (r * 180 / MathF.PI + 360) % 360;
				return new Vector3(deg(ex), deg(ey), deg(ez));
			}
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * q.inverse;
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color { public static Color red => new Color(); }
	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() => $"[{x:0},{y:0} {width:0}x{height:0}]";
	}
	public struct LayerMask {
		public int value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}
	public class HideInInspector : Attribute { }

	public class Object { public string name; }

	public class GameObject : Object {
		public static List<GameObject> scene = new List<GameObject>();
		public string tag = "Untagged";
		public int layer;
		public bool active = true;
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); scene.Add(this); }
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public T AddComponent<T>() where T : Component, new() { T c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public string tag => gameObject.tag;
		public bool active { get => gameObject.active; set => gameObject.active = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.Euler(0, 0, 0);
		public Vector3 localScale = Vector3.one;
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : parent.rotation.inverse * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 TransformDirection(Vector3 v) => rotation * v;
		public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
	}

	// Moves its object by its velocity each step; no gravity, no collisions.
	public class Rigidbody : Component { public Vector3 velocity, angularVelocity; }

	// A box of size, centred on its object, that rays hit.
	public class Collider : Component { public Vector3 size = Vector3.one; }

	public struct RaycastHit { public Collider collider; public float distance; }

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask = -1) {
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction * (1 / direction.magnitude);
			foreach (Collider c in GameObject.scene.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0).SelectMany(g => g.components.OfType<Collider>())) {
				float enter = float.MinValue, exit = float.MaxValue;
				for (int i = 0; i < 3; i++) {
					// Boxes stay aligned to the axes and ignore rotation and localScale, unlike
					// Unity's BoxCollider, which turns and scales with its transform.
					float lo = c.transform.position[i] - c.size[i] / 2 - origin[i], hi = lo + c.size[i];
					if (d[i] == 0) {
						if (lo > 0 || hi < 0) exit = -1;
					} else {
						enter = Math.Max(enter, Math.Min(lo / d[i], hi / d[i]));
						exit = Math.Min(exit, Math.Max(lo / d[i], hi / d[i]));
					}
				}
				if (enter >= 0 && enter <= exit && enter <= distance && enter < hit.distance) hit = new RaycastHit { collider = c, distance = enter };
			}
			return hit.collider != null;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		internal void Call(string method) {
			if (gameObject.activeInHierarchy) GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }
	}

	public enum PlayMode { StopAll }
	public class AnimationClip : Object { public float length; }
	public class AnimationState : Object { public int layer; public float speed; }
	public class Animation : Component {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;
		public AnimationState this[string name] => states[name];
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { name = newName }; }
		/// <summary>
		/// Only records the name and ignores mode. An unknown name throws here, while Unity's Play
		/// returns false.
		/// </summary>
		public void Play(string animation, PlayMode mode) { playing = this[animation].name; }
	}

	public static class Mathf {
		public static float MoveTowards(float current, float target, float maxDelta) => current + Math.Clamp(target - current, -maxDelta, maxDelta);
		// A critically damped spring toward the target angle, the short way round.
		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime) {
			float omega = 2 / smoothTime, dt = Time.deltaTime, off = ((current - target) % 360 + 540) % 360 - 180;
			currentVelocity += (-omega * omega * off - 2 * omega * currentVelocity) * dt;
			return current + currentVelocity * dt;
		}
	}

	public static class Time {
		public static float timeScale = 1, time;
		/// <summary>
		/// Fixed at 0.02 whatever timeScale is, unlike Unity, where deltaTime follows real frame
		/// time scaled by timeScale.
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug {
		public static void Log(object message) { Engine.log.Add("printed " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default) { }
	}

	// Kept as key=value lines in playerprefs.txt in the folder the program runs in.
	public static class PlayerPrefs {
		internal static Dictionary<string, string> values = File.Exists("playerprefs.txt")
			? File.ReadAllLines("playerprefs.txt").Select(l => l.Split('=', 2)).GroupBy(p => p[0]).ToDictionary(g => g.Key, g => g.Last()[1]) : new Dictionary<string, string>();
		public static string GetString(string key) => values.TryGetValue(key, out string v) ? v : "";
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) => int.TryParse(GetString(key), out int v) ? v : 0;
		public static void SetInt(string key, int value) { values[key] = value.ToString(); }
		/// <summary>
		/// Preferences reach the file only here; Unity also saves them when the application quits.
		/// </summary>
		public static void Save() { File.WriteAllLines("playerprefs.txt", values.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Screen { public static int width = 800, height = 480; }
	public enum KeyCode { Escape }
	public static class Input { public static bool GetKeyDown(KeyCode key) => Engine.key == key; }
	public static class AudioListener { public static float volume = 1; }

	public class Texture : Object { }
	public class GUIStyle : Object { }
	public class GUISkin : Object { public GUIStyle[] customStyles; }
	public static class GUI {
		public static GUISkin skin;
		public static void DrawTexture(Rect position, Texture image) { Engine.drawn.Add(image.name + " " + position); }
		/// <summary>
		/// The text is ignored here, where Unity would draw it. A click is used up by the first
		/// button whose rectangle holds it.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			Engine.drawn.Add("button " + style.name + " " + position);
			float[] c = Engine.click;
			if (c == null || c[0] < position.x || c[1] < position.y || c[0] >= position.x + position.width || c[1] >= position.y + position.height) return false;
			Engine.click = null;
			return true;
		}
	}

	public static class Application {
		public static string loadedLevelName = "";
		internal static int levelToLoad = -1;
		public static void LoadLevel(int index) { levelToLoad = index; Engine.log.Add("loaded level " + index); }
		/// <summary>
		/// Only logs the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.log.Add("opened " + url); }
		/// <summary>
		/// Only sets Engine.quit, which ends Main's loop; Unity closes the application.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
	}

	// The host's part of Unity: it builds the levels (build), presses a key or clicks for the next frame, runs frames and reads the screen.
	public static class Engine {
		public static Func<int, string> build;
		public static bool quit;
		public static KeyCode? key;
		public static float[] click;
		public static List<string> drawn = new List<string>(), log = new List<string>();
		internal static List<(MonoBehaviour behaviour, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();

		public static void Load(int level) {
			GameObject.scene.Clear();
			invokes.Clear();
			Application.levelToLoad = -1;
			Application.loadedLevelName = build(level);
		}

		public static void Step() {
			drawn.Clear();
			List<Component> all = GameObject.scene.SelectMany(g => g.components).ToList();
			List<MonoBehaviour> behaviours = all.OfType<MonoBehaviour>().ToList();
			// Start is the only setup call here, unlike Unity, which also sends Awake and
			// OnEnable.
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy)) { b.started = true; b.Call("Start"); }
			// One FixedUpdate per frame, then each active velocity moves its object. Unity runs as
			// many fixed steps as elapsed time needs.
			behaviours.ForEach(b => b.Call("FixedUpdate"));
			foreach (Rigidbody r in all.OfType<Rigidbody>().Where(r => r.gameObject.activeInHierarchy)) r.transform.position += r.velocity * Time.deltaTime;
			// One OnGUI per frame after all Updates, with no LateUpdate; Unity calls OnGUI once
			// for every GUI event.
			foreach (string method in new[] { "Update", "OnGUI" }) behaviours.ForEach(b => b.Call(method));
			Time.time += Time.deltaTime;
			foreach (var due in invokes.Where(i => i.at <= Time.time).ToList()) { invokes.Remove(due); due.behaviour.Call(due.method); }
			key = null;
			click = null;
			if (Application.levelToLoad >= 0) Load(Application.levelToLoad);
		}

		// For a test: nothing saved, printed or quit yet (Load clears the rest).
		public static void Reset() {
			PlayerPrefs.values.Clear();
			log.Clear();
			quit = false;
		}
	}
}
