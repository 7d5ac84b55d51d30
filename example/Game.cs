// The start: stands in for the Unity player, and does its part and no more. It holds the build list,
// builds each scene in code from the scripts in src/ (the engine's scenes are not written, and the
// art is blank), and plays one frame a line of standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.Utility;
using WeaponType = weapon_controller.weaponType;

public static class Game {
	/// <summary>
	/// Index 0 is the menu, and any other index builds the same level. A level asked for by name is
	/// mapped through Array.IndexOf, so a name that is not listed gives -1 and Load then throws on
	/// levels[-1].
	/// </summary>
	public static readonly string[] levels = { "map00_menu", "map01", "map02" };
	// The scene's Events: the menu's, or the pause menu's in a level.
	public static Events events;

	/// <summary>
	/// Starts on the menu. It then runs one frame per input line until Application.Quit sets
	/// Engine.quit or standard input ends.
	/// </summary>
	public static void Main () {
		Load (0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Frame (line);
	}

	// The words of a line are what the player does in that frame.
	public static void Frame (string line) {
		// RemoveEmptyEntries turns an empty line into an empty array, so verb is null and nothing
		// is held. Such a frame releases every input, which lets a repeated name count as a new
		// press.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.FirstOrDefault ();
		// A command line holds no input, so "click ResumeGame", for example, also releases
		// whatever the previous frame held.
		bool command = verb == "click" || verb == "touch" || verb == "damage";
		Input.Press (command ? new string[0] : words);
		// Looked up before the command runs. The menu scene has no Player, so touch and damage
		// need a level.
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		// "click M a b" calls M on every behaviour of the events object, passing the remaining
		// words as converted by argument.
		if (verb == "click")
			Engine.Send (events.gameObject, words[1], words.Skip (2).Select (a => argument (words[1], a)).ToArray ());
		// "touch PistolAmmo" finds the first active object tagged PistolAmmo and passes its
		// collider to the player's OnTriggerEnter. Prefabs are outside Engine.objects, so only
		// copies placed in the scene can be touched.
		if (verb == "touch")
			Engine.Send (player, "OnTriggerEnter", GameObject.FindGameObjectWithTag (words[1]).GetComponent<Collider> ());
		// int.Parse throws when the word after damage is not a number.
		if (verb == "damage")
			Engine.Send (player, "applyDamage", int.Parse (words[1]));
		Engine.Frame ();
		// Application.LoadLevel only records the request, so the new scene is built after this
		// frame and its first frame comes from the next input line. Engine.Clear inside Load sets
		// the request back to null.
		if (Engine.level != null)
			Load (Engine.level is int index ? index : Array.IndexOf (levels, Engine.level));
	}

	/// <summary>
	/// For toggleWindow the word names a scene object, giving null when none matches. For any other
	/// method "7" becomes the int 7 and "en" stays a string.
	/// </summary>
	static object argument (string method, string a) {
		int number;
		if (method == "toggleWindow")
			return Engine.objects.Find (o => o.name == a);
		return int.TryParse (a, out number) ? number : a;
	}

	public static void Load (int index) {
		// Clearing first removes the old scene and its Awake/Start bookkeeping, so the new scene's
		// behaviours are woken again in the next frame.
		Engine.Clear ();
		Application.loadedLevel = index;
		Application.loadedLevelName = levels[index];
		if (index == 0) {
			events = buttons (new GameObject ("Events"));
			new GameObject ("Window");
		} else {
			level ();
		}
	}

	/// <summary>
	/// The five texts sit on children named after their buttons, so a change logs as "text NewGame:
	/// …".
	/// </summary>
	static Events buttons (GameObject go) {
		Events e = go.AddComponent<Events> ();
		e.skin = new GUISkin ("skin");
		e.newGame = child ("NewGame", go, Vector3.zero).AddComponent<Text> ();
		e.continueGame = child ("ContinueGame", go, Vector3.zero).AddComponent<Text> ();
		e.language = child ("Language", go, Vector3.zero).AddComponent<Text> ();
		e.exitGame = child ("ExitGame", go, Vector3.zero).AddComponent<Text> ();
		e.records = child ("Records", go, Vector3.zero).AddComponent<Text> ();
		return e;
	}

	/// <summary>
	/// The position is world-space and is not offset by the parent's position.
	/// </summary>
	static GameObject child (string name, GameObject parent, Vector3 position) {
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent.transform);
		go.transform.position = position;
		return go;
	}

	static GameObject box (string name, string tag, Vector3 position, Vector3 size) {
		GameObject go = new GameObject (name) { tag = tag };
		go.transform.position = position;
		go.AddComponent<BoxCollider> ().size = size;
		return go;
	}

