// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement, Social), not
// Unity's code: the few members that the scripts call, written from those calls, and Engine, the host's
// side: frames, lifecycle messages, Invoke and coroutines, scene loads. No rendering, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool bDestroyed;

		public static implicit operator bool (Object o) { return o != null && !o.bDestroyed; }
		/// <summary>
		/// Destroy acts at once here and only on a GameObject: a component passed here throws an
		/// invalid cast, whereas Unity removes just that component at the end of the frame.
		/// </summary>
		public static void Destroy (Object o) { Engine.Destroy ((GameObject)o); }
		public static void DontDestroyOnLoad (Object o) { ((GameObject)o).bKeep = true; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool bKeep;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get { return GetComponent<Transform> (); } }

		/// <summary>A RectTransform takes the place of the Transform, as on a UI object.</summary>
		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			if (c is Transform) components.RemoveAll (x => x is Transform);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public bool CompareTag (string t) { return tag == t; }

		/// <summary>
		/// A message that no component handles is ignored here, whereas Unity by default logs an
		/// error when SendMessage finds no receiver.
		/// </summary>
		public void SendMessage (string method, object arg) {
			foreach (Component c in components.ToArray ()) Engine.Call (c, method, arg);
		}

		public static GameObject Find (string name) { return Engine.objects.Find (o => o.name == name); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.FindAll (o => o.tag == tag).ToArray (); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public bool enabled = true;

		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class MonoBehaviour : Component {
		internal bool bStarted;

		public void Invoke (string method, float time) {
			Engine.timers.Add (new Engine.Timer { c = this, name = method, at = Time.time + time, run = () => Engine.Call (this, method, null) });
		}

		public void CancelInvoke (string method) { Engine.timers.RemoveAll (t => t.c == this && t.name == method); }
		public void StartCoroutine (string method) { Engine.Step (this, (IEnumerator)Engine.Call (this, method, null)); }
		public static void print (object message) { Debug.Log (message); }
	}

	/// <summary>The host's side: it registers how each scene is built, then runs frames.</summary>
	public static class Engine {
		public class Timer { public MonoBehaviour c; public string name; public float at; public Action run; }

		public static List<GameObject> objects = new List<GameObject> ();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static List<Timer> timers = new List<Timer> ();
		internal static string sceneToLoad;

		/// <summary>Calls a script's method by name, as Unity sends a message; what it throws is logged.</summary>
		public static object Call (Component c, string method, object arg) {
			MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				return m == null ? null : m.Invoke (c, m.GetParameters ().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
				return null;
			}
		}

		internal static void Step (MonoBehaviour c, IEnumerator e) {
			if (e != null && e.MoveNext ()) {
				WaitForSeconds w = e.Current as WaitForSeconds;
				timers.Add (new Timer { c = c, at = Time.time + (w == null ? 0 : w.seconds), run = () => Step (c, e) });
			}
		}

		static IEnumerable<MonoBehaviour> Scripts () {
			return objects.ToArray ().SelectMany (o => o.components.OfType<MonoBehaviour> ().ToArray ());
		}

		public static void Frame () {
			Time.time += Time.deltaTime;
			Input.NextFrame ();
			// Start is called here even for a disabled script, unlike Unity, which waits until the
			// script is enabled.
			foreach (MonoBehaviour c in Scripts ().Where (c => !c.bStarted)) {
				c.bStarted = true;
				if (c.gameObject) Call (c, "Start", null);
			}
			// FixedUpdate runs once per frame here, not at Unity's fixed time step.
			foreach (string method in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour c in Scripts ())
					if (c.gameObject && c.enabled) Call (c, method, null);
			foreach (Timer t in timers.Where (t => t.at <= Time.time).ToArray ()) {
				try {
					if (timers.Remove (t)) t.run ();
				} catch (Exception e) {
					Debug.Log (e);
				}
			}
			Input.keyDown = KeyCode.None;
			if (sceneToLoad != null) Load ();
		}

		static void Load () {
			string scene = sceneToLoad;
			sceneToLoad = null;
			if (!scenes.ContainsKey (scene)) {
				Debug.Log ("SceneManager: no scene " + scene);
				return;
			}
			foreach (GameObject o in objects.ToArray ())
				if (!o.bKeep) Destroy (o);
			Application.loadedLevelName = scene;
			scenes [scene] ();
			foreach (MonoBehaviour c in Scripts ().Where (c => !c.gameObject.bKeep).ToArray ())
				if (c.gameObject) Call (c, "Awake", null);
		}

		internal static void Destroy (GameObject o) {
			o.bDestroyed = true;
			objects.Remove (o);
			timers.RemoveAll (t => t.c.gameObject == o);
		}
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float deltaTime = 1 / 60f;
		public static float time;
	}

	public enum KeyCode { None, Escape }

	/// <summary>The host sets keyDown for one frame, and bTouch and mousePosition while a finger is down.</summary>
	public static class Input {
		public static KeyCode keyDown;
		public static bool bTouch;
		public static Vector3 mousePosition;
		static bool bTouchLast, bTouchDown;

		internal static void NextFrame () {
			bTouchDown = bTouch && !bTouchLast;
			bTouchLast = bTouch;
		}

		public static bool GetKeyDown (KeyCode key) { return key == keyDown; }
		public static bool GetMouseButton (int button) { return bTouch; }
		public static bool GetMouseButtonDown (int button) { return bTouchDown; }
	}

	public static class Screen {
		/// <summary>
		/// The width is fixed at 1080, unlike Unity, where it is the screen's actual width.
		/// </summary>
		public static int width = 1080;
	}

	public static class Application {
		public static string loadedLevelName;
		public static int targetFrameRate;
		public static bool bQuit;

		/// <summary>
		/// Unity ends the player; here only bQuit is set, which Program's loops check.
		/// </summary>
		public static void Quit () {
			Debug.Log ("Application.Quit");
			bQuit = true;
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) { return Math.Min (Math.Max (value, min), max); }
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
	}

	/// <summary>Kept in memory, read from PlayerPrefs.txt in the working folder, written there on Save and when the run ends.</summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs = new Dictionary<string, string> ();

		static PlayerPrefs () {
			if (File.Exists (file))
				foreach (string[] kv in File.ReadAllLines (file).Select (l => l.Split ('=', 2)).Where (kv => kv.Length == 2))
					prefs [kv [0]] = kv [1];
			AppDomain.CurrentDomain.ProcessExit += (s, e) => Write ();
		}

		static string Get (string key) { return prefs.ContainsKey (key) ? prefs [key] : "0"; }
		public static int GetInt (string key) { return int.Parse (Get (key), CultureInfo.InvariantCulture); }
		public static float GetFloat (string key) { return float.Parse (Get (key), CultureInfo.InvariantCulture); }
		public static void SetInt (string key, int value) { prefs [key] = value.ToString (CultureInfo.InvariantCulture); }
		public static void SetFloat (string key, float value) { prefs [key] = value.ToString (CultureInfo.InvariantCulture); }

		public static void Save () {
			Debug.Log ("PlayerPrefs.Save");
			Write ();
		}

		static void Write () { File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value)); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator / (Vector3 a, float f) { return new Vector3 (a.x / f, a.y / f, a.z / f); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp (t, 0, 1); }
		/// <summary>Linear, not spherical.</summary>
		public static Vector3 Slerp (Vector3 a, Vector3 b, float t) { return Lerp (a, b, t); }

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

		/// <summary>Linear, not spherical.</summary>
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp (t, 0, 1);
			return new Quaternion { x = a.x + (b.x - a.x) * t, y = a.y + (b.y - a.y) * t, z = a.z + (b.z - a.z) * t, w = a.w + (b.w - a.w) * t };
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color operator + (Color x, Color y) { return new Color (x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
		public static Color operator - (Color x, Color y) { return new Color (x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
	}

	/// <summary>Position and rotation are local ones: there are no parents.</summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position { get { return localPosition; } set { localPosition = value; } }

		public void Translate (Vector3 v) { localPosition += v; }
	}

	public class RectTransform : Transform { }

	public enum RigidbodyConstraints { None, FreezePosition }

	/// <summary>Forces change the velocities (mass 1, one frame); nothing moves by them: the host moves what falls.</summary>
	public class Rigidbody : Component {
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public Vector3 velocity, angularVelocity;

		public void AddForce (Vector3 force) { if (!isKinematic) velocity += force * Time.deltaTime; }
		public void AddTorque (Vector3 torque) { if (!isKinematic) angularVelocity += torque * Time.deltaTime; }
	}

	public class Collider : Component { }
	public class BoxCollider : Collider { }
	public class CapsuleCollider : Collider { }
	public class MeshCollider : Collider { }

	public class Collision {
		public GameObject gameObject;
	}

	public class SpriteRenderer : Component {
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Material : Object { }

	public static class RenderSettings {
		static Material sky;

		public static Material skybox {
			get { return sky; }
			set { sky = value; Debug.Log ("RenderSettings.skybox " + value.name); }
		}
	}

	public class ParticleSystem : Component {
		public void Play () { Debug.Log ("ParticleSystem.Play"); }
	}

	public class AudioSource : Component {
		/// <summary>
		/// Prints the object's name instead of playing a sound, and the tests count these lines.
		/// </summary>
		public void Play () { Debug.Log ("AudioSource.Play " + gameObject.name); }
	}

	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
		void ReportProgress (string achievement, double progress, Action<bool> callback);
		void ShowAchievementsUI ();
	}

	/// <summary>Forwards to the platform that is set active (PlayGamesPlatform.Activate).</summary>
	public static class Social {
		public static ISocialPlatform Active;

		/// <summary>
		/// With no platform activated, Active is null and every call throws here, whereas Unity
		/// starts with a local platform.
		/// </summary>
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore (long score, string board, Action<bool> callback) { Active.ReportScore (score, board, callback); }
		public static void ReportProgress (string achievement, double progress, Action<bool> callback) { Active.ReportProgress (achievement, progress, callback); }
		public static void ShowAchievementsUI () { Active.ShowAchievementsUI (); }
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>The scene is built at the end of the frame.</summary>
		public static void LoadScene (string name) {
			Debug.Log ("SceneManager.LoadScene " + name);
			Engine.sceneToLoad = name;
		}
	}
}
