using UnityEngine;

/// <summary>
/// The settings screen, loaded on top of the current one: sound and left-hand drive.
/// </summary>
public class SettingsMenu : MonoBehaviour {

	/// <summary>
	/// A pause or level end sets its own volume, so the volume follows only outside them.
	/// </summary>
	public void Sound (bool on) {
		PlayerPrefs.SetInt ("Sound", on ? 1 : 0);
		if (!GameObject.Find ("Pause UI") && !GameData.levelEnd) {
			AudioListener.volume = on ? 1 : 0;
		}
	}

	public void LeftHandDrive (bool on) {
		PlayerPrefs.SetInt ("LeftHandDrive", on ? 1 : 0);
		if (GameObject.Find ("HUD")) {
			GameObject.Find ("HUD").GetComponent<HUD> ().ControlSwap ();
		}
	}

	public void Close () {
		Destroy (gameObject);
	}
}
