// Stand-in for Unity's UI (UnityEngine.UI), not the package itself: a Text and an Image that say on
// the stand-in's screen when they change.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		string value;

		public string text {
			get { return value; }
			set {
				if (this.value != value)
					Engine.Log ("text " + name + ": " + value);
				this.value = value;
			}
		}
	}

	public class Image : Behaviour {
		Sprite value;

		public Sprite sprite {
			get { return value; }
			set {
				if (this.value != value)
					Engine.Log ("image " + name + ": " + value?.name);
				this.value = value;
			}
		}
	}
}
