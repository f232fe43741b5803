using UnityEngine;
using System.Collections;

/// <summary>
/// The chapter choice: parking, racing, or the time trial once it is unlocked.
/// </summary>
public class ChapterSelection : MonoBehaviour {

	void Start () {
		GameData.currentScreen = "Chapters Screen";
	}

	public void Parking () {
		GameData.mode = 0;
		Application.LoadLevel ("Parking Levels");
	}

	public void Racing () {
		GameData.mode = 1;
		Application.LoadLevel ("Racing Levels");
	}

	/// <summary>
	/// Starts nothing until "UnlockedTimeTrial" is set; then level "41" starts through the loading
	/// screen.
	/// </summary>
	public void TimeTrial () {
		if (PlayerPrefs.GetInt ("UnlockedTimeTrial", 0) == 1) {
			GameData.mode = 2;
			Application.LoadLevelAdditive ("Loading");
			GameData.currentLevel = "41";
			StartCoroutine (StartLevelDelayed ());
		}
	}

	private IEnumerator StartLevelDelayed () {
		yield return StartCoroutine(GameData.WaitFor (0.01f));
		Application.LoadLevel ("41");
	}

	public void Settings () {
		GameManager.Settings ();
	}

	public void Back () {
		Application.LoadLevel (0);
	}
}
