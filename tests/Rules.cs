/*
 * Tests the game's rules by loading its scenes in this process and stepping frames by hand: star
 * scoring against par and damage, tablet detection, the racing purchase, the ducking camera, the
 * time trial, the race against a rival, and the kept airport with flashing police lights. Static
 * game state carries over between tests, so each test sets the flags it depends on before calling
 * Load.
 */
using GoogleMobileAds.Api;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Rules and single scenes, run in this process through the example's scenes.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// Loads a scene the way the tests need it, then runs one 0.1-second frame before the caller
	/// looks up objects.
	/// </summary>
	static void Load (string scene) {
		Application.scenes = Scenes.names;
		Application.buildScene = Scenes.Build;
		// The title made the banner; these scenes are loaded without it.
		GooglePlayManager.bannerView = new BannerView ("", AdSize.SmartBanner, AdPosition.Top);
		// Reset here because static state from an earlier test would otherwise carry over into
		// this scene.
		Time.timeScale = 1;
		Application.Load (scene, false);
		Application.Frame (0.1f);
	}

	static void Wait (float seconds) {
		// Steps in 0.1-second frames, so Wait(4) runs about 40; the float sum may land either side
		// of the bound, so counts are approximate.
		for (float t = 0; t < seconds; t += 0.1f) Application.Frame (0.1f);
	}

	[Fact]
	public void StarsAtParAndBelow () {
		for (int level = 1; level <= 40; level++) {
			// highScores holds the score of a whole number of seconds used.
			int used = (int)System.Math.Round (GameData.maxTime * System.Math.Pow (1 - GameData.highScores[level], 2));
			PlayerPrefs.DeleteAll ();
			ScoreManager.SetStars (90 - used, 0, level);
			Assert.True (3 == ScoreManager.currentScore, "level " + level + " used " + used);
			// One second over par drops the run from three stars to two.
			ScoreManager.SetStars (90 - used - 1, 0, level);
			Assert.Equal (2, ScoreManager.currentScore);
		}
	}

	[Fact]
	public void HalfParDamageAndABestNotImproved () {
		PlayerPrefs.DeleteAll ();
		// Level 9's par is 30 seconds used; half of par is 55 seconds.
		ScoreManager.SetStars (90 - 55, 0, 9);
		Assert.Equal (2, ScoreManager.currentScore);
		ScoreManager.SetStars (90 - 56, 0, 9);
		Assert.Equal (1, ScoreManager.currentScore);
		// With no time used, a single point of damage already costs a star.
		ScoreManager.SetStars (90, 1, 9);
		Assert.Equal (2, ScoreManager.currentScore);
		ScoreManager.SetStars (90, 5, 9);
		Assert.Equal (1, ScoreManager.currentScore);
		// The stored stars stay at the best run, so the five-damage run leaves them at 2.
		Assert.Equal (2, PlayerPrefs.GetInt ("StarsFor9"));
		Assert.Equal (2, PlayerPrefs.GetInt ("TotalStars"));
		ScoreManager.SetStars (90, 0, 9);
		// TotalStars follows the best result per level, not the sum of runs.
		Assert.Equal (3, PlayerPrefs.GetInt ("TotalStars"));
	}

	[Fact]
	public void TabletsFromSevenInchesAcross () {
		// The 1509-pixel diagonal spans about 7.09 inches at 213 dpi and 6.29 at 240, on either
		// side of seven.
		Screen.width = 1280; Screen.height = 800; Screen.dpi = 213;
		Assert.Equal ("TAB", AndroidDeviceCheck.androidDevType ());
		Screen.dpi = 240;
		Assert.Equal ("PHONE", AndroidDeviceCheck.androidDevType ());
	}

	[Fact]
	public void APaidPurchaseOpensRacing () {
		PlayerPrefs.DeleteAll ();
		Load ("Racing Levels");
		Billing.paid = true;
		GameObject.Find ("Level Selection").GetComponent<LevelSelection> ().BuyRacingWithCash ();
		// Cleared straight away so later tests do not see a paid state.
		Billing.paid = false;
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockedRacing"));
	}

	[Fact]
	public void TheCameraDucksWhileSomethingIsOverhead () {
		Load ("2");
		CarCameras cam = GameObject.Find ("Main Camera").GetComponent<CarCameras> ();
		GameObject duck = GameObject.Find ("Camera Duck");
		duck.SendMessage ("OnTriggerEnter", null);
		duck.SendMessage ("OnTriggerEnter", null);
		// Two enters and one exit leave something still overhead, so the camera stays low.
		duck.SendMessage ("OnTriggerExit", null);
		Assert.Equal (1, cam.height);
		duck.SendMessage ("OnTriggerExit", null);
		Assert.Equal (2, cam.height);
		// Once the component is disabled, an enter no longer lowers the camera.
		duck.GetComponent<CameraDuck> ().enabled = false;
		duck.SendMessage ("OnTriggerEnter", null);
		Assert.Equal (2, cam.height);
	}

	[Fact]
	public void TheTimeTrialCarriesTheCameraToTheNextCar () {
		GameData.mode = 2;
		GameData.levelEnd = false;
		Load ("41");
		TimeTrialManager trial = GameObject.Find ("Game Manager").GetComponent<TimeTrialManager> ();
		CarCameras cam = GameObject.Find ("Main Camera").GetComponent<CarCameras> ();
		// The level fades in from a standstill first.
		Wait (4);
		// Minutes and seconds as one count, e.g. 1:05 gives 65.
		int seconds = HUD.time[0] * 60 + HUD.time[1];
		GameObject.Find ("Game Manager").GetComponent<GameManager> ().Parked ();
		Assert.Equal ("Tag", cam.target.name);
		// Each park adds 15 seconds to the clock.
		Assert.Equal (seconds + 15, HUD.time[0] * 60 + HUD.time[1]);
		Wait (1.2f);
		Assert.Same (trial.cars[1], cam.target);
		// Ducking is on only for the car the camera follows.
		Assert.True (trial.cars[1].GetComponentInChildren<CameraDuck> ().enabled);
		Assert.False (trial.cars[0].GetComponentInChildren<CameraDuck> ().enabled);
		Assert.Equal ("1  /  10", trial.showSpotNo.text);
		// Nine more parks make ten spots, which wins the trial.
		for (int spot = 1; spot < 10; spot++) {
			GameObject.Find ("Game Manager").GetComponent<GameManager> ().Parked ();
			Wait (1.2f);
		}
		Assert.True (GameData.levelWon);
		Assert.Equal (3, ScoreManager.currentScore);
		Assert.NotNull (GameObject.Find ("Level End UI"));
	}

	[Fact]
	public void OnlyTheRivalReachingTheSpotLosesTheRace () {
		GameData.mode = 1;
		GameData.levelEnd = false;
		Load ("31");
		Collider car = GameObject.Find ("Main Camera").GetComponent<CarCameras> ().target.GetComponent<Collider> ();
		GameObject.Find ("Corner 1").SendMessage ("OnTriggerEnter", car);
		Wait (0.5f);
		Assert.False (GameData.levelEnd);
		// A rival touching all four corners loses the race, while a single corner from the player
		// ended nothing.
		for (int i = 1; i <= 4; i++) GameObject.Find ("Corner " + i).SendMessage ("OnTriggerEnter", GameObject.Find ("Rival").GetComponent<Collider> ());
		Assert.Equal ("Lost Race", GameData.reasonToLose);
		Wait (0.5f);
		// The player parking after the rival neither wins nor ends the level again.
		for (int i = 1; i <= 4; i++) GameObject.Find ("Corner " + i).SendMessage ("OnTriggerEnter", car);
		Wait (0.5f);
		Assert.False (GameData.levelWon);
		// g && skips null entries, and exactly one end screen must have been made.
		Assert.Equal (1, Scenes.made.Count (g => g && g.name == "Level End UI"));
	}

	[Fact]
	public void TheAirportIsKeptAndPoliceLightsFlash () {
		GameData.requestURL = "file:///no-promo.json";
		Load ("title");
		Load ("3");
		// The airport made by the title scene is still present after level 3 loads.
		Assert.NotNull (GameObject.Find ("Airport1(Clone)"));
		Light light = GameObject.Find ("Police Light").GetComponent<Light> ();
		Wait (4);
		float lowest = light.intensity, highest = light.intensity;
		// Samples 30 frames, three seconds, for the lowest and highest intensity.
		for (int i = 0; i < 30; i++) {
			Application.Frame (0.1f);
			lowest = System.Math.Min (lowest, light.intensity);
			highest = System.Math.Max (highest, light.intensity);
		}
		Assert.True (lowest <= 0.5f && highest >= 6, lowest + " to " + highest);
	}
}
