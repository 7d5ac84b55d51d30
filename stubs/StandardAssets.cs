// Stand-in for Unity's Standard Assets (UnityStandardAssets), not the package itself: plain
// behaviours that the scripts switch on and off or remove, and nothing else.
namespace UnityStandardAssets.Characters.FirstPerson {
	public class FirstPersonController : UnityEngine.MonoBehaviour {
	}
}

namespace UnityStandardAssets.Utility {
	public class TimedObjectDestructor : UnityEngine.MonoBehaviour {
	}
}
