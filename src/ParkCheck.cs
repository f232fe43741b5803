/*
 * A trigger zone under a MainParker. It counts the player's car into and out of checks and, at
 * four, starts the park and speed checks; rivals report through GameManager.AIParked instead.
 */
using UnityEngine;
using System.Collections;

public class ParkCheck : MonoBehaviour {

	MainParker mp;
	Rigidbody r;

	void Start () {
		mp = gameObject.GetComponentInParent<MainParker> ();
	}
	
	void OnTriggerEnter (Collider c) {

		if (c.gameObject.tag == "Car") {
			if (r == null) {
				// Caches the first car Rigidbody found and reuses it for later entries.
				r = c.gameObject.GetComponentInParent<Rigidbody>();
			}

			mp.checks++;
			if (mp.checks >= 4) {
				StartCoroutine(mp.fullParked ());
				StopCoroutine("CheckVelo");
				if (!GameData.levelEnd) StartCoroutine(CheckVelo (r));
			}
		} else if (c.gameObject.tag == "Rival") {
			GameManager.AIParked ();
		}
	}

	/// <summary>
	/// While four triggers are occupied, polls every 0.1 s and sets noVelo once the speed is under
	/// 25. Nothing here sets it back to false.
	/// </summary>
	IEnumerator CheckVelo (Rigidbody r) {
		if (mp.checks >= 4) {
			if (r.velocity.magnitude < 25) {
				mp.noVelo = true;
			}
			yield return new WaitForSeconds(0.1f);
			if (!GameData.levelEnd) StartCoroutine(CheckVelo(r));
		}
	}

	void OnTriggerExit (Collider c) {
		
		if (c.gameObject.tag == "Car") {
			mp.checks--;
		}
	}
}
