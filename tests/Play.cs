using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the example, which starts the game from its title, with typed commands, in a process of its own.
/// </summary>
static class Example
{
	public static readonly string[] LevelOne = { "tap Start", "wait 1", "tap Parking", "wait 1", "tap 1", "wait 2" };

	public static string Play (params string[] commands) {
		return PlayWith ("file://" + Path.Combine (AppContext.BaseDirectory, "no-promo.json"), "http://127.0.0.1:9", commands);
	}

	/// <summary>Plays with the promo's init request and the proxy that carries the push registration.</summary>
	public static string PlayWith (string requestURL, string proxy, params string[] commands) {
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", Path.Combine (AppContext.BaseDirectory, "Example.dll")) {
			RedirectStandardInput = true, RedirectStandardOutput = true
		};
		start.Environment["GAME_REQUEST_URL"] = requestURL;
		start.Environment["http_proxy"] = proxy;
		using (Process p = Process.Start (start)) {
			p.StandardInput.Write (string.Join ("\n", commands) + "\n");
			p.StandardInput.Close ();
			string output = p.StandardOutput.ReadToEnd ();
			p.WaitForExit ();
			return output;
		}
	}

	public static string[] Then (string[] start, params string[] commands) {
		return start.Concat (commands).ToArray ();
	}

	/// <summary>What the last "screen" command printed.</summary>
	public static string LastScreen (string output) {
		return output.Substring (output.LastIndexOf ("> screen"));
	}
}

public class PlayTests
{
	[Fact]
	public void LevelOneParkedIsWonWithItsStars () {
		string output = Example.Play (Example.Then (Example.LevelOne, "park", "wait 6", "screen", "tap Home", "wait 1", "screen"));
		Assert.Contains ("[scene] 1", output);
		string end = output.Substring (output.IndexOf ("[scene] Level End"));
		Assert.Contains ("Star 3 (gold)", end);
		Assert.Contains ("StarDisplay: 3 / 120", end);
		Assert.Contains ("Level   1\n      Star (gold)\n      Star (gold)\n      Star (gold)\n  [2]\n", Example.LastScreen (output));
	}

	[Fact]
	public void TheLoadingScreenShowsBeforeTheLevelFromItsList () {
		string output = Example.Play ("tap Start", "wait 1", "tap Parking", "wait 1", "tap 1", "screen");
		string loading = Example.LastScreen (output);
		Assert.Matches ("\nLoading: \\S", loading);
		Assert.Contains ("\nLevel Number: Level   01\n", loading);
		Assert.DoesNotContain ("[scene] 1\n", output.Substring (0, output.IndexOf ("> screen")));
		Assert.Contains ("[scene] 1\n", loading);
	}

	[Fact]
	public void EveryThirdLevelEndShowsAnInterstitial () {
		string output = Example.Play (Example.Then (Example.LevelOne, "park", "wait 2", "tap Restart", "wait 2", "park", "wait 2", "tap Restart", "wait 2", "park", "wait 2"));
		string[] ends = output.Split ("[scene] Level End");
		Assert.Equal (4, ends.Length);
		Assert.DoesNotContain ("[interstitial]", ends[1] + ends[2]);
		Assert.Contains ("[interstitial]", ends[3]);
		// The promo is fetched one level end ahead.
		Assert.Contains ("[www] GET", ends[2]);
	}

	[Fact]
	public void RacingStaysLockedWhileThePurchaseIsUnpaid () {
		string output = Example.Play ("tap Start", "wait 1", "tap Racing", "wait 1", "tap Continue", "wait 1", "tap 1", "wait 1", "tap With Money", "wait 1", "tap Close", "wait 1", "tap 1", "wait 1", "screen");
		Assert.Contains ("[billing] Racing: not paid", output);
		Assert.DoesNotContain ("[scene] 31", output);
		Assert.Contains ("Unlock Racing", Example.LastScreen (output));
	}

	[Fact]
	public void PedalsAndWheelGiveTheCarItsInputs () {
		string output = Example.Play (Example.Then (Example.LevelOne, "hold Accel", "steer 0.5", "hold Handbrake", "screen", "let Accel", "let Handbrake", "let SteeringWheel", "screen",
			"wait 1", "tap Camera", "screen", "tap Lift", "wait 3", "tap Lift", "wait 3", "tap Camera", "screen"));
		string[] screens = output.Split ("> screen");
		Assert.Contains ("car Forklift: throttle 1, brake 0, steering 0.5, handbrake 1, drag 0.3", screens[1]);
		Assert.Contains ("car Forklift: throttle 0, brake 0, steering 0, handbrake 0, drag 1200", screens[2]);
		Assert.Contains ("camera: FixedTo on Fork, height 0.7", screens[3]);
		Assert.Contains ("[animate] Fork: ForkliftUp", screens[3].Split ("> tap Lift")[1]);
		Assert.Contains ("[animate] Fork: ForkliftDown", screens[3].Split ("> tap Lift")[2]);
		Assert.Contains ("camera: SmoothLookAt on Forklift", screens[4]);
	}

