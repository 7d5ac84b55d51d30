// Stand-in for the Unity engine (UnityEngine), not the engine itself: the objects and components
// that the scripts use, kept plain. Engine.cs runs the frames; Services.cs holds the static parts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// An Object is true while it exists, and one that was destroyed equals null, as in Unity.
		public static implicit operator bool (Object o) {
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static bool operator == (Object a, Object b) {
			return a && b ? ReferenceEquals (a, b) : !a && !b;
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be copied here, and any other Object throws
			// InvalidCastException. Unity's Instantiate also clones a component along with its
			// object.
			GameObject copy = ((GameObject)original).copy (null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Log ("created " + copy.name);
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj) {
			if (obj)
				Engine.doomed.Add (obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		bool active = true;
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (active != value)
				Engine.Log ((value ? "shown " : "hidden ") + name);
			active = value;
		}

		public T GetComponent<T> () where T : Component {
			return (T)components.FirstOrDefault (c => c is T);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}

		internal GameObject copy (Transform parent) {
			GameObject c = new GameObject (name) { tag = tag, layer = layer, active = active };
			c.transform.position = transform.position;
			c.transform.rotation = transform.rotation;
			c.transform.localScale = transform.localScale;
			c.transform.SetParent (parent);
			foreach (Component x in components.Where (x => !(x is Transform))) {
				Component y = x.clone ();
				y.gameObject = c;
				c.components.Add (y);
			}
			foreach (Transform child in transform.children.ToList ())
				child.gameObject.copy (c.transform);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public new string name {
			get { return gameObject.name; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		internal Component clone () {
			return (Component)MemberwiseClone ();
		}
	}

	public class Transform : Component {
		/// <summary>
		/// A plain world-space field, so moving a parent leaves its children where they were. In
		/// Unity a child's world position follows its parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set { SetParent (value); }
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public void SetParent (Transform p) {
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = p;
			if (p != null)
				p.children.Add (this);
		}

		public Transform FindChild (string n) {
			return children.FirstOrDefault (c => c.name == n);
		}

		// No rotation maths: the world axes stand for the object's own.
		public Vector3 up {
			get { return Vector3.up; }
			// The value set is dropped, whereas setting up in Unity rotates the transform.
			set { }
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print (object message) {
			Engine.Log ("print " + message);
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		public static Camera main {
			get { return GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> (); }
		}

		// From the camera along +z, bent by the point's offset from the screen's centre.
		public Ray ScreenPointToRay (Vector3 p) {
			float k = (float)Math.Tan (fieldOfView * Math.PI / 360) / (Screen.height / 2f);
			return new Ray (transform.position, new Vector3 ((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, 1).normalized);
		}
	}

	public class Collider : Component {
	}

	// An axis-aligned box around the object's position.
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component {
		public float drag;
		public float angularDrag;
		public Vector3 force;

		public void AddForce (Vector3 f) {
			force = force + f;
		}
	}

	public class Renderer : Component {
		bool shown = true;

		public bool enabled {
			get { return shown; }
			set {
				if (shown != value)
					Engine.Log ((value ? "renderer shown " : "renderer hidden ") + name);
				shown = value;
			}
		}
	}

	// A clip plays for a fixed few frames of running time.
	public class Animation : Behaviour {
		internal int framesLeft;

		public bool isPlaying {
			get { return framesLeft > 0; }
		}

		/// <summary>
		/// Any clip name is accepted and Play always returns true here, unlike Unity, which returns
		/// false when no clip of that name exists.
		/// </summary>
		public bool Play (string clip) {
			Engine.Log ("animation " + name + " " + clip);
			framesLeft = 3;
			return true;
		}

		public void CrossFade (string clip) {
			Play (clip);
		}

		public void Stop () {
			framesLeft = 0;
		}
	}

	// A sound is playing until the frame ends.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; internal set; }

		public void Play () {
			Engine.Log ("sound " + clip?.name);
			isPlaying = true;
		}

		/// <summary>
		/// Only logs here; Unity creates a temporary object that plays the clip at the position.
		/// </summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			Engine.Log ("sound " + clip?.name);
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public Collider collider;

		public Transform transform {
			get { return collider.transform; }
		}
	}

	public class Texture : Object {
		public int width = 64;
		public int height = 64;

		public Texture (string name) {
			this.name = name;
		}
	}

	public class Sprite : Object {
		public Sprite (string name) {
			this.name = name;
		}
	}

	public class AudioClip : Object {
		public AudioClip (string name) {
			this.name = name;
		}
	}

	public class GUISkin : Object {
		public GUISkin (string name) {
			this.name = name;
		}
	}

	public class HideInInspector : Attribute {
	}

	public class UnityException : Exception {
	}
}
