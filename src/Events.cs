/*
 * Handles scene loading, pause reset, saved progress and menu text language, keeping all of its
 * settings in PlayerPrefs. Each load method sets Time.timeScale back to 1, unpauses audio and sets
 * loading, so OnGUI covers the screen with a localized label while the next scene loads.
 * LoadMapById saves the map id and the current player's ammo, weapon and hp under fixed keys.
 * ContinueGame reloads the saved map id, and ResetSaveData writes a starting loadout under the
 * same keys. The language lives under "lang" (0 English, anything else Russian), which the Strings
 * getters also read.
 */
using UnityEngine;
using UnityEngine.UI;

public class Events : MonoBehaviour {
	/// <summary>
	/// Set by every load method and never cleared here, so once true the overlay is drawn on every
	/// OnGUI call.
	/// </summary>
	bool loading = false;
	public GUISkin skin;
	public Text newGame;
	public Text continueGame;
	public Text language;
	public Text exitGame;
	public Text records;


	void Start () {
		// Leaving a game paused by GameMenu can leave timeScale at 0 and audio paused, so the menu
		// scene restores both.
		if (Application.loadedLevelName == "map00_menu") {
			Time.timeScale = 1.0f;
			AudioListener.pause = false;
		}

		// With no saved key the default 0 gives English; either setter then saves "lang", so the
		// key exists afterwards.
		int lang = PlayerPrefs.GetInt ("lang", 0);
		if (lang == 0) {
			setEng ();
		} else {
			setRus ();
		}
	}


	public void LoadMap (string name) {
		// timeScale and audio pause are global and survive the scene change, so a load from the
		// paused menu would otherwise start the new scene frozen and silent.
		Time.timeScale = 1.0f;
		AudioListener.pause = false;
		loading = true;
		Application.LoadLevel (name);
	}

	public void toggleWindow(GameObject wnd) {
		wnd.SetActive (!wnd.activeSelf);
	}


	public void LoadMapById(int id) {
		// Saved before the loadout is read, so ContinueGame can still find this map even when the
		// try block fails.
		PlayerPrefs.SetInt ("map", id);

		// The menu scene has no Player, so the lookup gives null and reading it throws; the catch
		// lets loading go ahead without touching the saved loadout.
		try {
			GameObject player = GameObject.FindGameObjectWithTag("Player");

			weapon_controller weapon = player.GetComponent<weapon_controller>();
			// Slots 0, 1 and 2 are read as pistol, rifle and shotgun, matching the keys
			// ResetSaveData writes.
			int pistolClipSize = weapon.weapons[0].clipSize;
			int pistols = weapon.weapons[0].clips;

			int rifleClipSize = weapon.weapons[1].clipSize;
			int rifleClips = weapon.weapons[1].clips;

			int shotgunClipSize = weapon.weapons[2].clipSize;
			int shotgunClips = weapon.weapons[2].clips;

			// Stores the GameObject's name, which is the same kind of value as "Knife" in
			// ResetSaveData.
			string currentWeaponName = weapon.currentWeapon.name;

			int hp = weapon.hp;
			PlayerPrefs.SetInt("pistolClipSize", pistolClipSize);
			PlayerPrefs.SetInt("pistols", pistols);

			PlayerPrefs.SetInt("rifleClipSize", rifleClipSize);
			PlayerPrefs.SetInt("rifleClips", rifleClips);

			PlayerPrefs.SetInt("shotgunClipSize", shotgunClipSize);
			PlayerPrefs.SetInt("shotgunClips", shotgunClips);

			PlayerPrefs.SetString("weapon", currentWeaponName);
			PlayerPrefs.SetInt("hp", hp);
		} catch(System.Exception e) {
			print(e.Message);
		}

		Time.timeScale = 1.0f;
		AudioListener.pause = false;
		loading = true;
		// LoadLevel(int) takes a build index, so id is both the saved "map" value and the scene
		// index.
		Application.LoadLevel (id);
	}

	public void ResetSaveData() {
		// Starting loadout, e.g. a 12-round pistol clip with 80 under "pistols" and no rifle or
		// shotgun ammo. "map" is left alone, so ContinueGame still sees the last map.
		PlayerPrefs.SetInt ("pistolClipSize", 12);
		PlayerPrefs.SetInt ("pistols", 80);

		PlayerPrefs.SetInt ("rifleClipSize", 30);
		PlayerPrefs.SetInt ("rifleClips", 0);

		PlayerPrefs.SetInt ("shotgunClipSize", 8);
		PlayerPrefs.SetInt ("shotgunClips", 0);

		PlayerPrefs.SetString("weapon", "Knife");
		PlayerPrefs.SetInt ("hp", 100);
	}




	public void ReloadMap () {
		Time.timeScale = 1.0f;
		AudioListener.pause = false;
		loading = true;
		// PlayerPrefs are not rewritten here, so the reloaded scene gets whatever loadout was last
		// saved.
		Application.LoadLevel (Application.loadedLevel);
	}
	public void ContinueGame() {
		int map = PlayerPrefs.GetInt ("map", 0);
		// A saved 0, or no key at all, leaves the button doing nothing, so build index 0 is never
		// continued.
		if (map > 0) {
			Time.timeScale = 1.0f;
			AudioListener.pause = false;
			loading = true;
			Application.LoadLevel (map);
		}
	}
	public void ResumeGame() {
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		// Outside a level no tagged Player exists, and the call then does nothing.
		if(player != null) {
			GameMenu menu = player.GetComponent<GameMenu>();
			menu.DisableMenu();
		}
	}
	public void QuitGame() {
		Application.Quit();
	}
	void OnGUI() {
		if(loading) {
			GUI.skin = skin;
			GUI.Box(new Rect(0,0,Screen.width, Screen.height), string.Empty);
			GUI.Label(new Rect(0,0,Screen.width, Screen.height), Strings.loading);
		}
	}

	public void changeLanguage() {
		// Applies the opposite of the saved language; each setter saves its own value, so repeated
		// calls alternate.
		int lang = PlayerPrefs.GetInt ("lang", 1);
		if (lang == 0) {
			setRus ();
		} else {
			setEng ();
		}
	}

	void setEng() {
		newGame.text = "New Game";
		continueGame.text = "Continue Game";
		// Only language and records are null-checked; the other three Text fields must be
		// assigned.
		if (language != null)
			language.text = "Language";
		exitGame.text = "Exit";
		if(records != null)
			records.text = "Records";
		
		// Saving here makes the Strings getters and the loading label follow the new language.
		PlayerPrefs.SetInt ("lang", 0);
	}

	void setRus() {
		newGame.text = "Новая игра";
		continueGame.text = "Продолжить";
		if (language != null)
			language.text = "Язык";
		exitGame.text = "Выход";
		if (records != null)
			records.text = "Рекорды";
		
		PlayerPrefs.SetInt ("lang", 1);
	}
}
