/*
 * Pauses and resumes the game on Escape. The pause state shows the menu and AD, hides controls,
 * disables the player, unlocks the cursor, pauses audio and stops time, and DisableMenu undoes
 * each step. Events.ResumeGame also calls DisableMenu.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour {



	GameObject menu;
	GameObject controls;
	public GameObject AD;

	// Use this for initialization
	void Start () {
		menu = GameObject.FindGameObjectWithTag ("Menu");
		controls = GameObject.FindGameObjectWithTag ("Controls");

		// Calling both leaves every object in the play state whatever the scene's initial setup
		// was.
		EnableMenu ();
		DisableMenu ();
	}
	
	// Update is called once per frame
	void Update () {


		if (Input.GetKeyDown (KeyCode.Escape)) {

			// The menu object's active state is the only pause flag.
			if (menu.activeSelf) {
				DisableMenu ();
			} else {
				EnableMenu ();
			}
		}

	}

	public void EnableMenu() {
		controls.SetActive (false);

		menu.SetActive (true);
		AD.SetActive(true);

		GetComponent<PlayerController>().DisablePlayer();
		GetComponent<weapon_controller>().unlockCursor ();
		AudioListener.pause = true;
		Time.timeScale = 0.0f;
	}

	public void DisableMenu() {
		Time.timeScale = 1.0f;

		AD.SetActive(false);
		menu.SetActive (false);

		GetComponent<PlayerController>().EnablePlayer();
		GetComponent<weapon_controller> ().lockCursor ();
		AudioListener.pause = false;

		controls.SetActive (true);
	}

}
