// Stand-in for the Unity engine's player loop, the stand-in's own and not Unity API: the scene, one
// frame as Unity runs it, and the screen, which is lines on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static string[] layers = { "Default" };
		public static TextWriter output = Console.Out;
		// The level that Application.LoadLevel asked for (an index or a name), and Quit.
		public static object level;
		public static bool quit;
		internal static readonly List<Object> doomed = new List<Object> ();
		internal static readonly List<string> drawn = new List<string> ();
		static List<string> shown = new List<string> ();
		static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour> ();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();

		public static void Log (string line) {
			output.WriteLine (line);
		}

		public static IEnumerable<T> all<T> () {
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<T> ().ToList ();
		}

		// The object and its children leave the scene, to be copied by Instantiate.
		public static GameObject Prefab (GameObject go) {
			objects.RemoveAll (tree (go).Contains);
			return go;
		}

		static List<GameObject> tree (GameObject go) {
			return go.transform.children.SelectMany (c => tree (c.gameObject)).Prepend (go).ToList ();
		}

		public static void Clear () {
			objects.Clear ();
			doomed.Clear ();
			awoken.Clear ();
			started.Clear ();
			level = null;
		}

		// Calls the method on each behaviour of the object that has one, as a UI button or a trigger does.
		public static void Send (GameObject target, string method, params object[] args) {
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour> ().ToList ())
				call (b, method, args);
		}

		static void call (MonoBehaviour b, string method, params object[] args) {
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Start runs once, before anything else of an enabled behaviour on an active object; each
		// OnGUI begins with the GUI colour reset.
		static void each (List<MonoBehaviour> live, string method) {
			foreach (MonoBehaviour b in live) {
				if (!b.enabled || !b.gameObject.activeInHierarchy)
					continue;
				if (started.Add (b))
					call (b, "Start");
				GUI.color = Color.white;
				if (method != null)
					call (b, method);
			}
		}

		public static void Frame () {
			List<MonoBehaviour> live = objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
			foreach (MonoBehaviour b in live)
				if (b.gameObject.activeInHierarchy && awoken.Add (b))
					call (b, "Awake");
			each (live, null);
			if (Time.timeScale > 0)
				each (live, "FixedUpdate");
			each (live, "Update");
			foreach (Animation a in all<Animation> ())
				if (Time.timeScale > 0 && a.framesLeft > 0)
					a.framesLeft--;
			drawn.Clear ();
			each (live, "OnGUI");
			if (!drawn.SequenceEqual (shown))
				Log ("screen: " + (drawn.Count == 0 ? "nothing" : string.Join (" | ", drawn)));
			shown = drawn.ToList ();
			foreach (AudioSource s in objects.SelectMany (o => o.components).OfType<AudioSource> ())
				s.isPlaying = false;
			foreach (Object o in doomed.ToList ()) {
				if (!o)
					continue;
				if (o is Component c) {
					c.gameObject.components.Remove (c);
					c.destroyed = true;
					continue;
				}
				GameObject go = (GameObject)o;
				Log ("destroyed " + go.name);
				go.transform.SetParent (null);
				foreach (GameObject g in tree (go)) {
					g.destroyed = true;
					g.components.ForEach (x => x.destroyed = true);
					objects.Remove (g);
				}
			}
			doomed.Clear ();
		}
	}
}
