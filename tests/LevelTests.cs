/*
 * Each test builds a level through the Play base and feeds it input lines with play, one frame per
 * line, then checks the logged text that play returns together with the scene's objects. The
 * numbers checked follow from the slots, hit boxes and positions that Game.level sets up: 12-round
 * pistol clips, the zombie at z 10 and the crate at z 14.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.Utility;
using Xunit;

// A level as a player plays it, and the rules that it rests on.
public class LevelTests : Play {
	/// <summary>
	/// Looked up again on every access rather than kept.
	/// </summary>
	static zombie_controller zombie {
		get { return find ("Zombie").GetComponent<zombie_controller> (); }
	}

	[Fact]
	public void EscapePausesAndResumeUndoesIt () {
		weapon_controller wc = level ();
		Assert.Contains ("screen: nothing", play ("Escape"));
		Assert.Equal (0, Time.timeScale);
		Assert.True (AudioListener.pause);
		Assert.True (wc.GetComponent<GameMenu> ().AD.activeSelf);
		Assert.False (wc.GetComponent<FirstPersonController> ().enabled);
		Assert.Equal (CursorLockMode.None, Cursor.lockState);
		Assert.Contains ("box \"12/36\"", play ("click ResumeGame"));
		Assert.Equal (1, Time.timeScale);
		Assert.False (AudioListener.pause);
		Assert.False (wc.GetComponent<GameMenu> ().AD.activeSelf);
		Assert.True (wc.GetComponent<FirstPersonController> ().enabled);
		Assert.Equal (CursorLockMode.Locked, Cursor.lockState);
		// The empty frame between the two Escapes releases the key, so the second Escape counts as
		// a new press and undoes the first.
		play ("Escape", "", "Escape");
		Assert.Equal (1, Time.timeScale);
		Assert.Null (GameObject.FindGameObjectWithTag ("Menu"));
	}

	[Fact]
	public void HotkeysAndPrevNextSkipDisabledSlots () {
		weapon_controller wc = level ();
		Assert.Equal ("Pistol", wc.currentWeapon.name);
		// The shotgun slot is disabled, so Alpha3 leaves the pistol selected. The empty frames
		// after each switch give it frames to finish.
		play ("Alpha3", "", "");
		Assert.Equal ("Pistol", wc.currentWeapon.name);
		play ("Alpha1", "", "");
		Assert.Equal ("Knife", wc.currentWeapon.name);
		play ("Next", "", "");
		Assert.Equal ("Pistol", wc.currentWeapon.name);
		play ("Prev", "", "");
		Assert.Equal ("Knife", wc.currentWeapon.name);
		foreach (weapon_controller.Weapon w in wc.weapons)
			w.enabled = false;
		// With every slot disabled, Next and Prev must still return. The ten-second wait fails the
		// test if they keep searching forever.
		Assert.True (Task.Run (() => play ("Next", "", "Prev")).Wait (10000));
		Assert.Equal ("Knife", wc.currentWeapon.name);
	}

	[Fact]
	public void PistolShotHitsTheZombie () {
		weapon_controller wc = level ();
		// Pistol damage 20 takes hp from 100 to 80, and one round leaves the clip at 11 of 12 with
		// 36 spares.
		string screen = play ("Fire");
		Assert.Contains ("created Blood", screen);
		Assert.Contains ("box \"11/36\"", screen);
		Assert.Equal (80, zombie.hp);
	}

	[Fact]
	public void DamageDependsOnTheBodyPart () {
		level ();
		// From x 0.8 the straight ray meets only the hand box (x 0.65 to 0.95), since the body
		// ends at x 0.6. The hand costs 10 hp (100 to 90) and the leg at height 0.5 costs 20 (90
		// to 70). The head shot then destroys the zombie with 70 hp left.
		Camera.main.transform.position = new Vector3 (0.8f, 1.6f, 0);
		play ("Fire", "", "", "");
		Assert.Equal (90, zombie.hp);
		Camera.main.transform.position = new Vector3 (0, 0.5f, 0);
		play ("Fire", "", "", "");
		Assert.Equal (70, zombie.hp);
		Camera.main.transform.position = new Vector3 (0, 2.35f, 0);
		Assert.Contains ("destroyed Zombie", play ("Fire"));
	}

	[Fact]
	public void EachWeaponTypeFiresItsOwnWay () {
		weapon_controller wc = level ();
		// Fire held for five frames counts as a single press, so the pistol fires once and the
		// clip goes to 11.
		play ("Fire", "Fire", "Fire", "Fire", "Fire");
		Assert.Equal (11, wc.currentWeapon.clipSize);
		wc.weapons[1].enabled = wc.weapons[2].enabled = true;
		play ("Alpha4", "", "", "", "", "", "", "");
		string screen = play ("Fire", "", "");
		// The shotgun fires six pellets of 10 each, and each one logs Blood. The zombie, already
		// at 80 after the pistol shot, drops to 20.
		Assert.Equal (6, screen.Split ("created Blood").Length - 1);
		Assert.Equal (20, zombie.hp);
		play ("Alpha3", "", "", "Fire", "Fire", "Fire", "Fire", "Fire", "Fire");
		// The rifle keeps firing while Fire is held. A clip below 28 of 30 means at least three
		// shots.
		Assert.True (wc.currentWeapon.clipSize < 28);
	}

	[Fact]
	public void ShotsMarkAndPushWhatIsNotAZombie () {
		level ();
		// At z 12 the camera is past the zombie, so the ray hits the crate's front face at z 13.5.
		// The push comes out nearly along +z.
		Camera.main.transform.position = new Vector3 (0, 1.6f, 12);
		string screen = play ("Fire");
		Assert.Contains ("created Dirt", screen);
		Assert.Contains ("created BulletMark", screen);
		Vector3 force = find ("Crate").GetComponent<Rigidbody> ().force;
		Assert.InRange (force.x, -20, 20);
		Assert.InRange (force.z, 2990, 3000);
	}

	[Fact]
	public void KnifeReachesOnlyTwoUnits () {
		weapon_controller wc = level ();
		// From z 0 the zombie is 10 units away, so the knife leaves it at 100. From z 8 the body
		// face at z 9.8 is 1.8 away, which is in reach, and a hit costs 50. The knife's
		// single-round clip stays at 1.
		play ("Alpha1", "", "", "", "", "Fire", "", "", "", "", "");
		Assert.Equal (100, zombie.hp);
		Camera.main.transform.position = new Vector3 (0, 1.6f, 8);
		play ("Fire");
		Assert.Equal (50, zombie.hp);
		Assert.Equal (1, wc.currentWeapon.clipSize);
	}

	[Fact]
	public void ReloadButtonRefillsTheClip () {
		weapon_controller wc = level ();
		// One shot and a reload refill the clip to 12 by taking one round from the spares, so 36
		// becomes 35.
		play ("Fire", "", "", "", "Reload", "", "", "");
		Assert.Equal (12, wc.currentWeapon.clipSize);
		Assert.Equal (35, wc.currentWeapon.clips);
	}

	[Fact]
	public void AutomaticReloadMovesOnlyWhatTheSparesHold () {
		weapon_controller wc = level ();
		wc.currentWeapon.clipSize = 1;
		wc.currentWeapon.clips = 5;
		// With 1 round in the clip and 5 spares, the automatic reload can move only 5, which
		// leaves clip 5 and no spares.
		play ("Fire", "", "", "", "", "", "", "");
		Assert.Equal (5, wc.currentWeapon.clipSize);
		Assert.Equal (0, wc.currentWeapon.clips);
	}

	[Fact]
	public void ShotgunLoadsShellByShellAndFireInterrupts () {
		weapon_controller wc = level ();
		wc.weapons[2].enabled = true;
		// Two shells fired take the shotgun's clip from 8 to 6.
		play ("Alpha4", "", "", "", "", "", "", "", "Fire", "", "", "", "", "", "", "", "", "Fire", "", "", "", "", "", "", "", "");
		Assert.Equal (6, wc.currentWeapon.clipSize);
		play ("Reload", "");
		// A reload loads one shell, so the clip goes to 7 and the spares drop from 16 to 15. Fire
		// during loading then ends the reload without a shot, and weapon changes are allowed
		// again.
		Assert.Equal (7, wc.currentWeapon.clipSize);
		play ("Fire", "", "", "", "", "", "", "", "", "");
		Assert.Equal (7, wc.currentWeapon.clipSize);
		Assert.Equal (15, wc.currentWeapon.clips);
		Assert.False (wc.currentWeapon.reloading);
		Assert.True (wc.canChange);
	}

	[Fact]
	public void SniperAimZoomsWithTheScope () {
		weapon_controller wc = level ();
		wc.weapons[4].enabled = true;
		play ("Alpha5", "", "");
		// Holding Aim for eight frames zooms the field of view below 16, draws the scope and turns
		// off the weapon camera. A frame without Aim turns that camera back on.
		string screen = play ("Aim", "Aim", "Aim", "Aim", "Aim", "Aim", "Aim", "Aim");
		Assert.Contains ("texture sniperScope", screen);
		Assert.True (Camera.main.fieldOfView < 16);
		Assert.False (GameObject.FindGameObjectWithTag ("WeaponCamera").GetComponent<Camera> ().enabled);
		play ("");
		Assert.True (GameObject.FindGameObjectWithTag ("WeaponCamera").GetComponent<Camera> ().enabled);
		// Switching to slot 2 while aiming drops the scope and restores the field of view to 60.
		screen = play ("Aim", "Aim", "Aim Alpha2", "");
		Assert.DoesNotContain ("sniperScope", screen.Substring (screen.LastIndexOf ("screen:")));
		Assert.Equal (60, Camera.main.fieldOfView);
		Assert.True (GameObject.FindGameObjectWithTag ("WeaponCamera").GetComponent<Camera> ().enabled);
	}

	[Fact]
	public void PickupsGiveWeaponsAmmoAndHealth () {
		weapon_controller wc = level ();
		play ("touch Rifle", "", "");
		Assert.Equal ("Rifle", wc.currentWeapon.name);
		Assert.True (wc.weapons[1].enabled);
		play ("touch PistolAmmo");
		// Pistol ammo adds one clip, so 36 becomes 48. Shotgun ammo is capped at maxClips, so 35
		// becomes 40 rather than 43.
		Assert.Equal (48, wc.weapons[0].clips);
		wc.weapons[2].clips = 35;
		play ("touch ShotgunAmmo");
		Assert.Equal (40, wc.weapons[2].clips);
		wc.hp = 50;
		play ("touch Pills");
		// Pills add 25 (50 to 75). The MedKit fills hp to 100 and leaves the scene.
		Assert.Equal (75, wc.hp);
		play ("touch MedKit");
		Assert.Equal (100, wc.hp);
		Assert.Null (GameObject.FindGameObjectWithTag ("MedKit"));
	}

	[Fact]
	public void DamageShowsBloodAndDeathStopsThePlayer () {
		weapon_controller wc = level ();
		// A hit draws the blood texture at an alpha below 1.
		Assert.Contains ("texture blood alpha", play ("damage 5"));
		Assert.Equal (95, wc.hp);
		// After damage 95, hp is 0. The Fire frame then draws nothing and shoots nothing, and
		// death adds a Rigidbody to the main camera.
		string screen = play ("damage 95", "Fire");
		Assert.Equal (0, wc.hp);
		Assert.Contains ("screen: nothing", screen);
		Assert.DoesNotContain ("created Blood", screen);
		Assert.NotNull (Camera.main.GetComponent<Rigidbody> ());
		Assert.False (wc.GetComponent<FirstPersonController> ().enabled);
		Assert.Equal (CursorLockMode.None, Cursor.lockState);
		Game.Load (1);
		// Repeats the death with no weapon current.
		foreach (weapon_controller.Weapon w in player.weapons)
			w.current = false;
		play ("", "damage 100");
		Assert.NotNull (Camera.main.GetComponent<Rigidbody> ());
		Assert.False (player.GetComponent<FirstPersonController> ().enabled);
	}

	[Fact]
	public void HudShowsAmmoHpAndCrosshair () {
		Game.Load (1);
		// The HUD shows clip/spares and hp, each beside a clipsRound texture, then the crosshair.
		// The knife, reached with Alpha1, shows "-/-".
		Assert.Contains ("screen: texture clipsRound | box \"12/36\" | texture clipsRound | box \"100\" | texture crosshair", play (""));
		Assert.Contains ("box \"-/-\"", play ("", "", "", "Alpha1"));
	}

	[Fact]
	public void PropsDropOutByDistanceFromTheirCamera () {
		level ();
		Assert.True (find ("PropNear").GetComponent<Renderer> ().enabled);
		// PropFar at z 40 starts hidden. With the main camera moved to z 35, both props are shown
		// after one frame.
		Assert.False (find ("PropFar").GetComponent<Renderer> ().enabled);
		Camera.main.transform.position = new Vector3 (0, 0, 35);
		play ("");
		Assert.True (find ("PropNear").GetComponent<Renderer> ().enabled);
		Assert.True (find ("PropFar").GetComponent<Renderer> ().enabled);
	}

	[Fact]
	public void SpawnerPlacesEachPickupAtItsOwnPoint () {
		level ();
		Vector3[] points = GameObject.FindGameObjectsWithTag ("WeaponSpawnPoint").Select (p => p.transform.position).ToArray ();
		GameObject[] pickups = Engine.objects.Where (o => o.name.EndsWith ("Pickup")).ToArray ();
		// There are six pickups, one per non-knife weapon, each at a different one of the eight
		// spawn points and none with a TimedObjectDestructor.
		Assert.Equal (6, pickups.Select (p => p.transform.position).Distinct ().Count ());
		Assert.All (pickups, p => Assert.Contains (p.transform.position, points));
		Assert.All (pickups, p => Assert.Null (p.GetComponent<TimedObjectDestructor> ()));
	}
}
