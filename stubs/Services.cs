// Stand-in for the Unity engine (UnityEngine), not the engine itself: its values and static services
// that the scripts call, kept plain. What the player sees goes to the stand-in's screen (Engine.Log).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3 (0, 0, 0);
		public static readonly Vector3 one = new Vector3 (1, 1, 1);
		public static readonly Vector3 up = new Vector3 (0, 1, 0);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Any axis other than 0 or 1 returns z here, where Unity throws for an index outside 0 to
		/// 2.
		/// </summary>
		public float this [int axis] {
			get { return axis == 0 ? x : axis == 1 ? y : z; }
		}

		public float magnitude {
			get { return (float)Math.Sqrt (x * x + y * y + z * z); }
		}

		/// <summary>
		/// A zero vector gives NaN components here, whereas Unity returns the zero vector for a
		/// vector too short to normalize.
		/// </summary>
		public Vector3 normalized {
			get { return this * (1 / magnitude); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float k) {
			return new Vector3 (a.x * k, a.y * k, a.z * k);
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}

	// No rotation maths: the values are kept as they are given.
	public struct Quaternion {
		public Vector3 value;
		public static readonly Quaternion identity = new Quaternion ();

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { value = new Vector3 (x, y, z) };
		}

		public static Quaternion LookRotation (Vector3 forward) {
			return new Quaternion { value = forward };
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color white = new Color (1, 1, 1, 1);

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int (LayerMask mask) {
			return mask.value;
		}

		public static implicit operator LayerMask (int value) {
			return new LayerMask { value = value };
		}

		// Over the layer names that the start sets, as the project's settings would.
		public static int NameToLayer (string layerName) {
			return Array.IndexOf (Engine.layers, layerName);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		public static float Range (float min, float max) {
			return min + (float)random.NextDouble () * (max - min);
		}

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp (t, 0, 1);
		}
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
	}

	public static class AudioListener {
		static bool paused;

		public static bool pause {
			get { return paused; }
			set {
				if (paused != value)
					Engine.Log (value ? "audio paused" : "audio resumed");
				paused = value;
			}
		}
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor {
		static CursorLockMode mode;
		public static bool visible = true;

		public static CursorLockMode lockState {
			get { return mode; }
			set {
				if (mode != value)
					Engine.Log (value == CursorLockMode.Locked ? "cursor locked" : "cursor free");
				mode = value;
			}
		}
	}

	public enum KeyCode { Escape, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7 }

	// The start says what is held in each frame; a key or button is down in the first frame it is held.
	public static class Input {
		static HashSet<string> held = new HashSet<string> ();
		static HashSet<string> before = new HashSet<string> ();

		public static void Press (IEnumerable<string> names) {
			before = held;
			held = new HashSet<string> (names);
		}

		public static bool GetButton (string buttonName) {
			return held.Contains (buttonName);
		}

		public static bool GetButtonDown (string buttonName) {
			return held.Contains (buttonName) && !before.Contains (buttonName);
		}

		/// <summary>
		/// The key's enum name is looked up as a button name, so "Escape" on an input line presses
		/// KeyCode.Escape; Unity reads keys and named buttons separately.
		/// </summary>
		public static bool GetKeyDown (KeyCode key) {
			return GetButtonDown (key.ToString ());
		}
	}

	// The build list is the start's: it loads the level asked for when the frame ends.
	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName;

		public static void LoadLevel (int index) {
			Engine.Log ("load level " + index);
			Engine.level = index;
		}

		public static void LoadLevel (string name) {
			Engine.Log ("load level " + name);
			Engine.level = name;
		}

		public static void Quit () {
			Engine.Log ("quit");
			Engine.quit = true;
		}
	}

	// Kept in a file, so a second start finds what the first stored.
	public static class PlayerPrefs {
		public static string path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "PlayerPrefs.txt");

		static Dictionary<string, string> read () {
			if (!File.Exists (path))
				return new Dictionary<string, string> ();
			return File.ReadAllLines (path).Select (l => l.Split ('=', 2)).ToDictionary (p => p[0], p => p[1]);
		}

		static void write (string key, string value) {
			Dictionary<string, string> prefs = read ();
			prefs[key] = value;
			Directory.CreateDirectory (Path.GetDirectoryName (path));
			File.WriteAllLines (path, prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static int GetInt (string key, int defaultValue) {
			int value;
			return int.TryParse (GetString (key, null), out value) ? value : defaultValue;
		}

		public static string GetString (string key, string defaultValue) {
			string value;
			return read ().TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			write (key, value.ToString ());
		}

		public static void SetString (string key, string value) {
			write (key, value);
		}

		public static void DeleteAll () {
			File.Delete (path);
		}
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	// What OnGUI draws is shown on the stand-in's screen after the frame.
	public static class GUI {
		public static GUISkin skin;
		public static Color color = Color.white;

		public static void Box (Rect position, string text) {
			Engine.drawn.Add ("box \"" + text + "\"");
		}

		public static void Label (Rect position, string text) {
			Engine.drawn.Add ("label \"" + text + "\"");
		}

		public static void DrawTexture (Rect position, Texture image) {
			DrawTexture (position, image, ScaleMode.StretchToFill);
		}

		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode) {
			if (color.a >= 1)
				Engine.drawn.Add ("texture " + image.name);
			else if (color.a > 0)
				Engine.drawn.Add ("texture " + image.name + " alpha " + color.a.ToString ("0.00", CultureInfo.InvariantCulture));
		}
	}

	public static class Physics {
		// The nearest active box on a layer in the mask within the distance.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit ();
			foreach (BoxCollider box in Engine.all<BoxCollider> ().Where (b => (layerMask & 1 << b.gameObject.layer) != 0)) {
				Vector3 c = box.transform.position + box.center;
				float near = 0, far = maxDistance;
				Vector3 normal = Vector3.zero;
				for (int i = 0; i < 3 && near <= far; i++) {
					float d = ray.direction[i], lo = c[i] - box.size[i] / 2 - ray.origin[i], hi = lo + box.size[i];
					if (d == 0) {
						if (lo > 0 || hi < 0)
							far = -1;
						continue;
					}
					float enter = Math.Min (lo / d, hi / d);
					if (enter > near) {
						near = enter;
						normal = new Vector3 (i == 0 ? -Math.Sign (d) : 0, i == 1 ? -Math.Sign (d) : 0, i == 2 ? -Math.Sign (d) : 0);
					}
					far = Math.Min (far, Math.Max (lo / d, hi / d));
				}
				// A ray that starts inside a box hits it here at distance 0 with a zero normal.
				// Unity does not report a collider that contains the ray's origin.
				if (near <= far) {
					maxDistance = near;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, normal = normal, collider = box };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
