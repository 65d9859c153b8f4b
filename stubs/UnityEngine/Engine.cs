// Stand-in for the Unity engine's player loop (the host's side, not Unity's API): plays frames
// for the game's scripts as the engine would, and builds each loaded scene through SceneLoader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public static class Engine {

		public static Action<string> SceneLoader;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static string pendingLevel;
		static List<Timer> timers = new List<Timer> ();
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour> (), started = new HashSet<MonoBehaviour> ();
		static double clock;

		class Timer {
			public MonoBehaviour owner;
			public Action action;
			public double due;
			public float rate;
		}

		/// <summary>
		/// A new run of the host: an empty scene, no timers, time at 0 and scale 1, no saved prefs,
		/// no keys or axes, the ads not initialized.
		/// </summary>
		public static void Reset () {
			Clear ();
			pendingLevel = null;
			clock = 0;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			PlayerPrefs.DeleteAll ();
			Input.axes.Clear ();
			Input.next.Clear ();
			Input.down.Clear ();
			Advertisements.Advertisement.initialized = false;
		}

		static void Clear () {
			foreach (MonoBehaviour b in awoken)
				Call (b, "OnDestroy");
			foreach (GameObject o in objects)
				o.destroyed = true;
			objects.Clear ();
			timers.Clear ();
			awoken.Clear ();
			started.Clear ();
		}

		/// <summary>
		/// One frame: Awake, Start, Update, the invokes and coroutines that are due, then a pending
		/// LoadLevel.
		/// </summary>
		public static void Step (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			Input.down = Input.next;
			Input.next = new List<KeyCode> ();
			foreach (MonoBehaviour b in Behaviours ())
				if (Active (b) && awoken.Add (b))
					Call (b, "Awake");
			foreach (MonoBehaviour b in Behaviours ())
				if (Active (b) && b.enabled && started.Add (b))
					Call (b, "Start");
			foreach (MonoBehaviour b in Behaviours ())
				if (Active (b) && b.enabled)
					Call (b, "Update");
			Timer t;
			while ((t = timers.Where (x => x.due <= clock).OrderBy (x => x.due).FirstOrDefault ()) != null) {
				if (t.rate > 0)
					t.due += t.rate;
				else
					timers.Remove (t);
				if (t.owner.gameObject)
					t.action ();
			}
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				Clear ();
				Application.loadedLevelName = level;
				SceneLoader (level);
			}
		}

		/// <summary>
		/// Frames of 1/60 s for the given seconds.
		/// </summary>
		public static void Run (float seconds) {
			for (int i = (int)Math.Round (seconds * 60); i > 0; i--)
				Step (1f / 60);
		}

		static List<MonoBehaviour> Behaviours () {
			return objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
		}

		static bool Active (MonoBehaviour b) {
			return b.gameObject && b.gameObject.activeInHierarchy;
		}

		internal static void Schedule (MonoBehaviour owner, Action action, float delay, float rate) {
			timers.Add (new Timer { owner = owner, action = action, due = clock + delay, rate = rate });
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				// A yield of anything but WaitForSeconds gets delay 0, so Step's timer loop
				// resumes it in the same frame, unlike Unity, where yield return null waits a
				// frame.
				Schedule (owner, () => Resume (owner, routine), wait == null ? 0 : wait.seconds, 0);
			}
		}

		/// <summary>
		/// Calls a method by name, private ones too, as the engine delivers its messages.
		/// </summary>
		internal static void Call (MonoBehaviour b, string method, params object[] args) {
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try {
				m.Invoke (b, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		/// <summary>
		/// This stub returns time; Unity's fixedTime is the time of the last FixedUpdate.
		/// </summary>
		public static float fixedTime { get { return time; } }
	}

	public static class Input {
		internal static Dictionary<string, float> axes = new Dictionary<string, float> ();
		internal static List<KeyCode> next = new List<KeyCode> (), down = new List<KeyCode> ();

		public static float GetAxis (string axisName) {
			float value;
			// An axis never set reads 0 here; Unity throws for an axis not set up.
			axes.TryGetValue (axisName, out value);
			return value;
		}

		public static void SetAxis (string axisName, float value) {
			axes [axisName] = value;
		}

		public static bool GetKeyDown (KeyCode key) {
			return down.Contains (key);
		}

		/// <summary>
		/// The key is down during the next frame only.
		/// </summary>
		public static void PressKey (KeyCode key) {
			next.Add (key);
		}
	}

	public enum KeyCode { Escape }

	public static class PlayerPrefs {
		/// <summary>
		/// This stub keeps prefs in memory for the run only, unlike Unity, which stores them on the
		/// device.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) {
			object value;
			return prefs.TryGetValue (key, out value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0) {
			object value;
			return prefs.TryGetValue (key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			prefs [key] = value;
		}

		public static void SetFloat (string key, float value) {
			prefs [key] = value;
		}

		public static void DeleteAll () {
			prefs.Clear ();
		}
	}

	public static class Application {
		static List<string> levels = new List<string> ();

		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get { return levels.IndexOf (loadedLevelName); } }

		/// <summary>
		/// Done at the end of the current frame.
		/// </summary>
		public static void LoadLevel (string name) {
			// Any name is accepted here and numbered in order of first load, unlike Unity, which
			// takes indices from the build settings and refuses scenes missing from them.
			if (!levels.Contains (name))
				levels.Add (name);
			Engine.pendingLevel = name;
		}

		public static void LoadLevel (int index) {
			LoadLevel (levels [index]);
		}

		public static void Quit () {
			Console.WriteLine ("Application.Quit");
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("Application.OpenURL " + url);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void LogError (object message) {
			Console.WriteLine (message);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
