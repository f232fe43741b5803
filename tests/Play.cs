using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the example, which starts the game from its title, with typed commands, in a process of its own.
/// </summary>
static class Example
{
	public static readonly string[] LevelOne = { "tap Start", "wait 1", "tap Parking", "wait 1", "tap 1", "wait 2" };

	public static string Play (params string[] commands) {
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", Path.Combine (AppContext.BaseDirectory, "Example.dll")) {
			RedirectStandardInput = true, RedirectStandardOutput = true
		};
		start.Environment["GAME_REQUEST_URL"] = "file://" + Path.Combine (AppContext.BaseDirectory, "no-promo.json");
		using (Process p = Process.Start (start)) {
			p.StandardInput.Write (string.Join ("\n", commands) + "\n");
			p.StandardInput.Close ();
			string output = p.StandardOutput.ReadToEnd ();
			p.WaitForExit ();
			return output;
		}
	}

	/// <summary>What the last "screen" command printed.</summary>
	public static string LastScreen (string output) {
		return output.Substring (output.LastIndexOf ("> screen"));
	}
}

public class PlayTests
{
	static string[] Then (string[] start, params string[] commands) {
		return start.Concat (commands).ToArray ();
	}

	[Fact]
	public void LevelOneParkedIsWonWithItsStars () {
		string output = Example.Play (Then (Example.LevelOne, "park", "wait 6", "screen", "tap Home", "wait 1", "screen"));
		Assert.Contains ("[scene] 1", output);
		string end = output.Substring (output.IndexOf ("[scene] Level End"));
		Assert.Contains ("Star 3 (gold)", end);
		Assert.Contains ("StarDisplay: 3 / 120", end);
		Assert.Contains ("Level   1\n      Star (gold)\n      Star (gold)\n      Star (gold)\n  [2]\n", Example.LastScreen (output));
	}

	[Fact]
	public void EveryThirdLevelEndShowsAnInterstitial () {
		string output = Example.Play (Then (Example.LevelOne, "park", "wait 2", "tap Restart", "wait 2", "park", "wait 2", "tap Restart", "wait 2", "park", "wait 2"));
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
		string output = Example.Play (Then (Example.LevelOne, "hold Accel", "steer 0.5", "hold Handbrake", "screen", "let Accel", "let Handbrake", "let SteeringWheel", "screen"));
		string[] screens = output.Split ("> screen");
		Assert.Contains ("car Forklift: throttle 1, brake 0, steering 0.5, handbrake 1, drag 0.3", screens[1]);
		Assert.Contains ("car Forklift: throttle 0, brake 0, steering 0, handbrake 0, drag 1200", screens[2]);
	}
}
