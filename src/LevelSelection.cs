/*
 * Drives a level menu that pages through panels of level buttons and shows a one-time welcome
 * panel per mode. Levels start by loading the Loading scene additively, then the level after a
 * short wait. Racing levels go through StartLevelConditional, which opens the unlock panel until
 * UnlockedRacing is set.
 */
using UnityEngine;
using System.Collections;

public class LevelSelection : MonoBehaviour {

	public GameObject nextButton;
	public GameObject prevButton;
	public GameObject welcomePanel;

	public GameObject[] panels;
	/// <summary>
	/// Index into panels. The next and previous buttons are hidden at the ends, which keeps it in
	/// range.
	/// </summary>
	private int currentPanel;


	public GameObject unlockPanel;

	// Use this for initialization
	void Start () {
		currentPanel = 0;
		GameData.currentScreen = "Level Selection Screen";
		prevButton.SetActive (false);
		if (panels.Length <=1){
			nextButton.SetActive (false);
		}

		// && binds tighter than ||, so this reads as (mode 0 and Welcome0 unset) or (mode 1 and
		// Welcome1 unset); other modes never show the panel.
		if (GameData.mode == 0 && PlayerPrefs.GetInt ("Welcome0", 0) == 0 || GameData.mode == 1 && PlayerPrefs.GetInt ("Welcome1", 0) == 0) {
		    PlayerPrefs.SetInt("Welcome" + GameData.mode, 1);
			welcomePanel.SetActive (true);
		}
	}

	public void StartLevel (string level) {
		Application.LoadLevelAdditive ("Loading");
		GameData.currentLevel = level;
		StartCoroutine (StartLevelDelayed (level));
	}

	public void StartLevelConditional (string level) {
	
		// While racing is locked, the unlock panel opens instead of the level.
		if (PlayerPrefs.GetInt ("UnlockedRacing", 0) == 0) {
			FlurryHelper.logEvent ("Unlock Racing Mode - Get");
			unlock ();
		} else {
			if (!PlayerPrefs.HasKey("Get Set, Go!")) {
				PlayerPrefs.SetInt("Get Set, Go!", 1);
				PlayGameServices.unlockAchievement("CggIvLHy4EAQAhAC", true);
			}
			StartLevel (level);
		}
	}

	public void unlock () {
		unlockPanel.SetActive (true);
		unlockPanel.GetComponent<Animator> ().Play ("FadeIn");
	}

	public void BuyRacingWithCash () {
		FlurryHelper.logEvent ("Unlock Racing Mode - Buy");
		StoreScript.BuyProduct ("Racing");
	}

	/// <summary>
	/// Requires 25 total stars. The stars are checked, not deducted, and the panel fades out once
	/// racing is unlocked.
	/// </summary>
	public void BuyRacingWithStars () {
		if (PlayerPrefs.GetInt("TotalStars") >= 25) {
			FlurryHelper.logEvent ("Unlock Racing Mode - Use Stars");

						PlayerPrefs.SetInt ("UnlockedRacing", 1);
						unlockBack ();
				}
	}

	/// <summary>
	/// Loads the scene by name after a 0.01 s GameData.WaitFor.
	/// </summary>
	private IEnumerator StartLevelDelayed (string level) {
		yield return StartCoroutine(GameData.WaitFor (0.01f));
		Application.LoadLevel (level);
	}

	public void NextPanel () {
		prevButton.SetActive (true);
		panels [currentPanel].SetActive (false);
		panels [++currentPanel].SetActive (true);
		if (currentPanel == panels.Length - 1) {
			nextButton.SetActive (false);
				}
	}

	public void PrevPanel () {
		nextButton.SetActive (true);
		panels [currentPanel].SetActive (false);
		panels [--currentPanel].SetActive (true);
		if (currentPanel == 0) {
			prevButton.SetActive (false);
				}
	}

	/// <summary>
	/// Same as BackForButton, but static so it needs no instance.
	/// </summary>
	public static void Back () {
		Application.LoadLevelAdditive ("Loading");
				Application.LoadLevel ("Chapters");
		}

	public void BackForButton () {
		Application.LoadLevelAdditive ("Loading");
		Application.LoadLevel ("Chapters");
	}

	public void Settings () {
		GameManager.Settings ();
	}

	public void unlockBack () {
		unlockPanel.GetComponent<Animator> ().Play ("FadeOut");
		// The panel is deactivated 0.5 s later, after the fade-out animation starts.
		StartCoroutine(turnOffUnlock());
	}

	private IEnumerator turnOffUnlock () {
		yield return new WaitForSeconds (0.5f);
		unlockPanel.SetActive (false);
	}

	public void WelcomeContinue () {
		welcomePanel.GetComponent<Animator> ().Play ("FadeOut");
		StartCoroutine(WelcomeDisable());
	}

	private IEnumerator WelcomeDisable () {
		yield return new WaitForSeconds(0.3f);
		welcomePanel.SetActive (false);
	}

}
