/*
 * Runs the pause overlay. It fades in on Start; Resume restores the volume, resumes the HUD and
 * fades out, and the overlay is destroyed at the end of that fade. The other buttons leave the
 * level and set Time.timeScale back to 1 on the way.
 */
using UnityEngine;
using System.Collections;

public class Pause : MonoBehaviour {

	HUD hud;
	
	float from;
	float to;

	public void Start () {
		
		GameData.currentScreen = "Pause Screen";
		gameObject.GetComponent<CanvasGroup> ().alpha = 0;
		StartCoroutine(PauseFade (1));
		hud = GameObject.Find ("HUD").GetComponent<HUD> ();
	}

	public void Resume () {
		// The stored Sound integer, 1 by default, becomes the volume.
		AudioListener.volume = PlayerPrefs.GetInt ("Sound", 1);

		hud.Resume ();
		StartCoroutine(PauseFade(0));

	}

	public void Home () {
		GooglePlayManager.bannerView.Hide ();
		AdManager.showBanner ();
		GameData.ClearLevelData ();
		// Home clears level data itself. HomeForBack only resets time and loads the menu, without
		// the Loading scene.
		HomeForBack ();
	}

	public void HomeForBack () {
						
		Time.timeScale = 1f;
		switch (GameData.mode) {
		case 0: 
			Application.LoadLevel("Parking Levels");
			break;
		case 1: 
			Application.LoadLevel("Racing Levels");
			break;
		case 2: 
			Application.LoadLevel("Chapters");
			break;
		}
		}

	public void Restart () {
		StartCoroutine (RestartDelayed ());
	}
	public IEnumerator RestartDelayed () {
		if (GameData.mode == 0) {
			FlurryHelper.logEvent ("Parking - Replay " + Application.loadedLevelName);
		} else if (GameData.mode == 1) {
			FlurryHelper.logEvent ("Racing - Replay " + (Application.loadedLevel-30));
		} else if (GameData.mode == 2) {
			FlurryHelper.logEvent ("Time Trial - Replay " + (TimeTrialManager.spot+1));		}
		GameData.ClearLevelData ();
		Time.timeScale = 1;
		Application.LoadLevelAdditive ("Loading");
		yield return StartCoroutine(GameData.WaitFor (0.05f));
		Application.LoadLevel (Application.loadedLevel);
	}

	public void Settings () {
		Application.LoadLevelAdditive ("Settings");
	}

	/// <summary>
	/// Steps alpha by 0.11 every 0.03 s, so a full fade takes ten steps. Either loop stops early if
	/// HUD.pausing flips, and only the fade-out destroys the object.
	/// </summary>
	private IEnumerator PauseFade (int fadeIn = 1) {
		CanvasGroup cg = gameObject.GetComponent<CanvasGroup > ();
		if (fadeIn == 1) {
			while (cg.alpha < 1 && HUD.pausing) {
				cg.alpha = Mathf.Clamp(cg.alpha += 0.11f, 0, 1f);
				yield return StartCoroutine(GameData.WaitFor (.03f));
			}			
		} else {
			while (cg.alpha > 0 && !HUD.pausing) {
				cg.alpha = Mathf.Clamp(cg.alpha -= 0.11f, 0, 1f);
				yield return StartCoroutine(GameData.WaitFor (.03f));
			}
		Destroy (gameObject);
		}
	}

}
