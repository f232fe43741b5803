using UnityEngine;

/// <summary>
/// The back key on every screen after the title, where StartAppBackPlugin handles it.
/// </summary>
public class BackKey : MonoBehaviour {

	// The title can load again with another copy of this object; only the first one acts.
	private static BackKey kept;

	void Awake () {
		if (kept) {
			enabled = false;
		} else {
			kept = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	void Update () {
		if (!Input.GetKeyUp (KeyCode.Escape) || Application.loadedLevel == 0) return;

		if (GameData.levelEnd) {
			if (GameData.currentScreen == "Level End Screen") LevelEnd.HomeForBack ();
		} else if (GameData.currentScreen == "Pause Screen" && GameObject.Find ("Pause UI")) {
			GameObject.Find ("Pause UI").GetComponent<Pause> ().HomeForBack ();
		} else if (GameObject.Find ("HUD")) {
			GameObject.Find ("HUD").GetComponent<HUD> ().Pause ();
		} else if (GameData.currentScreen == "Level Selection Screen") {
			LevelSelection.Back ();
		} else if (GameData.currentScreen == "Chapters Screen") {
			GameManager.ExitGame ();
		}
	}
}
