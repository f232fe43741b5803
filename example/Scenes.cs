// The example's scenes: builds each scene's objects in code when the engine stand-in loads it, as the
// engine would from the scene files, and joins the buttons' taps to the scripts' public methods.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build is the entry point: each call makes one scene's objects through Make, which records every
/// object in made, and Tap records each button's action in taps. Program reads made to print the
/// screen and to send focus events, and looks up taps to press a button found by name.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Index 0 is "title", so Load (0) opens it; indices 1 to 41 hold "1" to "41", so level n sits
	/// at index n; the named screens follow at 42 to 48.
	/// </summary>
	public static readonly string[] names = new[] { "title" }
		.Concat (Enumerable.Range (1, 41).Select (i => i.ToString ()))
		.Concat (new[] { "Chapters", "Parking Levels", "Racing Levels", "Loading", "Level End", "Pause", "Settings" }).ToArray ();

	/// <summary>
	/// Level n drives vehicles[(n - 1) % 9]: level 1 gets Forklift, level 12 gets (11 % 9 = 2)
	/// PoliceCar.
	/// </summary>
	static readonly string[] vehicles = { "Forklift", "SecurityCar", "PoliceCar", "Van", "Staircar", "CargoTruck", "MiniTruck", "FireTruck", "Ambulance" };

	/// <summary>
	/// Keyed by the object itself, so buttons with the same name in different scenes stay separate
	/// entries. A button's Button component carries no click wiring; this table is the only way a
	/// tap reaches a script.
	/// </summary>
	public static readonly Dictionary<GameObject, Action> taps = new Dictionary<GameObject, Action> ();
	/// <summary>
	/// In creation order. A parent always exists before its child is made, so Screen lists each
	/// parent above its children.
	/// </summary>
	public static readonly List<GameObject> made = new List<GameObject> ();

	/// <summary>
	/// The active flag is set as the object is made. An object with no parent is a root.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		GameObject g = new GameObject (name) { activeSelf = active };
		if (parent) g.transform.parent = parent.transform;
		made.Add (g);
		return g;
	}

	/// <summary>
	/// With no sprite name the Image has no sprite, and Screen prints no picture name for it.
	/// </summary>
	static GameObject Picture (string name, GameObject parent = null, bool active = true, string sprite = null) {
		GameObject g = Make (name, parent, active);
		g.AddComponent<Image> ().sprite = sprite == null ? null : new Sprite { name = sprite };
		return g;
	}

	static GameObject Label (string name, string text, GameObject parent = null, bool active = true) {
		GameObject g = Make (name, parent, active);
		g.AddComponent<Text> ().text = text;
		return g;
	}

	/// <summary>
	/// Assigning into taps replaces any earlier action for the same object rather than throwing.
	/// </summary>
	static GameObject Tap (string name, Action tap, GameObject parent = null, bool active = true) {
		GameObject g = Picture (name, parent, active);
		g.AddComponent<Button> ();
		taps[g] = tap;
		return g;
	}

	public static void Build (string scene) {
		int level;
		// Numbers are tried first, so "1" to "41" all go to Level. Both level lists end in
		// "Levels": racing gets one panel, parking three. A name matching no case builds nothing.
		if (int.TryParse (scene, out level)) Level (level);
		else if (scene == "title") Title ();
		else if (scene == "Chapters") Chapters ();
		else if (scene.EndsWith ("Levels")) LevelList (scene == "Racing Levels" ? 1 : 3, scene == "Racing Levels");
		else if (scene == "Loading") Label ("Loading", "").AddComponent<LoadingTips> ().levelNumber = Label ("Level Number", "").GetComponent<Text> ();
		else if (scene == "Level End") LevelEnd ();
		else if (scene == "Pause") Pause ();
		else if (scene == "Settings") Settings ();
	}

	static void Title () {
		GameObject managers = Make ("Managers");
		GooglePlayManager play = managers.AddComponent<GooglePlayManager> ();
		managers.AddComponent<YoyoImageCache> ();
		// The sprites carry only names, so Screen shows which one the sign-in button holds.
		play.SignInBtn = Tap ("Sign In", play.GoogleLogIn);
		play.signin = new Sprite { name = "sign in" };
		play.signout = new Sprite { name = "sign out" };
		Introduction intro = Make ("Introduction").AddComponent<Introduction> ();
		Tap ("Start", intro.Chapters);
		Tap ("More Games", intro.MoreGames);
		GameObject promo = Make ("Promo");
		promo.AddComponent<RawImage> ();
		YoyoHeadImage head = promo.AddComponent<YoyoHeadImage> ();
		head.yoyoObject = promo;
		// The promo has a RawImage and no Button, so Program's lock check never applies to it.
		taps[promo] = head.OpenURL;
		PNS pns = Make ("PNS").AddComponent<PNS> ();
		// Starts inactive and stays hidden until PNS turns it on; its tap goes to BadgeClicked.
		pns.badgeObject = Picture ("Badge", null, false);
		pns.badgeID = Label ("Badge Number", "", pns.badgeObject).GetComponent<Text> ();
		taps[pns.badgeObject] = pns.BadgeClicked;
		Make ("Back Key").AddComponent<BackKey> ();
		Make ("StartApp").AddComponent<StartAppBackPlugin> ();
		Make ("Preload").AddComponent<PreloadManager> ();
	}

	static void StarCounter () {
		GameObject counter = Make ("Star Counter");
		// The keeper's Animator is on the same object as the keeper.
		counter.AddComponent<StarDisplayKeeper> ().starPull = counter.AddComponent<Animator> ();
		Label ("StarDisplay", "", counter).AddComponent<StarDisplay> ();
	}

	static void Chapters () {
		ChapterSelection chapters = Make ("Chapter Selection").AddComponent<ChapterSelection> ();
		Tap ("Parking", chapters.Parking);
		Tap ("Racing", chapters.Racing);
		Tap ("Time Trial", chapters.TimeTrial);
		Tap ("Settings", chapters.Settings);
		Tap ("Back", chapters.Back);
		StarCounter ();
	}

	static void LevelList (int panelCount, bool racing) {
		LevelSelection select = Make ("Level Selection").AddComponent<LevelSelection> ();
		select.nextButton = Tap ("Next", select.NextPanel);
		select.prevButton = Tap ("Prev", select.PrevPanel);
		select.welcomePanel = Picture ("Welcome", null, false);
		select.welcomePanel.AddComponent<Animator> ();
		Tap ("Continue", select.WelcomeContinue, select.welcomePanel);
		select.panels = new GameObject[panelCount];
		for (int p = 0; p < panelCount; p++) {
			// Only the first panel starts active; NextPanel and PrevPanel switch between them.
			select.panels[p] = Picture ("Panel " + (p + 1), null, p == 0);
			// Panel p holds buttons p*10+1 to p*10+10: the third parking panel holds 21 to 30.
			for (int n = p * 10 + 1; n <= p * 10 + 10; n++) {
				// Racing adds 30, so racing button 1 opens scene "31". The variable is declared
				// inside the loop, so each lambda keeps its own scene.
				string scene = (racing ? n + 30 : n).ToString ();
				// Racing goes through StartLevelConditional, parking straight to StartLevel.
				GameObject button = Tap (n.ToString (), () => { if (racing) select.StartLevelConditional (scene); else select.StartLevel (scene); }, select.panels[p]);
				GameObject label = Label ("Label", "", button);
				LevelNamer namer = label.AddComponent<LevelNamer> ();
				namer.activeStar = new Sprite { name = "gold" };
				namer.Lock = Picture ("Lock", button, false);
				// Three grey stars under the label; the lock is a hidden child of the button
				// itself.
				namer.stars = Enumerable.Range (1, 3).Select (i => Picture ("Star", label, true, "grey").transform).ToArray ();
			}
		}
		select.unlockPanel = Picture ("Unlock Racing", null, false);
		select.unlockPanel.AddComponent<Animator> ();
		Tap ("With Stars", select.BuyRacingWithStars, select.unlockPanel);
		Tap ("With Money", select.BuyRacingWithCash, select.unlockPanel);
		Tap ("Close", select.unlockBack, select.unlockPanel);
		Tap ("Back", select.BackForButton);
		Tap ("Settings", select.Settings);
	}

	static GameObject Car (string name) {
		GameObject car = Make (name);
		car.tag = "Car";
		car.AddComponent<Rigidbody> ();
		car.AddComponent<Collider> ();
		car.AddComponent<CarDynamics> ();
		car.AddComponent<Drivetrain> ();
		car.AddComponent<AerodynamicResistance> ();
		car.AddComponent<MobileCarController> ();
		car.AddComponent<CarDamage> ();
		GameObject duck = Make ("Camera Duck", car);
		duck.AddComponent<Collider> ();
		duck.AddComponent<CameraDuck> ();
		if (name == "Forklift") Make ("Fork", car).AddComponent<Animation> ();
		if (name == "PoliceCar") {
			GameObject light = Make ("Police Light", car);
			light.AddComponent<Light> ();
			light.AddComponent<PoliceLight> ();
		}
		return car;
	}

	/// <summary>
	/// Every spot names its corners "Corner 1" to "Corner 4", the names Program's EnterSpot finds.
	/// </summary>
	static GameObject Spot (string name, bool active) {
		GameObject spot = Make (name, null, active);
		spot.AddComponent<MainParker> ();
		for (int i = 1; i <= 4; i++) {
			GameObject corner = Make ("Corner " + i, spot);
			corner.AddComponent<Collider> ();
			corner.AddComponent<ParkCheck> ();
		}
		return spot;
	}

	static void Level (int level) {
		GameObject manager = Make ("Game Manager");
		manager.AddComponent<GameManager> ();
		GameObject hudObject = Make ("HUD");
		HUD hud = hudObject.AddComponent<HUD> ();
		// Three bars with only the full one active; the other two are made inactive.
		hud.healthbars = new[] { Picture ("Health 3/3", hudObject), Picture ("Health 2/3", hudObject, false), Picture ("Health 1/3", hudObject, false) };
		hud.blackPanel = Picture ("Black Panel", hudObject);
		GameObject wheel = Picture ("SteeringWheel", hudObject);
		// The RectTransform and its position are set before Steering is added. The steer command
		// drags from 100 units above this point.
		wheel.AddComponent<RectTransform> ().anchoredPosition = new Vector2 (-128, 120);
		wheel.AddComponent<Steering> ();
		foreach (string pedal in new[] { "Accel", "Brake", "Handbrake" }) {
			// The pedals get a Button but go through Picture, not Tap, so they are not in taps and
			// "tap Accel" throws. "hold" and "let" press them through DrivingButtons instead.
			GameObject button = Picture (pedal, hudObject);
			button.AddComponent<Button> ();
			button.AddComponent<RectTransform> ();
			button.AddComponent<DrivingButtons> ();
		}
		Label ("Timer Text", "", hudObject);
		Tap ("Pause", hud.Pause, hudObject);
		Tap ("Camera", () => hud.ToggleCam (), hudObject);
		// CarDamage ignores collisions with this tag. The untagged Barrier, the default target of
		// "hit", costs one damage.
		Make ("Ground").tag = "Ground";
		Make ("Barrier");
		GameObject cameraObject = Make ("Main Camera");
		CarCameras cam = cameraObject.AddComponent<CarCameras> ();
		cameraObject.AddComponent<GrayscaleEffect> ();
		// Level 41 returns here, before the single car and spot are made, and the camera gets no
		// target here; TimeTrialManager receives the camera instead.
		if (level == 41) {
			TimeTrial (manager.AddComponent<TimeTrialManager> (), cam);
			return;
		}
		GameObject car = Car (vehicles[(level - 1) % vehicles.Length]);
		cam.target = car.transform;
		// Only a Forklift's HUD gets the Lift button.
		if (car.name == "Forklift") Tap ("Lift", hud.ToggleForklift, hudObject);
		Spot ("Parking Spot", true);
		// Levels 31 to 40 add an object tagged "Rival", which the "rival" command drives into the
		// spot.
		if (level > 30) {
			GameObject rival = Make ("Rival");
			rival.tag = "Rival";
			rival.AddComponent<Collider> ();
		}
	}

	static void TimeTrial (TimeTrialManager trial, CarCameras cam) {
		trial.cam = cam;
		// Ten spots, only the first active.
		trial.parkingSpots = Enumerable.Range (1, 10).Select (i => Spot ("Parking Spot " + i, i == 1)).ToArray ();
		// Car i drives vehicles[(i + 3) % 9]: car 0 is a Van, car 6 a Forklift, car 9 a Van again.
		trial.cars = Enumerable.Range (0, 10).Select (i => Car (vehicles[(i + 3) % vehicles.Length]).transform).ToArray ();
		// Ten values, one for each spot and each car.
		trial.addedSeconds = new[] { 0, 15, 15, 20, 20, 20, 25, 25, 30, 30 };
		trial.addedTime = Label ("Added Time", "", null, false);
		trial.showSpotNo = Label ("Spot Number", "0  /  10").GetComponent<Text> ();
		trial.a = Make ("Light A").AddComponent<Light> ();
		trial.b = Make ("Light B").AddComponent<Light> ();
		Make ("Tag").AddComponent<Tag> ();
	}

	static void LevelEnd () {
		GameObject ui = Make ("Level End UI");
		LevelEnd end = ui.AddComponent<LevelEnd> ();
		end.backPanel = Make ("Back Panel", ui);
		end.backPanel.AddComponent<Animator> ();
		GameObject screen = Make ("LevelEndScreen", ui);
		screen.AddComponent<Animator> ();
		end.winScreen = Picture ("Won", screen, false);
		// Three gold stars under the win screen, all hidden; the win and lose screens start hidden
		// too.
		end.stars = Enumerable.Range (1, 3).Select (i => Picture ("Star " + i, end.winScreen, false, "gold")).ToArray ();
		end.loseScreen = Picture ("Lost", screen, false);
		end.feedbackScreen = Picture ("Feedback Form", ui, false);
		end.feedbackScreen.AddComponent<Animator> ();
		end.unlockPanel = Picture ("New Mode Unlocked", ui, false);
		// The Button component is kept in nextLevel. Once it is not interactable, Program's tap
		// prints the button as locked instead of calling Next.
		end.nextLevel = Tap ("Next", end.Next, screen).GetComponent<Button> ();
		Tap ("Restart", end.Restart, screen);
		Tap ("Home", end.Home, screen);
		Tap ("Settings", end.Settings, screen);
		Tap ("Feedback", end.Feedback, screen);
		Tap ("More Games", end.MoreGames, screen);
		Tap ("Rate Us", end.RateUs, screen);
		StarCounter ();
	}

	static void Pause () {
		GameObject ui = Make ("Pause UI");
		ui.AddComponent<CanvasGroup> ();
		Pause pause = ui.AddComponent<Pause> ();
		Tap ("Resume", pause.Resume, ui);
		Tap ("Home", pause.Home, ui);
		Tap ("Restart", pause.Restart, ui);
		Tap ("Settings", pause.Settings, ui);
	}

	static void Settings () {
		GameObject ui = Make ("Settings UI");
		SettingsMenu menu = ui.AddComponent<SettingsMenu> ();
		// Each setting has an on and an off button, each passing its own flag to the same method.
		Tap ("Sound On", () => menu.Sound (true), ui);
		Tap ("Sound Off", () => menu.Sound (false), ui);
		Tap ("Left-Hand Drive On", () => menu.LeftHandDrive (true), ui);
		Tap ("Left-Hand Drive Off", () => menu.LeftHandDrive (false), ui);
		Tap ("Done", menu.Close, ui);
	}
}
