// Stand-in for the CN Controls input package (CnControls), not the package itself: its on-screen
// buttons read the stand-in engine's Input.
namespace CnControls {
	public static class CnInputManager {
		public static bool GetButton (string name) {
			return UnityEngine.Input.GetButton (name);
		}

		public static bool GetButtonDown (string name) {
			return UnityEngine.Input.GetButtonDown (name);
		}
	}
}
