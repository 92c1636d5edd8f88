// Stand-in for the part of the Unity engine (UnityEngine, UnityEngine.UI) that the game's scripts call.
// Unity is not rebuilt: there is no rendering, physics or sound output. Engine is the frame loop that
// the host steps and the list of the loaded scene's objects.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		public static T FindObjectOfType<T>() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Transform transform { get; }
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.objects.Add(this); }
		public void SetActive(bool value) { activeSelf = value; Engine.Sync(); }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// No OnEnable is sent here; it follows at the next Sync. Unity sends Awake and OnEnable at
		/// once when the object is active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		// As in Unity, Find sees only active objects.
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 position { get => parent == null ? localPosition : parent.position + localPosition; set => localPosition = parent == null ? value : value - parent.position; }
		public Transform GetChild(int index) => children[index];
		public void SetParent(Transform p) { parent?.children.Remove(this); parent = p; p?.children.Add(this); }
	}

	public class Behaviour : Component {
		bool on = true;
		internal bool live, started;
		public bool enabled { get => on; set { on = value; Engine.Sync(); } }
		internal void Send(string message, params object[] args) => GetType().GetMethod(message, Engine.flags)?.Invoke(this, args);
	}

	public class MonoBehaviour : Behaviour {
		public static void print(object message) => Debug.Log(message);
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, due = Engine.now + time, rate = repeatRate });
		/// <summary>
		/// A routine that yields null resumes later in the same Step, whereas Unity resumes it in
		/// the next frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Material : Object {
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string property, float value) => floats[property] = value;
		public float GetFloat(string property) => floats.TryGetValue(property, out var v) ? v : 0;
	}

	public class Renderer : Component {
		Material[] materials = new Material[0];
		// A copy, as in Unity: editing the returned array alone changes nothing.
		public Material[] sharedMaterials { get => (Material[])materials.Clone(); set => materials = value; }
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }
	public class Rigidbody : Component { public bool isKinematic; }
	public class Collider : Component { }
	public class LensFlare : Behaviour { }

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Playback never ends by itself, unlike Unity, where isPlaying turns false when the clip
		/// runs out or no clip is set.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		static float Next() => (float)(random.NextDouble() * 2 - 1);
		public static Vector3 insideUnitSphere { get { Vector3 v; do v = new Vector3(Next(), Next(), Next()); while (v.x * v.x + v.y * v.y + v.z * v.z > 1); return v; } }
	}

	public static class RenderSettings { public static Material skybox; }
	/// <summary>
	/// Step never sends FixedUpdate, and fixedTime simply equals time.
	/// </summary>
	public static class Time { public static float time, deltaTime, fixedTime, timeScale = 1; }

	public static class Debug {
		public static void Log(object message) => System.Console.WriteLine(message);
		public static void LogError(object message) => System.Console.WriteLine("Error: " + message);
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		/// <summary>
		/// Values are held in memory only, whereas Unity saves them to disk.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		// As in Unity, the scene changes at the end of the frame.
		public static void LoadLevel(string name) => Engine.pending = name;
	}

	/// <summary>The frame loop: the host builds scenes through Builder and steps frames by a fixed time.</summary>
	public static class Engine {
		internal class Call { public MonoBehaviour owner; public string method; public IEnumerator routine; public double due; public float rate; }
		internal const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static System.Action<string> Builder;
		internal static readonly List<Call> invokes = new List<Call>(), routines = new List<Call>();
		internal static double now;
		internal static string pending;
		static bool unloading;

		static IEnumerable<Behaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<Behaviour>().ToList();
		static bool Due(Call c) => now + 1e-4 >= c.due;

		// Sends OnEnable or OnDisable to each behaviour whose enabled-and-active state changed.
		internal static void Sync() {
			foreach (var b in Behaviours()) {
				// Unloading sends OnDisable but no OnDestroy, unlike Unity.
				bool live = b.enabled && b.gameObject.activeInHierarchy && !unloading;
				if (live != b.live) { b.live = live; b.Send(live ? "OnEnable" : "OnDisable"); }
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) routines.Add(new Call { owner = owner, routine = routine, due = now + ((routine.Current as WaitForSeconds)?.seconds ?? 0) });
		}

		public static void Load(string scene) { Application.LoadLevel(scene); Flush(); }

		public static void Step(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			Time.time = Time.fixedTime = (float)now;
			Sync();
			var live = Behaviours().Where(b => b.live).ToList();
			foreach (var b in live.Where(b => !b.started)) { b.started = true; b.Send("Start"); }
			foreach (var b in live.Where(b => b.live)) b.Send("Update");
			foreach (var c in invokes.ToList().Where(Due)) {
				if (c.rate > 0) c.due += c.rate; else invokes.Remove(c);
				var m = c.owner.GetType().GetMethod(c.method, flags);
				if (m == null) Debug.LogError("Trying to Invoke method: " + c.owner.GetType().Name + "." + c.method + " couldn't be called.");
				else m.Invoke(c.owner, null);
			}
			foreach (var c in routines.ToList().Where(Due)) { routines.Remove(c); Resume(c.owner, c.routine); }
			Flush();
		}

		/// <summary>Carries out a pending LoadLevel: the scene's objects go, the host builds the new one and its first frame runs.</summary>
		public static void Flush() {
			if (pending == null) return;
			var scene = pending;
			pending = null;
			unloading = true;
			Sync();
			unloading = false;
			objects.Clear(); invokes.Clear(); routines.Clear();
			Application.loadedLevelName = scene;
			Builder(scene);
			Step(0);
		}

		/// <summary>Both objects get OnTriggerEnter with the other's Collider.</summary>
		public static void Touch(GameObject a, GameObject b) {
			foreach (var (x, y) in new[] { (a, b), (b, a) })
				foreach (var m in x.components.OfType<MonoBehaviour>().ToList()) m.Send("OnTriggerEnter", y.GetComponent<Collider>());
			Flush();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { }
	// The host wires onClick as the scene would.
	public class Button : Behaviour { public System.Action onClick; }
}