	[Fact]
	public void AFreshStartOpensTheFirstLevelOfEachModeAndNoTimeTrial () {
		string output = Example.Play ("tap Start", "wait 1", "tap Time Trial", "wait 1", "tap Parking", "wait 1", "screen", "tap Back", "wait 1", "tap Racing", "wait 1", "screen");
		Assert.DoesNotContain ("[scene] 41", output);
		string[] screens = output.Split ("> screen");
		foreach (string screen in screens.Skip (1)) {
			Assert.Contains ("  [1]\n    Label: Level   1\n", screen);
			Assert.Contains ("  [2] (locked)\n", screen);
		}
		Assert.Contains ("  [10] (locked)\n    Label: Level   10\n", screens[2]);
	}

	[Fact]
	public void StarsOpenRacingAndThenTheTimeTrial () {
		List<string> commands = Example.LevelOne.ToList ();
		for (int level = 1; level <= 14; level++) commands.AddRange (new[] { "park", "wait 6", "tap Next", "wait 2" });
		commands.AddRange (new[] { "tap Pause", "wait 1", "tap Home", "wait 1", "tap Back", "wait 1", "tap Racing", "wait 1", "tap 1", "screen", "wait 2", "rival", "wait 2", "tap Home", "wait 1", "tap Back", "wait 1", "tap Time Trial", "wait 2" });
		string output = Example.Play (commands.ToArray ());
		Assert.Contains ("[analytics] Parking - Win 14 {Stars Scored: 3}", output);
		// The review prompt comes from the tenth finish: the tenth to the fifteenth here.
		Assert.Equal (7, output.Split ("[review]").Length);
		string racing = output.Substring (output.IndexOf ("> tap Racing"));
		Assert.Contains ("Level Number: Level   01\n", racing);
		Assert.Contains ("[scene] 31", racing);
		Assert.Contains ("[analytics] Racing - Lose 1 {Reason: Lost Race}", racing);
		Assert.Contains ("[scene] 41", racing.Substring (racing.IndexOf ("> tap Time Trial")));
	}
}

public class ScreenTests
{
	[Fact]
	public void TheTitle () {
		string folder = Directory.CreateTempSubdirectory ().FullName;
		File.WriteAllText (Path.Combine (folder, "promo.png"), "image");
		// The init reply names the promo's image file.
		Func<string, string> init = image => "{\"result\": {\"ingame_promo\": {\"image_url\": \"file://" + folder + "/" + image + "\", \"click_url\": \"http://promo.example/click\", \"campaign\": \"Spring\"}}}";
		File.WriteAllText (Path.Combine (folder, "init.json"), init ("promo.png"));
		string output = Example.PlayWith ("file://" + folder + "/init.json", "http://127.0.0.1:9",
			"screen", "tap Promo", "tap Sign In", "screen", "offline", "tap More Games", "online", "tap More Games", "tap Start", "wait 1",
			"tap Back", "wait 1", "notify 3 http://news.example/a", "screen");
		string[] screens = output.Split ("> screen");
		Assert.Contains ("[mopub banner] hidden", screens[0]);
		Assert.Contains ("[analytics] session", screens[0]);
		Assert.Contains ("[Sign In] (sign out)\n", screens[1]);
		Assert.Contains ("[Promo]\n", screens[1]);
		Assert.Contains ("[open] http://promo.example/click", output);
		Assert.Contains ("[Sign In] (sign in)\n", screens[2]);
		Assert.Contains ("[alert] Network Unavailable", screens[2]);
		Assert.Single (output.Split ("[open] http://www.ralnovan.com").Skip (1));
		Assert.Contains ("[scene] Chapters", output);
		// Back on the title, the old managers and the old badge's handlers are gone with the old title.
		Assert.Contains ("[banner] destroyed", output);
		Assert.DoesNotContain ("[exception]", output);
		Assert.Contains ("[Badge]\n  Badge Number: 3\n", screens[3]);
		File.WriteAllText (Path.Combine (folder, "missing.json"), init ("missing.png"));
		Assert.DoesNotContain ("[Promo]", Example.PlayWith ("file://" + folder + "/missing.json", "http://127.0.0.1:9", "screen"));
	}

