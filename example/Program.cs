// The example plays the engine's part: it gives the engine stand-in the scene list, builds each scene's
// objects when it loads (Scenes), loads the title and runs frames, and turns the commands typed on
// standard input, one a line, into the player's taps and the device's events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Etceteras;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	const float frame = 1f / 30;

	public static void Main () {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// A setting, not a code change, points the promo's init request elsewhere, such as a file:// URL.
		string requestURL = Environment.GetEnvironmentVariable ("GAME_REQUEST_URL");
		if (!string.IsNullOrEmpty (requestURL)) GameData.requestURL = requestURL;
		Application.scenes = Scenes.names;
		Application.buildScene = Scenes.Build;
		Application.Load (0, false);
		Application.Frame (frame);
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null) {
			if (line.Trim () == "") continue;
			Console.WriteLine ("> " + line.Trim ());
			string[] words = line.Trim ().Split (new[] { ' ' }, 2);
			try {
				Command (words[0], words.Length > 1 ? words[1] : "");
			} catch (Exception e) {
				Console.WriteLine ("[example] " + e.Message);
			}
		}
	}

	static GameObject Find (string name) {
		GameObject g = GameObject.Find (name);
		if (!g) throw new ArgumentException ("nothing named \"" + name + "\" is on the screen");
		return g;
	}

	/// <summary>The driven car: the one the camera follows.</summary>
	static GameObject Car () {
		return Find ("Main Camera").GetComponent<CarCameras> ().target.GetComponentInParent<Rigidbody> ().gameObject;
	}

	/// <summary>The vehicle enters the spot's four corners.</summary>
	static void EnterSpot (GameObject vehicle) {
		for (int i = 1; i <= 4; i++) Find ("Corner " + i).SendMessage ("OnTriggerEnter", vehicle.GetComponent<Collider> ());
	}

	static void Wait (float seconds) {
		for (float t = 0; t < seconds; t += frame) Application.Frame (frame);
	}

	static void Command (string verb, string arg) {
		switch (verb) {
		case "tap":
			GameObject button = Find (arg);
			if (!Scenes.taps.ContainsKey (button)) throw new ArgumentException (arg + " is not a button");
			if (button.GetComponent<Button> () && !button.GetComponent<Button> ().interactable) Console.WriteLine ("[example] " + arg + " is locked");
			else Scenes.taps[button] ();
			break;
		case "hold":
			Find (arg).GetComponent<IPointerDownHandler> ().OnPointerDown (new PointerEventData ());
			break;
		case "let":
			Find (arg).GetComponent<IPointerUpHandler> ().OnPointerUp (new PointerEventData ());
			break;
		case "steer":
			// A drag from the top of the wheel, a quarter turn for each 1.
			GameObject wheel = Find ("SteeringWheel");
			Vector2 centre = wheel.GetComponent<RectTransform> ().anchoredPosition;
			double angle = float.Parse (arg) * Math.PI / 2;
			wheel.GetComponent<IPointerDownHandler> ().OnPointerDown (new PointerEventData { position = new Vector2 (centre.x, centre.y + 100) });
			wheel.GetComponent<IDragHandler> ().OnDrag (new PointerEventData { position = new Vector2 (centre.x + 100 * (float)Math.Sin (angle), centre.y + 100 * (float)Math.Cos (angle)) });
			break;
		case "wait":
			Wait (float.Parse (arg));
			return;
		case "park":
			// The driven car stops inside the spot's four corners.
			Car ().GetComponent<Rigidbody> ().velocity = new Vector3 ();
			EnterSpot (Car ());
			break;
		case "hit":
			Car ().SendMessage ("OnCollisionEnter", new Collision { gameObject = Find (arg == "" ? "Barrier" : arg) });
			break;
		case "rival":
			EnterSpot (Find ("Rival"));
			break;
		case "back":
			Input.Release (KeyCode.Escape);
			break;
		case "answer":
			EtceteraAndroidManager.ButtonClicked (arg);
			break;
		case "offline":
		case "online":
			Application.internetReachability = verb == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			break;
		case "focus":
			foreach (GameObject g in Scenes.made.Where (g => g.activeInHierarchy).ToList ()) g.SendMessage ("OnApplicationFocus", arg == "on");
			break;
		case "notify":
			string[] parts = arg.Split (' ');
			GoogleCloudMessagingManager.NotificationReceived (new Dictionary<string, object> { { "badge", parts[0] }, { "open_url", parts.Length > 1 ? parts[1] : "" } });
			break;
		case "screen":
			Screen ();
			break;
		default:
			throw new ArgumentException ("unknown command " + verb);
		}
		Application.Frame (frame);
	}

	/// <summary>Prints what the screen shows: each visible text, picture and button, indented below its parent.</summary>
	static void Screen () {
		Console.WriteLine ("-- " + Application.loadedLevelName);
		foreach (GameObject g in Scenes.made.Where (g => g.activeInHierarchy)) {
			string shown = g.GetComponent<Text> () ? ": " + g.GetComponent<Text> ().text : "";
			if (g.GetComponent<Image> () && g.GetComponent<Image> ().sprite) shown += " (" + g.GetComponent<Image> ().sprite.name + ")";
			if (g.GetComponent<Button> () && !g.GetComponent<Button> ().interactable) shown += " (locked)";
			if (g.GetComponent<RectTransform> ()) shown += " at " + g.GetComponent<RectTransform> ().anchoredPosition.x + ", " + g.GetComponent<RectTransform> ().anchoredPosition.y;
			if (!g.GetComponent<Text> () && !g.GetComponent<Image> () && !g.GetComponent<RawImage> ()) continue;
			int depth = 0;
			for (Transform t = g.transform.parent; t != null; t = t.parent) depth++;
			Console.WriteLine (new string (' ', 2 * depth) + (Scenes.taps.ContainsKey (g) ? "[" + g.name + "]" : g.name) + shown);
		}
		// What the player sees of the car and the camera in a level.
		GameObject cameraObject = GameObject.Find ("Main Camera");
		if (!cameraObject) return;
		CarCameras cam = cameraObject.GetComponent<CarCameras> ();
		Console.WriteLine ("camera: " + cam.mycamera + " on " + cam.target.name + ", height " + cam.height + ", grey " + cam.GetComponent<GrayscaleEffect> ().effectAmount);
		CarController car = cam.target.GetComponentInParent<CarController> ();
		if (car) Console.WriteLine ("car " + car.name + ": throttle " + car.throttle + ", brake " + car.brake + ", steering " + car.steering + ", handbrake " + car.handbrake + ", drag " + car.GetComponent<AerodynamicResistance> ().Cx);
	}
}