	/// <summary>
	/// Put on the Item layer, which is index 1 once level() has set Engine.layers. Before that,
	/// NameToLayer gives -1.
	/// </summary>
	static GameObject item (string tag, Vector3 position) {
		GameObject go = box (tag, tag, position, Vector3.one);
		go.layer = LayerMask.NameToLayer ("Item");
		return go;
	}

	/// <summary>
	/// Taken out of the scene at once, so it serves only as a template for Instantiate.
	/// </summary>
	static GameObject prefab (string name) {
		return Engine.Prefab (new GameObject (name));
	}

	/// <summary>
	/// The model and its Muzzle child become a prefab, while the "&lt;name&gt;Position" holder and
	/// its AudioSource stay in the scene under the weapon camera. clipSize and maxClipSize both
	/// take clip, so each weapon starts with a full clip. ammoTagName is the name plus "Ammo",
	/// which matches the ammo items placed in level().
	/// </summary>
	static weapon_controller.Weapon weapon (string name, WeaponType type, int clip, int clips, int maxClips, float fireRate, float fireRadius, float damage, int bulletsPerShot, GameObject weaponCamera) {
		GameObject model = new GameObject (name);
		model.AddComponent<Animation> ();
		child ("Muzzle", model, Vector3.zero);
		GameObject position = child (name + "Position", weaponCamera, weaponCamera.transform.position);
		position.AddComponent<AudioSource> ();
		return new weapon_controller.Weapon {
			name = name, type = type, model = Engine.Prefab (model), muzzle = prefab ("MuzzleFlash"),
			position = position.transform, parent = weaponCamera.transform, tagName = name, ammoTagName = name + "Ammo",
			fireSound = new AudioClip (name + "Fire"), reloadSound = new AudioClip (name + "Reload"), readySound = new AudioClip (name + "Ready"),
			fireRate = fireRate, clipSize = clip, maxClipSize = clip, clips = clips, maxClips = maxClips, fireRadius = fireRadius,
			damage = damage, bulletMark = prefab ("BulletMark"), icon = new Sprite (name + "Icon"), bulletsPerShot = bulletsPerShot
		};
	}