	[Fact]
	public void LevelListPanelsAndTheWelcomeOnce () {
		string output = Example.Play ("tap Start", "wait 1", "tap Parking", "wait 1", "tap Continue", "wait 1", "tap Next", "tap Next", "screen", "tap Prev", "screen", "tap Settings", "wait 1", "tap Sound Off", "tap Done", "tap Back", "wait 1", "tap Parking", "wait 1", "screen");
		string[] screens = output.Split ("> screen");
		Assert.Contains ("Panel 3\n  [21] (locked)\n", screens[1]);
		Assert.DoesNotContain ("[Next]", screens[1]);
		Assert.Contains ("[Next]\n", screens[2]);
		Assert.Contains ("Panel 2\n", screens[2]);
		Assert.Contains ("[scene] Settings", screens[2]);
		Assert.Contains ("[volume] 0", screens[2]);
		Assert.DoesNotContain ("Welcome", screens[3]);
		Assert.Contains ("Panel 1\n", screens[3]);
	}

	[Fact]
	public void ThreeHitsLoseTheLevelAndTheNextStaysLocked () {
		string output = Example.Play (Example.Then (Example.LevelOne, "hit Ground", "screen", "hit", "screen", "hit", "hit", "wait 2", "screen"));
		string[] screens = output.Split ("> screen");
		Assert.Contains ("Health 3/3", screens[1]);
		Assert.Contains ("Health 2/3", screens[2]);
		Assert.Contains ("[analytics] Parking - Lose 1 {Reason: Damage}", output);
		Assert.Contains ("Lost\n    [Next] (locked)\n", screens[3]);
	}

	[Fact]
	public void TimeUpLosesTheLevel () {
		string output = Example.Play (Example.Then (Example.LevelOne, "wait 30", "screen", "wait 65"));
		Assert.Contains ("Timer Text: 00:5", output.Split ("> screen")[1]);
		Assert.Contains ("[analytics] Parking - Lose 1 {Reason: Time Up}", output);
	}

	[Fact]
	public void PauseGreysAndRestarts () {
		string output = Example.Play (Example.Then (Example.LevelOne, "tap Pause", "wait 1", "screen", "wait 2", "screen", "tap Restart", "wait 3", "screen"));
		string[] screens = output.Split ("> screen");
		Assert.Contains ("grey 1", screens[1]);
		Assert.Contains (screens[1].Split ("Timer Text: ")[1].Substring (0, 5), screens[2]);
		Assert.Contains ("[scene] 1", screens[2]);
		Assert.Contains ("Timer Text: 01:2", screens[3]);
	}

	[Fact]
	public void LeftHandDriveAndSoundFromThePause () {
		string output = Example.Play (Example.Then (Example.LevelOne, "tap Pause", "wait 1", "tap Settings", "wait 1", "tap Left-Hand Drive On", "tap Sound Off", "tap Done", "wait 1", "tap Resume", "wait 1", "screen"));
		string screen = Example.LastScreen (output);
		Assert.Contains ("SteeringWheel at -670, 120", screen);
		Assert.Contains ("Accel at 720, 110", screen);
		Assert.DoesNotContain ("Done", screen);
		Assert.EndsWith ("[volume] 0", output.Substring (0, output.LastIndexOf ("> wait")).Trim ());
	}

	[Fact]
	public void TheBackKey () {
		string output = Example.Play (Example.Then (Example.LevelOne, "back", "wait 1", "screen", "tap Resume", "wait 1", "park", "wait 3", "back", "wait 1", "screen", "back", "wait 1", "back", "wait 1", "answer Not yet!", "screen", "back", "answer Yes", "screen"));
		string[] screens = output.Split ("> screen");
		Assert.Contains ("[Resume]", screens[1]);
		Assert.Contains ("-- Parking Levels", screens[2]);
		Assert.Contains ("[alert] Go Home", screens[2]);
		Assert.DoesNotContain ("[quit]", screens[2]);
		// Yes quits, so the last screen is never shown.
		Assert.Contains ("[quit]", screens[3]);
		Assert.Equal (4, screens.Length);
	}

	[Fact]
	public void PushRegistersAndItsBadgeOnceTappedStaysHidden () {
		TcpListener server = new TcpListener (IPAddress.Loopback, 0);
		server.Start ();
		Task<string> request = Task.Run (() => {
			using (TcpClient client = server.AcceptTcpClient ()) {
				string line = new StreamReader (client.GetStream ()).ReadLine ();
				client.GetStream ().Write (Encoding.ASCII.GetBytes ("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
				return line;
			}
		});
		string output = Example.PlayWith ("file:///no-promo.json", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port,
			"focus off", "focus on", "focus off", "notify 3 http://news.example/a", "screen", "tap Badge", "notify 5 http://news.example/b", "screen");
		server.Stop ();
		Assert.StartsWith ("POST http://androidpns.example/android_devices/add?registration_id=", request.Result);
		string[] screens = output.Split ("> screen");
		Assert.Contains ("[Badge]\n  Badge Number: 3\n", screens[1]);
		Assert.DoesNotContain ("Badge", screens[2]);
		Assert.Single (output.Split ("[open]").Skip (1));
		// Each focus loss attaches the handlers in place of the earlier ones, so each notification is handled once.
		Assert.DoesNotContain ("[example]", output);
	}
}
