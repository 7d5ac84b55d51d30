using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Stops and restores the player's moving and looking for the pause menu.
/// </summary>
public class PlayerController : MonoBehaviour {

	public void DisablePlayer() {
		GetComponent<FirstPersonController>().enabled = false;
	}

	public void EnablePlayer() {
		GetComponent<FirstPersonController>().enabled = true;
	}
}