	static void level () {
		// Must run before any NameToLayer call below. With the default list, "Item" would give -1.
		Engine.layers = new[] { "Default", "Item" };
		GameObject menu = new GameObject ("Menu") { tag = "Menu" };
		events = buttons (menu);
		new GameObject ("Controls") { tag = "Controls" };
		GameObject ad = new GameObject ("AD");

		// Frame finds the player by this tag for touch and damage.
		GameObject player = new GameObject ("Player") { tag = "Player" };
		weapon_controller wc = player.AddComponent<weapon_controller> ();
		player.AddComponent<GameMenu> ().AD = ad;
		player.AddComponent<PlayerController> ();
		player.AddComponent<FirstPersonController> ();
		// Height 1.6 matches the centres of the zombie's body and the crate, so a ray straight
		// along +z from here meets the body face at z 9.8.
		GameObject mainCamera = child ("MainCamera", player, new Vector3 (0, 1.6f, 0));
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera> ();
		GameObject weaponCamera = child ("WeaponCamera", mainCamera, mainCamera.transform.position);
		weaponCamera.tag = "WeaponCamera";
		weaponCamera.AddComponent<Camera> ();

		wc.skin = new GUISkin ("skin");
		wc.clipsRound = new Texture ("clipsRound");
		wc.button = new Texture ("button");
		wc.crosshair = new Texture ("crosshair");
		wc.sniperScope = new Texture ("sniperScope");
		wc.blood = new Texture ("blood");
		wc.bloodEffect = prefab ("Blood");
		wc.dirtEffect = prefab ("Dirt");
		// Item is layer 1, so itemsMask is 1 << 1 = 2. rayMask = ~2 covers every layer but Item,
		// so a raycast with it passes through the pickups.
		wc.itemsMask = 1 << LayerMask.NameToLayer ("Item");
		wc.rayMask = ~wc.itemsMask;
		wc.ammoPickup = new AudioClip ("ammoPickup");
		wc.pillsPickup = new AudioClip ("pillsPickup");
		wc.hitSound = new AudioClip ("hitSound");
		wc.deathSound = new AudioClip ("deathSound");
		wc.itemPickup = new AudioClip ("itemPickup");
		wc.weaponIcon = new GameObject ("WeaponIcon").AddComponent<Image> ();
		// Slots in the fixed order that the scripts read: 0 pistol, 1 rifle, 2 shotgun, 3 knife, 4 sniper.
		wc.weapons = new[] {
			weapon ("Pistol", WeaponType.pistol, 12, 36, 120, 0.3f, 2, 20, 1, weaponCamera),
			weapon ("Rifle", WeaponType.rifle, 30, 60, 240, 0.1f, 4, 15, 1, weaponCamera),
			weapon ("Shotgun", WeaponType.shotgun, 8, 16, 40, 0.8f, 30, 10, 6, weaponCamera),
			weapon ("Knife", WeaponType.knife, 1, 0, 0, 0.5f, 0, 50, 1, weaponCamera),
			weapon ("Sniper", WeaponType.sniper, 5, 10, 30, 1.5f, 0, 100, 1, weaponCamera),
			weapon ("Revolver", WeaponType.pistol, 6, 18, 60, 0.5f, 1, 40, 1, weaponCamera),
			weapon ("Uzi", WeaponType.rifle, 25, 50, 200, 0.1f, 6, 10, 1, weaponCamera),
		};
		// Only the pistol, which is current, and the knife are enabled at start. Slots 1, 2 and 4
		// to 6 stay disabled.
		wc.weapons[0].enabled = wc.weapons[0].current = wc.weapons[3].enabled = true;

		// A zombie ahead of the camera, and a crate behind it that shots push.
		GameObject zombie = new GameObject ("Zombie");
		// The parts are child boxes tagged by body part, so destroying the zombie removes all of
		// them. At z 10 the body spans y 1.1 to 2.1, the head 2.15 to 2.55, the leg 0 to 1.1, and
		// the hand x 0.65 to 0.95.
		zombie.AddComponent<zombie_controller> ();
		box ("Head", "zm_head", new Vector3 (0, 2.35f, 10), new Vector3 (0.4f, 0.4f, 0.4f)).transform.SetParent (zombie.transform);
		box ("Body", "zm_body", new Vector3 (0, 1.6f, 10), new Vector3 (1.2f, 1, 0.4f)).transform.SetParent (zombie.transform);
		box ("Hand", "zm_hand", new Vector3 (0.8f, 1.6f, 10), new Vector3 (0.3f, 0.3f, 0.3f)).transform.SetParent (zombie.transform);
		box ("Leg", "zm_leg", new Vector3 (0, 0.55f, 10), new Vector3 (0.4f, 1.1f, 0.4f)).transform.SetParent (zombie.transform);
		// Stands on the body's line at z 14, so a ray from z 12 reaches its front face at z 13.5.
		box ("Crate", "Untagged", new Vector3 (0, 1.6f, 14), Vector3.one).AddComponent<Rigidbody> ();

		// The knife has maxClips 0 and gets no ammo item. The other six are placed at x -5, with z
		// equal to their slot.
		for (int i = 0; i < wc.weapons.Length; i++)
			if (wc.weapons[i].maxClips > 0)
				item (wc.weapons[i].ammoTagName, new Vector3 (-5, 0, i));
		item ("Pills", new Vector3 (5, 0, 0));
		item ("MedKit", new Vector3 (5, 0, 2));

		WeaponCreator creator = new GameObject ("WeaponCreator").AddComponent<WeaponCreator> ();
		// One pickup prefab for each non-knife weapon, six in all, each tagged with its weapon's
		// name and on the Item layer.
		creator.weapons = wc.weapons.Where (w => w.type != WeaponType.knife).Select (w => Engine.Prefab (item (w.tagName, Vector3.zero))).ToArray ();
		foreach (GameObject pickup in creator.weapons) {
			pickup.name += "Pickup";
			pickup.AddComponent<TimedObjectDestructor> ();
		}
		// Eight points at x = i * 4 - 14, giving -14, -10, … 14, all at z 20.
		for (int i = 0; i < 8; i++)
			new GameObject ("WeaponSpawnPoint") { tag = "WeaponSpawnPoint" }.transform.position = new Vector3 (i * 4 - 14, 0, 20);

		// PropNear gets the weapon camera as its CustomCamera. PropFar, at z 40, gets none.
		GameObject near = box ("PropNear", "Untagged", new Vector3 (3, 0, 5), Vector3.one);
		near.AddComponent<Renderer> ();
		near.AddComponent<QT_DistanceDropout> ().CustomCamera = weaponCamera.GetComponent<Camera> ();
		GameObject far = box ("PropFar", "Untagged", new Vector3 (-3, 0, 40), Vector3.one);
		far.AddComponent<Renderer> ();
		far.AddComponent<QT_DistanceDropout> ();
	}
}
