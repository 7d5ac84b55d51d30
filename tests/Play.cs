using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts with no stored prefs, running time and the start's scenes.
public abstract class Play {
	readonly StringWriter screen = new StringWriter ();

	protected Play () {
		PlayerPrefs.path = Path.Combine (Path.GetTempPath (), "PlayerPrefs-tests.txt");
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		AudioListener.pause = false;
		Engine.quit = false;
		Input.Press (new string[0]);
		Engine.output = screen;
	}

	// Plays the lines as frames and returns what the screen showed.
	protected string play (params string[] lines) {
		screen.GetStringBuilder ().Clear ();
		foreach (string line in lines)
			Game.Frame (line);
		return screen.ToString ();
	}

	// A level, started and ready to fire.
	protected weapon_controller level (int index = 1) {
		Game.Load (index);
		play ("", "", "", "");
		return player;
	}

	protected static GameObject find (string name) {
		return Engine.objects.Find (o => o.name == name);
	}

	protected weapon_controller player {
		get { return GameObject.FindGameObjectWithTag ("Player").GetComponent<weapon_controller> (); }
	}
}
