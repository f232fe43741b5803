/*
 * Holds game-wide static state that scenes read and write instead of passing references: the
 * current level's outcome flags, the game mode, camera flags, ad and share identifiers, and a
 * persisted login preference. Level code calls ClearLevelData between attempts, and WaitFor gives
 * coroutines a delay measured in real time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameData : MonoBehaviour
{
	public const string gameVersion = "1.0";
    public const string pnsID = "56";
    public const string pnsEnvironment = "production";
    public static bool initialized = false;

    public static bool isURLOpened = false;
    public static bool isBadgeClicked = false;
	
	public static string feedbackURL = "http://s01.pelbero.com/feedback/submit";
    public static string requestURL = "http://s01.pelbero.com/games/init?game_id=ac3dp_android";

	public static int InterstitFreq = 3;

    /// <summary>
    /// Persisted in PlayerPrefs as 1 or 0, so it survives restarts; a missing key reads as false.
    /// </summary>
    public static bool shouldAttemptLogin
    {
        get { return (PlayerPrefs.GetInt("shouldAttemptLogin", 0) == 1); }
        set { PlayerPrefs.SetInt("shouldAttemptLogin", value ? 1 : 0); }
    }

    public static string YoyoName = string.Empty;
	
	public static string currentLevel;
	public static bool levelWon = false;
	public static bool levelEnd = false;
	public static int level = 1;
	public static int score;
	public static int stars = 0;
    public static int checkpoints = 0;
    public static bool canPark = true;

    /// <summary>
    /// 0 is parking, 1 racing and 2 time trial, as HUD and GameManager read it.
    /// </summary>
    public static int mode = 0;
	public static float maxTime = 90.0f;

	public static string reasonToLose;
	public static string currentScreen;
	
	public static float[] highScores = new float[] {0.0f, 0.7211133f, 0.7018576f, 0.6666667f, 0.5917517f, 0.5527864f, 0.5169541f, 0.5527864f, 0.50558674f, 0.42264974f, 0.3853637f, 0.46251616f, 0.35882053f, 0.49447498f, 0.3007941f, 0.31686994f, 0.36754447f, 0.46251616f, 0.45227745f, 0.45227745f, 0.36754447f, 0.42264974f, 0.47295374f, 0.48360223f, 0.4037152f, 0.46251616f, 0.42264974f, 0.3007941f, 0.39446992f, 0.35882053f, 0.3502137f, 0.5405317f, 0.48360223f, 0.4131061f, 0.50558674f, 0.46251616f, 0.47295374f, 0.48360223f, 0.3853637f, 0.49447498f, 0.45227745f, 0.01f};


    public static string[] social = {
        "http://s01.pelbero.com/appsharer/index.php?appID=com.ralnovan.airportcargo3dparking&feed=FB&source=android",
        "http://s01.pelbero.com/appsharer/index.php?appID=com.ralnovan.airportcargo3dparking&feed=Tweet&source=android",
        "whatsapp://send?text=Hurry! Get the cargo transferred to the airplane in time. Take charge of the important airport vehicles and keep things running on schedule. Download Airport Cargo Parking @ RalnoVan from http://bit.ly/ac3dparking_and NOW!!",
        "http://www.ralnovan.com/?utm_source=game&utm_medium=airport_cargo_3d_parking_android&utm_campaign=android_more_games"
    };

    /// <summary>
    /// Index 0 is used on phones and index 1 on tablets, chosen in GooglePlayManager.Start.
    /// </summary>
    public static string[] admobId = { "ca-app-pub-0000000000000000/0000000000", "ca-app-pub-0000000000000000/1111111111" };

    public static bool isBillingSupported = false;

    public static bool insideCam = false;
    public static bool backCam = false;

    /// <summary>
    /// Resets only the outcome, camera and star fields; score, checkpoints and reasonToLose keep
    /// their values.
    /// </summary>
    public static void ClearLevelData(){
		levelWon = false;
		levelEnd = false;
		
		backCam = false;
		insideCam = false;

		stars = 0;
	}
	
	public static void LoadLevelData(){
	
	}
	
	/// <summary>
	/// Counts real time rather than scaled time, so the wait still ends while Time.timeScale is 0,
	/// as HUD.InitialLerp needs.
	/// </summary>
	public static IEnumerator WaitFor(float time){
		float start = Time.realtimeSinceStartup;	
		while  ( Time.realtimeSinceStartup < start + time){
			yield return null;
		}	
	}	
}
