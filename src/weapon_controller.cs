using System;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;

public class weapon_controller : MonoBehaviour {
public enum weaponType{pistol,rifle,knife,sniper,shotgun};
public delegate void weaponTaken(Weapon wpn);
public event weaponTaken WeaponTaken;
public GUISkin skin;
public Texture clipsRound;
public Texture button;
public Texture crosshair;
public GameObject bloodEffect;
public GameObject dirtEffect;
public LayerMask rayMask;
public LayerMask itemsMask;
public AudioClip ammoPickup;
public AudioClip pillsPickup;
public AudioClip hitSound;
public AudioClip deathSound;
public Image weaponIcon;
public Texture sniperScope;
public Texture blood;
public AudioClip itemPickup;
[HideInInspector]
public GameObject currentModel;
[HideInInspector]
public Weapon currentWeapon;
bool draw;
bool drawSniper;
bool prepare;
public Weapon[] weapons;
public int hp=100;
public int maxHp=100;
float _dmg;
[HideInInspector]
public bool canChange = true;
int weaponIndex;
[Serializable]
public class Weapon
{
	public string name;
	public bool enabled;
	public GameObject model;
	public GameObject muzzle;
	public Transform position;
	public Transform parent;
	public string tagName;
	public string ammoTagName;
	public bool current;
	public weaponType type;
	public AudioClip fireSound;
	public AudioClip reloadSound;
	public AudioClip readySound;
	public float fireRate;
	public int clipSize;
	public int maxClipSize;
	public int clips;
	public int maxClips;
	public float fireRadius;
	public float damage;
	[HideInInspector]
	public float _fireRate;
	[HideInInspector]
	public int need;
	[HideInInspector]
	public bool reloading;
	public GameObject bulletMark;
	public Sprite icon;
	public int bulletsPerShot=1;
}
GameObject menu;
void Awake(){
// FindGameObjectWithTag returns only active objects, so the menu must be active at Awake; OnGUI
// reads it every frame.
menu=GameObject.FindGameObjectWithTag("Menu");
}
void Start(){
	// The loadout that Events stored (ResetSaveData, LoadMapById); a key never stored leaves the
	// scene's value.
	weapons[0].clipSize=PlayerPrefs.GetInt("pistolClipSize",weapons[0].clipSize);
	weapons[0].clips=PlayerPrefs.GetInt("pistols",weapons[0].clips);
	weapons[1].clipSize=PlayerPrefs.GetInt("rifleClipSize",weapons[1].clipSize);
	weapons[1].clips=PlayerPrefs.GetInt("rifleClips",weapons[1].clips);
	weapons[2].clipSize=PlayerPrefs.GetInt("shotgunClipSize",weapons[2].clipSize);
	weapons[2].clips=PlayerPrefs.GetInt("shotgunClips",weapons[2].clips);
	hp=PlayerPrefs.GetInt("hp",hp);
	string stored=PlayerPrefs.GetString("weapon","");
	//Цикл проверки оружия
	foreach (Weapon w in weapons) {
		if (stored != "") {
			w.current = w.name == stored;
			w.enabled |= w.current;
		}
		//Если оружие помечено как текущее - переключаемся на него при старте уровня
		if (w.current) {
			// switchWeapon ignores a disabled weapon, so a current flag on a disabled one leaves
			// nothing equipped, and the loop still stops at the first flagged entry.
			switchWeapon(w);
			break;
		}
	}
}

public void lockCursor(){
		GameObject m=GameObject.FindGameObjectWithTag("Menu");
	// The cursor stays free while the menu is open; it is locked again on the next Fire press.
	if(m==null||!m.activeSelf){
	//Фиксируем мышку в центре экрана при отключении курсора
	Cursor.lockState=CursorLockMode.Locked;
	Cursor.visible=false;
	}
}
public void unlockCursor(){
	Cursor.lockState=CursorLockMode.None;
	Cursor.visible=true;
}

void FixedUpdate(){
	if (currentWeapon != null) {
					//Если текущее время перезарядки (не равно нулю) не больше задержки между выстрелами - увеличиваем его
					if (currentWeapon._fireRate <= currentWeapon.fireRate) {
							currentWeapon._fireRate += 0.1f;
					}
			//Если оружие в состоянии перезарядки - проверяем воспроизводит ли аниматор какую либо анимацию
			if (currentWeapon.reloading) {
					if (!currentModel.GetComponent<Animation> ().isPlaying) {
							//Если оружие не является дробовиком - то перезаряжаем его и вычитаем время перезарядки
							if (currentWeapon.clips > 0) {
					if(currentWeapon.type!=weaponType.shotgun){
							canChange=true;
							// A non-shotgun reload moves the whole need in one go once the Reload
							// animation ends. reloadWeapon has already capped need at clips, so
							// clips never drops below zero. With maxClipSize 30, clipSize 12 and
							// clips 10, need is 10, which leaves clipSize 22 and clips 0.
							currentWeapon.clipSize += currentWeapon.need;
							currentWeapon.clips -= currentWeapon.need;
							currentWeapon.reloading = false;
					}else if(currentWeapon.need>0){
						// The shotgun loads one shell on each step that finds the previous
						// animation finished, counting need down to zero before the Ready branch
						// runs.
						currentModel.GetComponent<Animation>().CrossFade("ClipIn");
						currentWeapon.clipSize+=1;
						currentWeapon.clips-=1;
						currentWeapon.need-=1;
						AudioSource sAudio=currentWeapon.position.gameObject.GetComponent<AudioSource>();
						sAudio.clip=currentWeapon.reloadSound;
						if(!sAudio.isPlaying){
						sAudio.Play();
						}
						//Если при этом обойма ещё не полная - то вычитаем количество патрон из запасной обоймы, таким образом проигрывая количество анимаций таскания патронов в магазин
					}else if(!currentModel.GetComponent<Animation>().isPlaying){
						currentModel.GetComponent<Animation>().CrossFade("Ready");
						currentWeapon.reloading=false;
						AudioSource sAudio=currentWeapon.position.gameObject.GetComponent<AudioSource>();
						sAudio.clip=currentWeapon.readySound;
						sAudio.Play();
					}
						} else {
					//Если у нас уже не осталось больше обойм - проигрываем анимацию готовности к работе, без подтягивания обоймы
					if(currentWeapon.type==weaponType.shotgun){
						if(currentWeapon.reloading){
							currentModel.GetComponent<Animation>().CrossFade("Ready");
							currentWeapon.reloading=false;
							AudioSource sAudio=currentWeapon.position.gameObject.GetComponent<AudioSource>();
							sAudio.clip=currentWeapon.readySound;
							sAudio.Play();
					}
								
					}else{
							currentWeapon.need = 0;
							currentWeapon.reloading = false;
										}
								}
						}
				}else if(currentWeapon.type==weaponType.shotgun){
					//Также проигрываем анимацию готовности к работе если дробовик перезарядился
					if(!currentModel.GetComponent<Animation>().isPlaying){
					// The shotgun reload branch never sets canChange back, so it is restored here
					// once reloading is over and the Ready animation has stopped.
					canChange=true;	
					}
				}
		}
	//Если параметр меняющийся при получении урона больше нуля - уменьшаем его
	if (_dmg > 0) {
		// _dmg decays by 0.1 per physics step and sets the blood overlay alpha as _dmg/10, so a
		// 10-point hit shows it fully opaque and it fades out over about 100 steps.
		_dmg -= 0.1f;
	}
	//Аналогично параметру изменения оружия - отслеживаем воспроизводится ли какая либо анимация, чтоб оружие можно было сменить
	if (prepare&&!currentModel.GetComponent<Animation>().isPlaying) {
		prepare = false;
	}
	//Если патроны закончились и ничего не воспроизводится - автомат перезаряжает оружие автоматически
		if(currentWeapon != null && currentModel != null && currentWeapon.clipSize==0 && !currentModel.GetComponent<Animation>().isPlaying && canChange){
			canChange=false;
			currentWeapon.need=currentWeapon.maxClipSize-currentWeapon.clipSize;
			reloadWeapon();
		}
}
public void reloadWeapon ()
{
	//Если в запасе есть патроны - запускаем процедуру перезарядки
	if (currentWeapon.clips > 0) {
		//Если патроны в запасе меньше необходимо для полного бекапа - необходимое количество приравнивается к запасному количеству
		if(currentWeapon.clips<currentWeapon.need){
			currentWeapon.need = currentWeapon.clips;
		}
		//Если оружие не является дробовиком - разница в том что у дробовика другая анимация перезарядки
		if (currentWeapon.type != weaponType.shotgun) {
			if (currentWeapon.clipSize > 0) {
				currentModel.GetComponent<Animation> ().CrossFade ("Reload");
			} else {
				currentModel.GetComponent<Animation> ().CrossFade ("ReloadEmpty");
			}
			//Проверяем - запускается ли звук перезарядки
			AudioSource sAud = currentWeapon.position.gameObject.GetComponent<AudioSource> ();
			if (sAud.clip != currentWeapon.reloadSound && currentWeapon.type!= weaponType.shotgun) {
				sAud.clip = currentWeapon.reloadSound;
				if (!sAud.isPlaying) {
					sAud.Play ();
				}
			}
		}
		//Оружие перешло в состояние перезарядки
		currentWeapon.reloading = true;
	} else {
		// With no spare rounds there is nothing to play, so canChange is released at once;
		// otherwise the auto-reload and the Reload button would leave it stuck at false.
		canChange=true;
	}
}
	void Update(){
		//Горячие клавиши переключения оружия
		if(Input.GetKeyDown(KeyCode.Alpha1)){
			// Keys 1 to 7 map to fixed slots in this order, so weapons must hold at least seven
			// entries; key 1 selects slot 3.
			switchWeapon(weapons[3]);
		}
		if(Input.GetKeyDown(KeyCode.Alpha2)){
			switchWeapon(weapons[0]);
		}
		if(Input.GetKeyDown(KeyCode.Alpha3)){
			switchWeapon(weapons[1]);
		}
		if(Input.GetKeyDown(KeyCode.Alpha4)){
			switchWeapon(weapons[2]);
		}
		if(Input.GetKeyDown(KeyCode.Alpha5)){
			switchWeapon(weapons[4]);
		}
		if(Input.GetKeyDown(KeyCode.Alpha6)){
			switchWeapon(weapons[5]);
		}
		if(Input.GetKeyDown(KeyCode.Alpha7)){
			switchWeapon(weapons[6]);
		}
		//Виртуальные клавиши переключения оружия
		if(CnControls.CnInputManager.GetButtonDown("Prev")){
			// Any exception, such as one from an empty weapons array, is swallowed so the press
			// does nothing.
			try{
				int w=weaponIndex-1;
				if(w<0){
					w=weapons.Length-1;
				}
				// This steps past disabled slots, wrapping around at both ends, and stops back at the
				// current slot when no other is enabled.
				while(!weapons[w].enabled&&w!=weaponIndex){
					w--;
					if(w<0){
						w=weapons.Length-1;
					}
					}
					switchWeapon(weapons[w]);
			}catch{}
		}
		if(CnControls.CnInputManager.GetButtonDown("Next")){
			try{
				int w=weaponIndex+1;
				if(w>weapons.Length-1){
					w=0;
				}
				while(!weapons[w].enabled&&w!=weaponIndex){
					w++;
					if(w>weapons.Length-1){
					w=0;
					}
					}
					switchWeapon(weapons[w]);
			}catch{}
		}
		if(CnControls.CnInputManager.GetButtonDown("Fire")){
			lockCursor();
		}
		if (currentWeapon != null && Time.timeScale > 0f) {
					//Логика при перезарядке
					if (CnControls.CnInputManager.GetButtonDown ("Reload")&&canChange && currentWeapon.clipSize<currentWeapon.maxClipSize) {
						canChange=false;
							currentWeapon.need=currentWeapon.maxClipSize-currentWeapon.clipSize;
							reloadWeapon();
					}
					//Группа условий для каждого типа оружия, данный фрагмент для пистолетов
					if (currentWeapon.type == weaponType.pistol) {
						//Звук производства выстрела, срабатывает в случае 
						if (CnControls.CnInputManager.GetButtonDown("Fire") && canChange && !prepare && currentWeapon._fireRate>=currentWeapon.fireRate && currentWeapon.clipSize > 0) {
								currentModel.GetComponent<Animation> ().Stop ();
								currentModel.GetComponent<Animation> ().Play ("Fire");
								Fire ();
								Transform muzzle = currentModel.transform.FindChild ("Muzzle");
								GameObject sh = ((GameObject)Instantiate (currentWeapon.muzzle, muzzle.position, muzzle.rotation));
								sh.transform.localScale = muzzle.localScale;
								sh.transform.SetParent (muzzle);
								currentWeapon.clipSize -= 1;
								currentWeapon._fireRate = 0;
								currentWeapon.position.gameObject.GetComponent<AudioSource> ().clip = currentWeapon.fireSound;
								currentWeapon.position.gameObject.GetComponent<AudioSource> ().Play ();
						}
			}else if (currentWeapon.type == weaponType.sniper) {
			//Производим выстрел из снайперской винтовки
			if (CnControls.CnInputManager.GetButtonDown ("Fire") && canChange && !prepare && currentWeapon._fireRate>=currentWeapon.fireRate && currentWeapon.clipSize > 0) {
								currentModel.GetComponent<Animation> ().Stop ();
								currentModel.GetComponent<Animation> ().Play ("Fire");
								Fire ();
								Transform muzzle = currentModel.transform.FindChild ("Muzzle");
								GameObject sh = ((GameObject)Instantiate (currentWeapon.muzzle, muzzle.position, muzzle.rotation));
								sh.transform.localScale = muzzle.localScale;
								sh.transform.SetParent (muzzle);
								currentWeapon.clipSize -= 1;
								currentWeapon._fireRate = 0;
								currentWeapon.position.gameObject.GetComponent<AudioSource> ().clip = currentWeapon.fireSound;
								currentWeapon.position.gameObject.GetComponent<AudioSource> ().Play ();
							}
			//Прицеливание для снайперской винтовки, срабатывает в отличии от остального оружия при зажатии кнопки прицеливания
			if (canChange && !prepare) {
								if (CnControls.CnInputManager.GetButton ("Aim")) {
										drawSniper = true;
										// This moves the field of view halfway to the target each
										// frame, so zoom speed depends on frame rate: 60 becomes
										// 37.5, then 26.25, and approaches 15.
										Camera.main.fieldOfView = Mathf.Lerp (Camera.main.fieldOfView, 15, 0.5f);
										//Отключаем альтернативную камеру при прицеливании
										if (GameObject.FindGameObjectWithTag("WeaponCamera").GetComponent<Camera> ().enabled == true) {
												GameObject.FindGameObjectWithTag("WeaponCamera").GetComponent<Camera> ().enabled = false;
										}
								} else {
										if (!GameObject.FindGameObjectWithTag ("WeaponCamera").GetComponent<Camera> ().enabled) {
												GameObject.FindGameObjectWithTag ("WeaponCamera").GetComponent<Camera> ().enabled = true;
										}
										Camera.main.fieldOfView = Mathf.Lerp (Camera.main.fieldOfView, 60, 0.5f);
										drawSniper = false;
								}
						} else {
								if (!GameObject.FindGameObjectWithTag ("WeaponCamera").GetComponent<Camera> ().enabled) {
										GameObject.FindGameObjectWithTag ("WeaponCamera").GetComponent<Camera> ().enabled = true;
								}
								Camera.main.fieldOfView = Mathf.Lerp (Camera.main.fieldOfView, 60, 0.5f);
								drawSniper = false;
						}
				} else if (currentWeapon.type == weaponType.rifle) {

						// GetButton rather than GetButtonDown makes the rifle keep firing while
						// the button is held, limited only by fireRate and the clip.
						if (CnControls.CnInputManager.GetButton("Fire") && canChange &&!prepare && currentWeapon._fireRate >=currentWeapon.fireRate &&currentWeapon.clipSize > 0) {
		
								currentModel.GetComponent<Animation> ().Stop ();
								currentModel.GetComponent<Animation> ().Play ("Fire");
								Fire ();
								Transform muzzle = currentModel.transform.FindChild ("Muzzle");
								GameObject sh = ((GameObject)Instantiate (currentWeapon.muzzle, muzzle.position, muzzle.rotation));
								sh.transform.localScale = muzzle.localScale;
								sh.transform.SetParent (muzzle);
								currentWeapon.clipSize -= 1;
								currentWeapon._fireRate = 0;
								currentWeapon.position.gameObject.GetComponent<AudioSource> ().clip = currentWeapon.fireSound;
								currentWeapon.position.gameObject.GetComponent<AudioSource> ().Play ();
			
						}
				} else if (currentWeapon.type == weaponType.shotgun) {
			//Если нажимаем кнопку выстрела - останавливаем перезарядку
			if(CnControls.CnInputManager.GetButtonDown("Fire")){
						if (currentWeapon.reloading) {
								// Zeroing need makes the next idle reload step take the Ready
								// branch, so this press interrupts the shell-by-shell reload; the
								// shot itself still waits for canChange.
								currentWeapon.need = 0;
						}
						if (canChange &&!prepare &&  currentWeapon._fireRate>=currentWeapon.fireRate && currentWeapon.clipSize > 0) {
								
								currentModel.GetComponent<Animation> ().Stop ();
								currentModel.GetComponent<Animation> ().Play ("Fire");
								Fire ();
								Transform muzzle = currentModel.transform.FindChild ("Muzzle");
								GameObject sh = ((GameObject)Instantiate (currentWeapon.muzzle, muzzle.position, muzzle.rotation));
								sh.transform.localScale = muzzle.localScale;
								sh.transform.SetParent (muzzle);
								currentWeapon.clipSize -= 1;
								currentWeapon._fireRate = 0;
								currentWeapon.position.gameObject.GetComponent<AudioSource> ().clip = currentWeapon.fireSound;
								currentWeapon.position.gameObject.GetComponent<AudioSource> ().Play ();
								
						}
				} 
			}else if(currentWeapon.type == weaponType.knife){
			//Производим выстрел для ножа соответственно только при нажатой кнопке
							if (CnControls.CnInputManager.GetButtonDown ("Fire") && canChange &&!prepare && currentWeapon._fireRate>=currentWeapon.fireRate && currentWeapon.clipSize > 0) {
										currentModel.GetComponent<Animation> ().Stop ();
										currentModel.GetComponent<Animation> ().Play ("Fire");
										Fire ();
										currentWeapon._fireRate = 0;
										currentWeapon.position.gameObject.GetComponent<AudioSource> ().clip = currentWeapon.fireSound;
										currentWeapon.position.gameObject.GetComponent<AudioSource> ().Play ();								
							}
			}
		}
	}
	public void applyDamage(int dmg){
		//Получаем урон и усиливаем эффект крови на экране
		hp -= dmg;
		_dmg += dmg;
		if (hp > 0) {
			AudioSource.PlayClipAtPoint (hitSound, this.transform.position);
		} else if (Camera.main.gameObject.GetComponent<Rigidbody>() == null) {
			//Игрок погиб - камера падает как физическое тело
			Save ();
			hp = 0;
			if (currentWeapon != null) {
				currentWeapon.enabled = false;
			}
			Destroy (currentModel);
			Camera.main.gameObject.AddComponent<Rigidbody>();
			Camera.main.gameObject.GetComponent<Rigidbody>().drag = 2f;
			Camera.main.gameObject.GetComponent<Rigidbody>().angularDrag = 2f;
			Camera.main.gameObject.AddComponent<BoxCollider>();
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
			// Disabling this component also stops Update, FixedUpdate and OnGUI, so the HUD and
			// weapon input end with death.
			GetComponent<FirstPersonController>().enabled = false;
			GetComponent<weapon_controller>().enabled = false;
			AudioSource.PlayClipAtPoint (deathSound, this.transform.position);
		}
	}
	//Функция взятия оружия, патронов или аптечки
	void OnTriggerEnter(Collider col){
		if (col.gameObject.layer == LayerMask.NameToLayer("Item")) {
			foreach (Weapon weapon in weapons) {
				// The loop keeps going after Destroy because Unity removes the object at the end
				// of the frame, so every weapon whose tag matches is served by the same pickup.
				if (col.transform.root.gameObject.tag == weapon.tagName) {
					// The weapon is enabled even if switchWeapon refuses the change, such as
					// during a reload, so it stays available through the hotkeys.
					weapon.enabled = true;
					switchWeapon (weapon);
					if (WeaponTaken != null) {
						WeaponTaken (weapon);
					}
					AudioSource.PlayClipAtPoint (itemPickup, this.transform.position);
					Destroy (col.gameObject);
				} else if (col.transform.root.gameObject.tag == weapon.ammoTagName) {
					if (weapon.clips < weapon.maxClips) {
						// An ammo pickup adds one full clip's worth of rounds to the spares,
						// capped at maxClips. With clips 50, maxClipSize 30 and maxClips 60, the
						// result is 60.
						if (weapon.clips + weapon.maxClipSize > weapon.maxClips) {
							weapon.clips += weapon.maxClips - weapon.clips;
						} else {
							weapon.clips += weapon.maxClipSize;
						}
						AudioSource.PlayClipAtPoint (itemPickup, this.transform.position);
						Destroy (col.gameObject);
					} else {
						AudioSource.PlayClipAtPoint (itemPickup, this.transform.position);
						Destroy (col.gameObject);
					}
				}
			}
			//Получаем аптечку либо таблетки- и соответственно восстанавливаем хп
			if (col.transform.root.gameObject.tag == "Pills") {
				hp += 25;
				// Health is capped at 100 here, not at maxHp.
				if (hp > 100) {
					hp = 100;
				}
				AudioSource.PlayClipAtPoint (itemPickup, this.transform.position);
				Destroy (col.gameObject);
			}
			if (col.transform.root.gameObject.tag == "MedKit") {
				hp += 50;
				if (hp > 100) {
					hp = 100;
				}
				AudioSource.PlayClipAtPoint (itemPickup, this.transform.position);
				Destroy (col.gameObject);
			}
		}
	}
	void switchWeapon(Weapon wpn){
		bool change=false;
		if (currentModel != null) {
			if (!this.currentModel.GetComponent<Animation>().isPlaying) {
				change = true;
			}
		} else {
			change=true;
		}
		//Проверяем нет ли запущенного анимационного действия
		if(canChange && change&&wpn!=null && wpn != currentWeapon && wpn.enabled){
			if(currentModel!=null){
		//Удаляем текущую модель при смене оружия
		Destroy(currentModel);
			}
		//Инстанциируем новую модель для производства анимаций
		GameObject m= (GameObject)Instantiate(wpn.model,wpn.position.position,
		                                      wpn.position.rotation);
		//Привязываем её к родительскому объекту
		m.transform.SetParent(wpn.parent);

		//Снимаем флаг пометки оружия в качестве текущего
		foreach (Weapon x in weapons) {
			if (x.current) {
				x.current = false;
			}
		}
		//Перебираем список смены оружия, таким образом находим индекс текущего
		for(int w = 0; w < weapons.Length; w++) {
			if (weapons[w] == wpn) {
				// weaponIndex is the starting point for the Prev and Next buttons.
				weaponIndex = w;
				break;
			}
		}
		//Убираем прицел снайперской винтовки, если меняем её
		if(currentWeapon!=null&&currentWeapon.type==weaponType.sniper){
			drawSniper=false;
			Camera.main.fieldOfView=60;
			GameObject.FindGameObjectWithTag("WeaponCamera").GetComponent<Camera>().enabled=true;
		}
		//Сменяем значки в левом углу экрана
		weaponIcon.sprite=wpn.icon;
		//Сохраняем оружие в качестве текущего
		currentModel = m;
		currentWeapon=wpn;
		//Помечаем оружие как текущее
		wpn.current=true;
		//Запускаем анимацию готовности к бою
		prepare = true;

		currentWeapon.position.GetComponent<AudioSource>().clip=currentWeapon.readySound;
		currentWeapon.position.GetComponent<AudioSource>().Play();
		currentModel.GetComponent<Animation>().Play("Ready");
		}
	}
	void Fire(){
		//Производим выстрелы в зависимости от количества пуль в выстреле
		for(int c=0; c<currentWeapon.bulletsPerShot; c++) {
				//Объявляем структуру луча
				RaycastHit hit;
				//Производим определение случайного направления луча в пределах разброса
				Ray ray = Camera.main.ScreenPointToRay (new Vector3 (Screen.width / 2 + UnityEngine.Random.Range (-currentWeapon.fireRadius, currentWeapon.fireRadius), Screen.height / 2 + UnityEngine.Random.Range (-currentWeapon.fireRadius, currentWeapon.fireRadius), 0));
				int dist = 100;
				// The knife casts the same ray as the guns but reaches only 2 units.
				if (currentWeapon.type == weaponType.knife) {
						dist = 2;
				}
				//Производим выстрел в пределах дистанции полета луча
				if (Physics.Raycast (ray, out hit, dist, rayMask)) {
						GameObject go;
						//Получаем в случае попадания ссылку на скрипт зомби
						zombie_controller z;
								z = hit.collider.transform.root.gameObject.GetComponent<zombie_controller> ();
						//В зависимости от тэга хитбокса производим урон в зависимости от наносимого урона.
						switch (hit.collider.tag) {
						case "zm_head":
										z.applyDamage ((int)(currentWeapon.damage * 10));
										
										go = (GameObject)Instantiate (bloodEffect, hit.point, Quaternion.LookRotation (hit.normal));
										go.transform.up = hit.normal;
										break;
								case "zm_body":
										
										z.applyDamage ((int)currentWeapon.damage);
										
										go = (GameObject)Instantiate (bloodEffect, hit.point, Quaternion.LookRotation (hit.normal));
										go.transform.up = hit.normal;
										break;
								case "zm_hand":
										
										// This is integer division after the cast: damage 2.7
										// becomes 2 / 2 = 1, and damage 1 gives 0.
										z.applyDamage ((int)currentWeapon.damage / 2);
										
										go = (GameObject)Instantiate (bloodEffect, hit.point, Quaternion.LookRotation (hit.normal));
										go.transform.up = hit.normal;
										break;
								case "zm_leg":
										
										z.applyDamage ((int)currentWeapon.damage);
										
										go = (GameObject)Instantiate (bloodEffect, hit.point, Quaternion.LookRotation (hit.normal));
										go.transform.up = hit.normal;
										break;
						default:
										//Если тэг хитбокса "nomarks" - то пробежав по массиву условий мы не будем производить отрисовку эффекта
										if (hit.collider.tag != "nomarks") {
										//Производим отрисовку эффекта пыли при попадании луча в коллайдер
										go = (GameObject)Instantiate (dirtEffect, hit.point, Quaternion.LookRotation (hit.normal));
										// Делаем попадание пули на объекты
										go = (GameObject)Instantiate (currentWeapon.bulletMark, hit.point, Quaternion.LookRotation (hit.normal));
										// Parenting the mark to the hit object makes it follow
										// that object when it moves.
										go.transform.parent = hit.transform;
								}
								break;
						}
				// Добавим объектам силу, в случае их физичности
				Rigidbody rBody = hit.collider.gameObject.GetComponent<Rigidbody>();
										if (rBody != null)
										{
                       // Направление силы
                      Vector3 force = ray.direction;
                      
                       // Добавим силу объекту в зависимости от наносимого урона
					   if(currentWeapon.type!=weaponType.shotgun){
                      // The push is applied once per pellet, so the shotgun uses a smaller factor
                      // per pellet than single-bullet weapons.
                      rBody.AddForce(force*(currentWeapon.damage*150));
						}else{
						 rBody.AddForce(force*(currentWeapon.damage*20));	
					   }
            		}
			}	
		}
}
	void OnGUI(){
					if (!menu.activeSelf) {
							GUI.skin = skin;
							int w = clipsRound.width / 2;
							int h = clipsRound.height / 2;
							if (currentWeapon != null) {
									//Производим отрисовку информации о оружии
									GUI.DrawTexture (new Rect (Screen.width - w - 10, Screen.height - h - 10, w, h), clipsRound);
									// The knife shows "-/-" instead of a round count.
									if (currentModel != null && currentWeapon.type != weaponType.knife) {
											GUI.Box (new Rect (Screen.width - w - 10, Screen.height - h - 10, w, h), currentWeapon.clipSize + "/" + currentWeapon.clips); 
									} else {
											GUI.Box (new Rect (Screen.width - w - 10, Screen.height - h - 10, w, h), "-/-"); 
									}
									GUI.DrawTexture (new Rect (10, Screen.height - h - 10, w, h), clipsRound);
									GUI.Box (new Rect (10, Screen.height - h - 10, w, h), hp.ToString ()); 
							}
							//Рисуем квадрат прицела
							if (draw) {
									GUI.DrawTexture (new Rect (Screen.width / 2 - button.width / 2, Screen.height / 2 - button.height / 2, button.width, button.height), button);
							}
							//Рисуем обычный прицел
							if (!draw && currentWeapon != null && !drawSniper) {
									GUI.DrawTexture (new Rect (Screen.width / 2 - crosshair.width / 2, Screen.height / 2 - crosshair.height / 2, crosshair.width, crosshair.height), crosshair);
							}
							//Рисуем снайперский прицел
							if (drawSniper) {
									// The scope overlay replaces the crosshair while aiming.
									GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), sniperScope, ScaleMode.StretchToFill);
							}
						GUI.color = new Color (1.0f, 1.0f, 1.0f, _dmg / 10);
						GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), blood, ScaleMode.StretchToFill);
					}
	}

	void Save() {}
}
