/*
 * Runs the end-of-level screen. On Start it settles shared state (time scale, volume, the
 * level-end flag, ads, analytics), then branches on GameData.levelWon. A win records streaks,
 * achievements and unlocks and shows the win screen with animated stars; a loss resets streaks and
 * shows the lose screen. Progress lives in PlayerPrefs keys shared with the level menus, such as
 * Unlocked<n>, TotalStars, UnlockedRacing and UnlockedTimeTrial. The button handlers leave by
 * clearing GameData level data, loading the Loading scene additively, then loading a menu or level
 * scene chosen by GameData.mode.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelEnd : MonoBehaviour {

	public GameObject backPanel;
	public GameObject winScreen;
	/// <summary>
	/// Set in the inspector but replaced on a win with the object named LevelEndScreen, whose
	/// Animator Starfall plays.
	/// </summary>
	public GameObject shaker;
	/// <summary>
	/// Revealed in order by Starfall, which needs at least as many entries as
	/// ScoreManager.currentScore.
	/// </summary>
	public GameObject[] stars;
	public GameObject loseScreen;
	public GameObject feedbackScreen;
	/// <summary>
	/// Disabled on a loss when the next level is still locked or this scene ends its run.
	/// </summary>
	public Button nextLevel;
	public GameObject unlockPanel;

	// Use this for initialization
	void Start () {
		backPanel.GetComponent<Animator> ().Play ("FadeIn");

		GooglePlayManager.bannerView.Hide ();

		// If a Pause UI is found below, its Resume sets the volume back from the Sound preference,
		// undoing this mute.
		AudioListener.volume = 0F;

		AdManager.showBanner ();

		FlurryHelper.logEvent("End Screen");
		
		// MainParker and ParkCheck stop their polling once this is true.
		GameData.levelEnd = true;

		// Restores normal time so the WaitForSeconds delays in Starfall advance.
		Time.timeScale = 1f;

		StartCoroutine (DisableCar ());

		GameData.currentScreen = "Level End Screen";

		// A pause overlay may still be open when the level ends; Resume fades it out and destroys
		// it.
		if (GameObject.Find ("Pause UI")) {
				GameObject.Find ("Pause UI").GetComponent<Pause> ().Resume ();
				Time.timeScale = 1f;
			}

		// The count is read before the increment below, so the prompt first appears on the tenth
		// end screen: with TimesPlayed at 9 the test passes, then it becomes 10.
		if (PlayerPrefs.GetInt ("TimesPlayed", 0) >= 9) {
				EtceteraAndroid.askForReview (0, 0, 24, "Enjoying the game?", "Please rate your experience driving in an airport!", false);
		}

			PlayerPrefs.SetInt ("TimesPlayed", PlayerPrefs.GetInt ("TimesPlayed") + 1);



		AdManager.adEvent (GameData.mode);
		// Starts YoyoImageCache.Start on the Managers object as a coroutine when
		// AdManager.interCounter is one short of GameData.InterstitFreq, for example 2 when the
		// frequency is 3.
		if (AdManager.interCounter == GameData.InterstitFreq -1 && GameObject.Find("Managers")) {
			StartCoroutine(GameObject.Find("Managers").GetComponent<YoyoImageCache>().Start());
		}



		// showedUnlocker moves 0→1 for the 25-star prompt and to 2 for the 40-star one, so each
		// prompt shows at most once. Both tests run before the win branch below sets
		// UnlockedRacing and UnlockedTimeTrial.
		if (PlayerPrefs.GetInt ("TotalStars", 0) >= 25 && PlayerPrefs.GetInt ("showedUnlocker", 0) == 0 && PlayerPrefs.GetInt ("UnlockedRacing", 0) == 0) {
			PlayerPrefs.SetInt("showedUnlocker", 1);
			unlockPanel.SetActive(true);
		} else if (PlayerPrefs.GetInt ("TotalStars", 0) >= 40 && PlayerPrefs.GetInt ("showedUnlocker", 0) <= 1 && PlayerPrefs.GetInt ("UnlockedTimeTrial", 0) == 0) {
			PlayerPrefs.SetInt("showedUnlocker", 2);
			unlockPanel.SetActive(true);
		}

		if (GameData.levelWon) {

				// A win in one mode breaks the other mode's streak: a parking win (mode 0) zeroes
				// the racing count, and a racing win zeroes the parking count.
				if (GameData.mode == 0){
						PlayerPrefs.SetInt ("RacingLevelsInARow", 0);
				} if (GameData.mode == 1) {
					PlayerPrefs.SetInt ("ParkingLevelsInARow", 0);
				}

				// Streak counters advance only until their achievement key is stored. Three
				// counted wins of the same mode unlock it.
				if (GameData.mode == 0 && !PlayerPrefs.HasKey("On a Roll!")) {
					PlayerPrefs.SetInt ("ParkingLevelsInARow", PlayerPrefs.GetInt ("ParkingLevelsInARow", 0 ) +1);
					if (PlayerPrefs.GetInt ("ParkingLevelsInARow") >= 3) {
						PlayerPrefs.SetInt ("On a Roll!", 1);
						PlayGameServices.unlockAchievement ("CggIvLHy4EAQAhAN", true);
					}
				} if (GameData.mode == 1 && !PlayerPrefs.HasKey("Fast and Furious!")) {
					PlayerPrefs.SetInt ("RacingLevelsInARow", PlayerPrefs.GetInt ("RacingLevelsInARow", 0 ) +1);
					if (PlayerPrefs.GetInt ("RacingLevelsInARow") >= 3) {
						PlayerPrefs.SetInt ("Fast and Furious!", 1);
						PlayGameServices.unlockAchievement ("CggIvLHy4EAQAhAO", true);
					}
				}

				// Milestone achievements are keyed on the scene name, and at most one of these can
				// match per win.
				if (Application.loadedLevelName == "1" && !PlayerPrefs.HasKey("New Arrival!")){
						PlayerPrefs.SetInt ("New Arrival!", 1);
						PlayGameServices.unlockAchievement ("CggIvLHy4EAQAhAB", true);
				} else if (Application.loadedLevelName == "10" && !PlayerPrefs.HasKey("Airport Newbie!")){
						PlayerPrefs.SetInt ("Airport Newbie!", 1);
						PlayGameServices.unlockAchievement ("CggIvLHy4EAQAhAE", true);
				} else if (Application.loadedLevelName == "20" && !PlayerPrefs.HasKey("Airport Captain!")){
						PlayerPrefs.SetInt ("Airport Captain!", 1);
						PlayGameServices.unlockAchievement ("CggIvLHy4EAQAhAF", true);
				} else if (Application.loadedLevelName == "30" && !PlayerPrefs.HasKey("Airport Top Gun!")){
						PlayerPrefs.SetInt ("Airport Top Gun!", 1);
						PlayGameServices.unlockAchievement ("CggIvLHy4EAQAhAG", true);
				} else if (Application.loadedLevelName == "40" && !PlayerPrefs.HasKey("Real Speedster!")){
					PlayerPrefs.SetInt ("Real Speedster!", 1);
					PlayGameServices.unlockAchievement ("CggIvLHy4EAQAhAH", true);
				} else if (Application.loadedLevelName == "41" && !PlayerPrefs.HasKey("Wheels on Fire!")){
					PlayerPrefs.SetInt ("Wheels on Fire!", 1);
					PlayGameServices.unlockAchievement ("CggIvLHy4EAQAhAI", true);
				}

				// achv and achvStrings are parallel arrays of 17 entries each. achv[i] is the
				// PlayerPrefs key and achvStrings[i] its achievement ID, so both must be edited
				// together in the same order.
				string[] achv = new string[] {
					"New Arrival!",
					"Get Set, Go!",
					"Vroom Vroom!",
					"Airport Newbie!",
					"Airport Captain!",
					"Airport Top Gun!",
					"Real Speedster!",
					"Wheels on Fire!",
					"Starry Days!",
					"Star Parade!",
					"Star Shower!",
					"Stars of Honor!",
					"On a Roll!",
					"Fast and Furious!",
					"Blaze of Glory!",
					"Airport Superstar!",
					"Airport Announcement!"
				};

			string[] achvStrings = new string[] {
				"CggIvLHy4EAQAhAB",
				"CggIvLHy4EAQAhAC",
				"CggIvLHy4EAQAhAD",
				"CggIvLHy4EAQAhAE",
				"CggIvLHy4EAQAhAF",
				"CggIvLHy4EAQAhAG",
				"CggIvLHy4EAQAhAH",
				"CggIvLHy4EAQAhAI",
				"CggIvLHy4EAQAhAJ",
				"CggIvLHy4EAQAhAK",
				"CggIvLHy4EAQAhAL",
				"CggIvLHy4EAQAhAM",
				"CggIvLHy4EAQAhAN",
				"CggIvLHy4EAQAhAO",
				"CggIvLHy4EAQAhAP",
				"CggIvLHy4EAQAhAQ",
				"CggIvLHy4EAQAhAR"
			};
				// Resubmits every achievement already stored as 1, including ones set earlier in
				// this call.
				for (int i = 0; i < achv.Length; i++) {
					if (PlayerPrefs.GetInt(achv[i], 0) == 1) {
							PlayGameServices.unlockAchievement (achvStrings[i], true);
					}
				}

		if (GameData.mode == 0) {
			FlurryHelper.logEvent ("Parking - Win " + Application.loadedLevelName, "Stars Scored", ScoreManager.currentScore.ToString ());
		} else if (GameData.mode == 1) {
			// The racing level number is the build index minus 30, so index 33 logs as Racing -
			// Win 3.
			FlurryHelper.logEvent ("Racing - Win " + (Application.loadedLevel-30), "Stars Scored", ScoreManager.currentScore.ToString ());
		}

				winScreen.SetActive (true);

				// Must be found before Starfall starts, since the coroutine plays this object's
				// Animator.
				shaker = GameObject.Find ("LevelEndScreen");
				StartCoroutine (Starfall ());


				// Unlocks by build index, so the scene after this one in build order counts as the
				// next level.
				PlayerPrefs.SetInt("Unlocked"+(Application.loadedLevel+1),1);
				// Same thresholds and achievement grants as in HomeForBack.
				if ( PlayerPrefs.GetInt("TotalStars") >= 25){
					PlayerPrefs.SetInt("UnlockedRacing", 1);
					if (!PlayerPrefs.HasKey("Get Set, Go!")) {
						PlayerPrefs.SetInt("Get Set, Go!", 1);
						PlayGameServices.unlockAchievement("CggIvLHy4EAQAhAC", true);
					}
				}
				if ( PlayerPrefs.GetInt("TotalStars") >= 40){
					PlayerPrefs.SetInt("UnlockedTimeTrial", 1);
					if (!PlayerPrefs.HasKey("Vroom Vroom!")) {
						PlayerPrefs.SetInt("Vroom Vroom!", 1);
						PlayGameServices.unlockAchievement("CggIvLHy4EAQAhAD", true);
					}
				}

				} else {

				// Any loss ends both win streaks.
				PlayerPrefs.SetInt ("ParkingLevelsInARow", 0);
				PlayerPrefs.SetInt ("RacingLevelsInARow", 0);
			
				if (GameData.mode == 0) {
			FlurryHelper.logEvent ("Parking - Lose " + Application.loadedLevelName, "Reason", GameData.reasonToLose);
		} else if (GameData.mode == 1) {
			FlurryHelper.logEvent ("Racing - Lose " + (Application.loadedLevel-30), "Reason", GameData.reasonToLose);
		} else if (GameData.mode == 2) {
			// Time trial spots are logged one-based, so spot 0 logs as 1.
			FlurryHelper.logEvent ("Time Trial - Lose " + (TimeTrialManager.spot+1));
		}
						loseScreen.SetActive (true);

						// Next is disabled when the next build index is not unlocked, or when the
						// scene is 30, 40 or 41, the names Next also treats as the end of their
						// run.
						if (PlayerPrefs.GetInt ("Unlocked" + (Application.loadedLevel + 1), 0) != 1
								|| Application.loadedLevelName == "30" || Application.loadedLevelName == "40" || Application.loadedLevelName == "41") {
								nextLevel.interactable = false;
						}

				}
	}

	/// <summary>
	/// Waits 0.6 seconds through GameData.WaitFor, then deactivates the first CarDynamics found.
	/// With no car in the scene it does nothing.
	/// </summary>
	public IEnumerator DisableCar () {
		yield return StartCoroutine(GameData.WaitFor (0.6f));
		CarDynamics car = (CarDynamics)FindObjectOfType (typeof(CarDynamics));
		if (car != null) {
			car.gameObject.SetActive (false);
				}
			}

	/// <summary>
	/// Shows one star per point of ScoreManager.currentScore, plays StarShaker 0.25 s after each
	/// star, and stops playback 3 s after the last. With a score of 3, the stars appear at about
	/// 0.6, 1.35 and 2.1 s. A score of 0 shows no stars.
	/// </summary>
	public IEnumerator Starfall () {
		yield return new WaitForSeconds (0.1f);
		for (int i = 0; i < ScoreManager.currentScore; i++) {
						yield return new WaitForSeconds (0.5f);
						stars [i].SetActive (true);
			yield return new WaitForSeconds (0.25f);
			shaker.GetComponent<Animator>().Play ("StarShaker");
				}
		yield return new WaitForSeconds (3f);
		shaker.GetComponent<Animator>().StopPlayback ();
	}

	public void Home () {
		HomeForBack ();
	}

	/// <summary>
	/// Being static, it needs no LevelEnd instance. It reapplies the 25- and 40-star unlocks, loads
	/// Loading additively, then loads the menu for GameData.mode. A mode outside 0 to 2 loads no
	/// menu scene.
	/// </summary>
	public static void HomeForBack() {
		Time.timeScale = 1f;
		GameData.ClearLevelData ();
		if ( PlayerPrefs.GetInt("TotalStars") >= 25){
			PlayerPrefs.SetInt("UnlockedRacing", 1);
			if (!PlayerPrefs.HasKey("Get Set, Go!")) {
				PlayerPrefs.SetInt("Get Set, Go!", 1);
				PlayGameServices.unlockAchievement("CggIvLHy4EAQAhAC", true);
			}
		}
		if ( PlayerPrefs.GetInt("TotalStars") >= 40){
			PlayerPrefs.SetInt("UnlockedTimeTrial", 1);
			if (!PlayerPrefs.HasKey("Vroom Vroom!")) {
				PlayerPrefs.SetInt("Vroom Vroom!", 1);
				PlayGameServices.unlockAchievement("CggIvLHy4EAQAhAD", true);
			}
		}
		Application.LoadLevelAdditive ("Loading");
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

	/// <summary>
	/// Logs the replay for the current mode, then reloads the same build index after adding the
	/// Loading scene.
	/// </summary>
	public void Restart () {
		if (GameData.mode == 0) {
			FlurryHelper.logEvent ("Parking - Replay " + Application.loadedLevelName);
		} else if (GameData.mode == 1) {
			FlurryHelper.logEvent ("Racing - Replay " + (Application.loadedLevel-30));
		} else if (GameData.mode == 2) {
			FlurryHelper.logEvent ("Time Trial - Replay " + (TimeTrialManager.spot+1));		}
		GameData.ClearLevelData ();
		Application.LoadLevelAdditive ("Loading");
		Application.LoadLevel (Application.loadedLevel);
	}

	public void Next () {
		GameData.ClearLevelData ();
		Application.LoadLevelAdditive ("Loading");
		// Stores the next build index as a string; LoadingTips parses it to show the level number.
		GameData.currentLevel = (Application.loadedLevel + 1).ToString();
	
		// Scenes 30, 40 and 41 end their runs, so Next returns to Chapters instead of loading the
		// following index.
		if (Application.loadedLevelName != "30" && Application.loadedLevelName != "40" && Application.loadedLevelName != "41") {
						StartCoroutine (StartLevelDelayed (Application.loadedLevel+1));	
				} else {
						Application.LoadLevel ("Chapters");
				}
	}

	/// <summary>
	/// Waits 0.01 s via GameData.WaitFor, then loads the level by build index.
	/// </summary>
	private IEnumerator StartLevelDelayed (int level) {
		yield return StartCoroutine(GameData.WaitFor (0.01f));
			Application.LoadLevel (level);
		}

	public void Settings () {
		Application.LoadLevelAdditive ("Settings");
	}

	public void Feedback () {
		FlurryHelper.logEvent ("Open Feedback");
		// With no network, nothing opens.
		if (GameManager.NetworkAvailable (true)) {
						feedbackScreen.SetActive (true);
						feedbackScreen.GetComponent<Animator> ().Play ("Feedback");
				}
	}

	public void MoreGames () {
		FlurryHelper.logEvent ("More Games");
		if (GameManager.NetworkAvailable (true)) {
						Application.OpenURL (GameData.social [3]);
				}
	}

	/// <summary>
	/// The achievement is stored before the network check, so it is granted even when the store
	/// page cannot open.
	/// </summary>
	public void RateUs () {
		if (!PlayerPrefs.HasKey("Airport Announcement!")){
						PlayerPrefs.SetInt ("Airport Announcement!", 1);
						PlayGameServices.unlockAchievement ("CggIvLHy4EAQAhAR", true);
				}
		FlurryHelper.logEvent ("Rate Us");
		if (GameManager.NetworkAvailable (true)) {
				Application.OpenURL ("market://details?id=com.ralnovan.airportcargo3dparking");
		}
	}
}
