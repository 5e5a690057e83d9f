// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI), which cannot run here:
// only the members that src/ calls, plus Engine, a small frame loop in Unity's order that the example
// and the tests drive. It draws nothing: what a player would see or hear is printed as one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float Dt = 1f / 64;
		public static List<GameObject> Objects = new List<GameObject>();
		public static List<Coroutine> Routines = new List<Coroutine>();
		internal static List<Func<bool>> EachFrame = new List<Func<bool>>();
		public static List<string> Said = new List<string>();
		public static Action<string> Host;
		public static bool Quit;
		internal static bool loading;
		static List<(float at, Action run)> timers = new List<(float, Action)>();

		public static void Say(object line) {
			Said.Add(line.ToString());
			Console.WriteLine(line);
		}

		internal static void After(float delay, Action run) => timers.Add((Time.time + delay, run));

		// Clears the scene, has the host build the named one, then enables what it holds.
		public static void Load(string scene) {
			Objects.Clear(); Routines.Clear(); EachFrame.Clear(); timers.Clear();
			loading = true;
			Host(scene);
			loading = false;
			foreach (var b in Live()) Call(b, "OnEnable");
		}

		// Runs frames for the given seconds of game time.
		public static void Run(float seconds) {
			for (int n = (int)Math.Round(seconds / Dt); n > 0; n--) {
				Time.deltaTime = Dt * Time.timeScale;
				Time.time += Time.deltaTime;
				foreach (var t in timers.Where(t => t.at <= Time.time).ToList()) { timers.Remove(t); t.run(); }
				foreach (var b in Live().Where(b => !b.started)) {
					b.started = true;
					if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
				}
				// Only Start and Update are called each frame in this stub, while Unity also calls
				// FixedUpdate and LateUpdate.
				foreach (var b in Live()) Call(b, "Update");
				foreach (var r in Routines.ToList()) if (r.at <= Time.time && Routines.Contains(r)) r.Step();
				EachFrame.RemoveAll(f => !f());
			}
		}

		// Calls a script's method by name, as the engine's messages do; a script's exception is printed.
		internal static object Call(object target, string name, params object[] args) {
			var m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { return m?.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Say(e.InnerException.GetType().Name + ": " + e.InnerException.Message); return null; }
		}

		static List<MonoBehaviour> Live() => Objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Debug {
		public static void Log(object message) => Engine.Say(message);
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Application {
		public static void LoadLevel(string name) {
			Engine.Say("scene " + name + " loaded");
			Engine.Load(name);
		}
		public static void OpenURL(string url) => Engine.Say("opens " + url);
		public static void Quit() {
			Engine.Say("quits");
			Engine.Quit = true;
		}
	}

	// Kept in a small file of key=value lines, so that saved values survive the next launch.
	public static class PlayerPrefs {
		const string path = "playerprefs.txt";
		static Dictionary<string, int> saved;
		static Dictionary<string, int> Saved => saved ??= System.IO.File.Exists(path)
			? System.IO.File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();
		public static int GetInt(string key) => Saved.TryGetValue(key, out var v) ? v : 0;
		public static bool HasKey(string key) => Saved.ContainsKey(key);
		public static void SetInt(string key, int value) { Saved[key] = value; Save(); }
		public static void DeleteAll() { Saved.Clear(); Save(); }
		/// <summary>
		/// This stub writes the file on every change, while Unity writes PlayerPrefs to disk on
		/// quit or on PlayerPrefs.Save.
		/// </summary>
		static void Save() => System.IO.File.WriteAllLines(path, Saved.Select(p => p.Key + "=" + p.Value));
	}

	public class Object {
		public string name { get; set; }
		public override string ToString() => name;
		/// <summary>
		/// This is only a null check, while Unity's bool operator also gives false for a destroyed
		/// object.
		/// </summary>
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			var g = original as GameObject;
			var copy = new GameObject(g.name + "(Clone)") { tag = g.tag };
			// This shallow-copies the object's own components except the Transform and copies no
			// children, and T must be a GameObject; Unity's Instantiate also clones children.
			foreach (var c in g.GetComponents<Component>().Skip(1)) copy.Add(c.Copy());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy as T;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			transform = (Transform)Add(new Transform());
			Engine.Objects.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		internal Component Add(Component c) {
			c.gameObject = this;
			components.Add(c);
			// This stub never calls Awake, while Unity calls Awake before OnEnable.
			if (activeSelf && !Engine.loading) Engine.Call(c, "OnEnable");
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public void SetActive(bool value) {
			if (value == activeSelf) return;
			activeSelf = value;
			if (Engine.loading) return;
			Engine.Say(name + (value ? " shown" : " hidden"));
			if (value) {
				foreach (var b in GetComponents<Behaviour>()) if (b.enabled) Engine.Call(b, "OnEnable");
			} else Engine.Routines.RemoveAll(r => r.owner.gameObject == this);
		}
		public void SendMessage(string methodName, object value) {
			foreach (var b in GetComponents<MonoBehaviour>()) Engine.Call(b, methodName, value);
		}
		public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public override string ToString() => gameObject.name;
		internal Component Copy() {
			var c = (Component)MemberwiseClone();
			if (c is MonoBehaviour b) b.started = false;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
		public Coroutine StartCoroutine(string methodName) => Begin((IEnumerator)Engine.Call(this, methodName), methodName);
		Coroutine Begin(IEnumerator routine, string name) {
			var r = new Coroutine { owner = this, routine = routine, name = name };
			Engine.Routines.Add(r);
			r.Step();
			return r;
		}
		public void StopCoroutine(IEnumerator routine) => Engine.Routines.RemoveAll(r => r.owner == this && r.routine == routine);
		public void StopCoroutine(string methodName) => Engine.Routines.RemoveAll(r => r.owner == this && r.name == methodName);
		public void Invoke(string methodName, float time) => Engine.After(time, () => Engine.Call(this, methodName));
		public static void print(object message) => Engine.Say(message);
	}

	public class Coroutine {
		public MonoBehaviour owner;
		public IEnumerator routine;
		public string name;
		internal float at;
		internal void Step() {
			// Only WaitForSeconds delays a routine here, and any other yielded value, a Coroutine
			// included, resumes it on the next frame; Unity waits for a yielded Coroutine to
			// finish.
			if (routine.MoveNext()) at = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
			else Engine.Routines.Remove(this);
		}
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		Transform p;
		List<Transform> children = new List<Transform>();
		/// <summary>
		/// Setting a parent only records the hierarchy here: positions stay world values, while in
		/// Unity children move with their parent.
		/// </summary>
		public Transform parent { get => p; set { p?.children.Remove(this); p = value; value?.children.Add(this); } }
		public Transform GetChild(int index) => children[index];
	}

	public class RectTransform : Transform { }

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
			float d = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
			if (d <= maxDistanceDelta) return target;
			float k = maxDistanceDelta / d;
			return new Vector3(current.x + dx * k, current.y + dy * k, current.z + dz * k);
		}
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	public struct Quaternion { }

	public class Material {
		public Vector2 mainTextureOffset;
		// Only the main texture ("_MainTex") is offset by the scripts.
		public void SetTextureOffset(string name, Vector2 offset) => mainTextureOffset = offset;
		public override string ToString() => "offset " + mainTextureOffset;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play() => Engine.Say(gameObject.name + " plays " + clip);
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) {
			bools[name] = value;
			Engine.Say(gameObject.name + " " + name + ": " + value);
		}
		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
	}

	public class Collider : Component { }

	public class Collision {
		public GameObject gameObject;
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public float alpha = 1;
	}

	public class Text : Graphic {
		public string text;
	}

	public class Button : Behaviour { }
}
