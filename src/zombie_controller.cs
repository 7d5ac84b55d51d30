using UnityEngine;

/// <summary>
/// A zombie's health; weapon_controller.Fire damages it by the hit box it strikes.
/// </summary>
public class zombie_controller : MonoBehaviour {

	public int hp = 100;

	public void applyDamage(int dmg) {
		hp -= dmg;
		// At 0 or below the zombie dies and leaves the scene.
		if (hp <= 0) {
			Destroy (gameObject);
		}
	}
}
