// Stand-in for the Unity engine (namespace UnityEngine): only what src/ calls, plus the frame loop
// that a host drives. There is no screen, so what a player would see change is printed as a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	// The player loop: the host runs frames, delivers collisions and builds scenes through it.
	public static class Engine {
		public static Action<string> build;
		public static List<GameObject> objects = new List<GameObject> ();
		static List<Timer> timers = new List<Timer> ();
		static bool building;
		static int frame;
		static double time;
		class Timer { public int frame; public double due; public Action run; public MonoBehaviour owner; public string method; }

		public static void Print (string line) {
			if (!building) Console.WriteLine (line);
		}
		// One frame of 1/60 s: new scripts' Awake and Start, every Update, then what falls due;
		// a scene load takes effect at its end, and then it answers true.
		public static bool Frame () {
			frame++;
			time += Time.deltaTime;
			var scripts = new List<MonoBehaviour> ();
			foreach (var o in objects.ToArray ())
				if (o.activeSelf) foreach (var c in o.components) if (c is MonoBehaviour b) scripts.Add (b);
			foreach (var b in scripts) if (!b.awoken) { b.awoken = true; Call (b, "Awake"); }
			foreach (var b in scripts) if (!b.started && b.enabled) { b.started = true; Call (b, "Start"); }
			foreach (var b in scripts) if (b.started && b.enabled && b.gameObject.activeSelf) Call (b, "Update");
			Input.released = null;
			foreach (var t in timers.ToArray ())
				if (t.frame < frame && time >= t.due - 1e-6 && timers.Remove (t)) t.run ();
			if (Application.pending == null) return false;
			Load ();
			return true;
		}
		static void Load () {
			string name = Application.pending;
			Application.pending = null;
			objects.Clear ();
			timers.Clear ();
			Application.loadedLevelName = name;
			if (!Application.levels.Contains (name)) Application.levels.Add (name);
			Print ("scene " + name + " loaded");
			building = true;
			try { build (name); } finally { building = false; }
		}
		// The obstacle's scripts get OnCollisionEnter.
		public static void Collide (GameObject hit) {
			foreach (var c in hit.components.ToArray ()) if (c is MonoBehaviour b) Call (b, "OnCollisionEnter", new Collision ());
		}
		public static T Find<T> () where T : Component {
			foreach (var o in objects) if (o.GetComponent<T> () is T c) return c;
			return null;
		}
		/// <summary>
		/// Finds only a method whose parameters match the arguments' types exactly. Unity also
		/// sends a message such as OnCollisionEnter to a method declared without its parameter.
		/// </summary>
		internal static void Call (MonoBehaviour b, string method, params object[] args) {
			var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			b.GetType ().GetMethod (method, flags, null, Type.GetTypeArray (args), null)
				?.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
		internal static void Schedule (float seconds, Action run, MonoBehaviour owner = null, string method = null) {
			timers.Add (new Timer { frame = frame, due = time + seconds, run = run, owner = owner, method = method });
		}
		internal static void Cancel (MonoBehaviour owner, string method) {
			timers.RemoveAll (t => t.owner == owner && t.method == method);
		}
		// Runs a coroutine to its next yield: WaitForSeconds holds it in scaled time, null a frame.
		internal static void Step (IEnumerator routine) {
			if (routine.MoveNext ()) Schedule ((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step (routine));
		}
	}

	public class GameObject {
		public string name;
		public string tag = "Untagged";
		bool active = true;
		public List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		public bool activeSelf { get { return active; } }
		public void SetActive (bool value) {
			if (active != value) Engine.Print (name + (value ? " shown" : " hidden"));
			active = value;
		}
		public T AddComponent<T> () where T : Component, new () {
			var c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () where T : Component {
			foreach (var c in components) if (c is T t) return t;
			return null;
		}
		public static GameObject Find (string name) {
			return Engine.objects.Find (o => o.name == name && o.active);
		}
		public static GameObject FindGameObjectWithTag (string tag) {
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Engine.objects.Find (o => o.tag == tag && o.active);
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (on != value) Engine.Print (gameObject.name + "'s " + GetType ().Name + (value ? " on" : " off"));
				on = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void Invoke (string methodName, float time) { Engine.Schedule (time, () => Engine.Call (this, methodName), this, methodName); }
		public void CancelInvoke (string methodName) { Engine.Cancel (this, methodName); }
		public void StartCoroutine (IEnumerator routine) { Engine.Step (routine); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 forward = new Vector3 (0, 0, 1);
		List<Transform> children = new List<Transform> ();

		/// <summary>
		/// Adds the child to the new parent's list only; Unity also takes it out of its old
		/// parent's children.
		/// </summary>
		public void SetParent (Transform parent) { parent.children.Add (this); }
		public Transform FindChild (string name) { return children.Find (c => c.gameObject.name == name); }
		public void LookAt (Transform target) { forward = (target.position - position).normalized; }
		// Moves along the object's own axes: x to its right, z forward.
		public void Translate (Vector3 translation) {
			var right = new Vector3 (forward.z, 0, -forward.x).normalized;
			position = position + right * translation.x + forward * translation.z + new Vector3 (0, translation.y, 0);
		}
	}

	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public float magnitude { get { return MathF.Sqrt (x * x + y * y + z * z); } }
		/// <summary>
		/// A zero vector gives NaN parts here, while Unity's normalized gives a zero vector.
		/// </summary>
		public Vector3 normalized { get { return this * (1 / magnitude); } }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	public record struct Color (float r, float g, float b);

	public class Material {
		public string name;
		Color c;
		public Color color {
			get { return c; }
			set {
				if (c != value) Engine.Print (name + " colour " + value);
				c = value;
			}
		}
	}

	public class MeshRenderer : Component {
		Material m;
		public Material material { get { return m ?? (m = new Material { name = gameObject.name }); } }
	}

	public class AudioSource : Behaviour {
		public void Stop () { Engine.Print (gameObject.name + " stopped"); }
	}

	public class Animation : Behaviour {
		public void Play (string animation) { Engine.Print (gameObject.name + " plays " + animation); }
	}

	public class Collision {}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Application {
		public static string loadedLevelName;
		public static bool hasQuit;
		internal static string pending;
		internal static List<string> levels = new List<string> ();

		/// <summary>
		/// The index counts scenes in the order they were first loaded, not in Unity's
		/// build-settings order; LoadLevel(int) reads the same list.
		/// </summary>
		public static int loadedLevel { get { return levels.IndexOf (loadedLevelName); } }
		public static void LoadLevel (string name) { pending = name; }
		public static void LoadLevel (int index) { pending = levels [index]; }
		public static void Quit () {
			Engine.Print ("the game quits");
			hasQuit = true;
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> prefs = new Dictionary<string, int> ();
		public static int GetInt (string key) { return prefs.GetValueOrDefault (key); }
		public static void SetInt (string key, int value) {
			if (GetInt (key) != value) Engine.Print ("pref " + key + " = " + value);
			prefs [key] = value;
		}
		public static void DeleteAll () { prefs.Clear (); }
	}

	public static class Time {
		static float scale = 1;
		/// <summary>
		/// Every frame lasts a fixed 1/60 s, scaled, where Unity's deltaTime varies from frame to
		/// frame. With timeScale 0 the engine's clock stops, so invoked methods and WaitForSeconds
		/// wait too.
		/// </summary>
		public static float deltaTime { get { return scale / 60; } }
		public static float timeScale {
			get { return scale; }
			set {
				if ((scale == 0) != (value == 0)) Engine.Print (value == 0 ? "time frozen" : "time running");
				scale = value;
			}
		}
	}

	public static class AudioListener {
		static bool paused;
		public static bool pause {
			get { return paused; }
			set {
				if (paused != value) Engine.Print (value ? "audio paused" : "audio resumed");
				paused = value;
			}
		}
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public enum KeyCode { Escape }

	public static class Input {
		// The key that the host releases for the next frame.
		public static KeyCode? released;
		public static bool GetKeyUp (KeyCode key) { return released == key; }
	}

	public static class Debug {
		/// <summary>
		/// A null message throws here, where Unity logs it as Null.
		/// </summary>
		public static void Log (object message) { Engine.Print (message.ToString ()); }
	}

	// Unity's Social achievements: no player is signed in, so every report fails.
	public static class Social {
		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			Engine.Print ("achievement " + achievementID + " reported at " + progress + "%");
			callback (false);
		}
	}
}

// Stand-in for Unity's UI (namespace UnityEngine.UI).
namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color color;
		float fill;
		// Clamped to 0..1 as in the engine; printed at each tenth it crosses.
		public float fillAmount {
			get { return fill; }
			set {
				float v = Math.Clamp (value, 0f, 1f);
				if ((int)(v * 10) != (int)(fill * 10)) Engine.Print (gameObject.name + " " + (int)(v * 10) * 10 + "%");
				fill = v;
			}
		}
	}

	public class Button : Behaviour {}
}
