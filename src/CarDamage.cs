using UnityEngine;

/// <summary>
/// On the player's car: running into anything but the ground it drives on costs one damage.
/// </summary>
public class CarDamage : MonoBehaviour {

	void OnCollisionEnter (Collision c) {
		if (c.gameObject.tag != "Ground" && GameObject.Find ("HUD")) {
			GameObject.Find ("HUD").GetComponent<HUD> ().TakeDamage ();
		}
	}
}
