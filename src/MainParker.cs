/*
 * Holds the count of parking triggers the car is inside and reports a full park to the Game
 * Manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainParker : MonoBehaviour {
	
	int checkpoints;
	public int checks;
	public int cargoChecks;
	public bool noVelo;
	
	GameManager gm;
	bool parked;

	void Start () {
		if (GameObject.Find ("Game Manager")) {
			gm = GameObject.Find ("Game Manager").GetComponent<GameManager> ();
		} else {
			Debug.LogError("Main Parker cannot find the Game Manager.");
		}
	}
	
	/// <summary>
	/// Once at least four triggers are occupied, it polls every 0.1 s for noVelo, then calls Parked
	/// once and resets checks. It stops retrying if checks drops below four or the level ends.
	/// </summary>
	public IEnumerator fullParked () {

		if (checks >= 4 && !parked && !GameData.levelEnd) {
			if (noVelo) {
								gm.Parked ();
								parked = true;
								checks = 0;
						} else {
			yield return new WaitForSeconds(0.1f);
			if (!GameData.levelEnd)
				StartCoroutine(fullParked ());
			}
		}
	}

	public void checkCargoCount () {
	}
}
