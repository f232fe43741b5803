/*
 * Routes the ends of a level: parking, running out of time, breaking the vehicle or losing a race
 * each set GameData's outcome fields and load the Level End scene on top of the current one. Each
 * path checks GameData.levelEnd first, so only the first ending counts. It also offers a network
 * check with an optional alert and a confirmed quit.
 */
using UnityEngine;
using Etceteras;

public class GameManager : MonoBehaviour {
	
	TimeTrialManager ttm;
	// Use this for initialization
	void Start () 
	{
		// The time trial manager is looked up only in scene 41; Parked uses it in mode 2.
		if(Application.loadedLevelName == "41")
		{
			if(gameObject.GetComponent<TimeTrialManager>())
			{
				ttm = gameObject.GetComponent<TimeTrialManager>();
			}else{
				Debug.LogError("Time Trial Manager not found.");
			}
		}
	}

	public void Parked()
	{
		if(!GameData.levelEnd)
		{
			if(GameData.mode != 2)
			{
				// Stars are scored on the seconds left on the HUD timer, e.g. 1:05 gives 65.
				ScoreManager.SetStars(HUD.time[0] * 60 + HUD.time[1], HUD.damageTaken, Application.loadedLevel);
				GameData.levelWon = true;
				GameData.levelEnd = true;
				Application.LoadLevelAdditive("Level End");
			}else{
				ttm.NextSpot();
			}
		}
	}
	
	public void TimeUp()
	{
		if(!GameData.levelEnd)
		{
			GameData.reasonToLose = "Time Up";
			GameData.levelEnd = true;
			Application.LoadLevelAdditive("Level End");
		}
	}

	public void Broken()
	{
		if(!GameData.levelEnd)
		{
			GameData.reasonToLose = "Damage";
			GameData.levelEnd = true;
			Application.LoadLevelAdditive("Level End");
		}
	}

	//On losing the race
	public static void AIParked()
	{
		if(!GameData.levelEnd)
		{
			GameData.reasonToLose = "Lost Race";
			GameData.levelEnd = true;
			Application.LoadLevelAdditive("Level End");
		}
	}

	public static void Settings()
	{
		Application.LoadLevelAdditive("Settings");
	}

	public static bool NetworkAvailable(bool showPrompt = true)
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			if(showPrompt)EtceteraAndroid.showAlert("Network Unavailable", "Please connect to the network and try again.", "OK");
			return false;
		}else{
			return true;
		}
	}
	
	public static void ExitGame(){
		EtceteraAndroid.showAlert("Go Home", "Do you really want to end your shift?", "Yes", "Not yet!");
		// The handler removes itself after the first button press, whichever button it was.
		EtceteraAndroidManager.alertButtonClickedEvent += HandlealertButtonClickedEvent;
	}

	static void HandlealertButtonClickedEvent (string obj)	{
		if(obj == "Yes")Application.Quit();
		EtceteraAndroidManager.alertButtonClickedEvent -= HandlealertButtonClickedEvent;
	}
}
