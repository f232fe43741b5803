// Stand-in for the games service plug-in (sign-in and achievements): no server; signing in always
// succeeds, and unlocked achievement ids are kept and printed.
using System;
using System.Collections.Generic;

public enum GPGToastPlacement { TOP, BOTTOM }

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;

	internal static void Authenticated () {
		if (authenticationSucceededEvent != null) authenticationSucceededEvent ("player");
	}
}

public static class PlayGameServices
{
	public static readonly List<string> achievements = new List<string> ();
	static bool signedIn;

	public static void setWelcomeBackToastSettings (GPGToastPlacement placement, int offset) { }

	public static void authenticate () {
		Console.WriteLine ("[games service] signed in");
		signedIn = true;
		GPGManager.Authenticated ();
	}

	public static bool isSignedIn () { return signedIn; }

	public static void signOut () {
		Console.WriteLine ("[games service] signed out");
		signedIn = false;
	}

	public static void unlockAchievement (string achievementId, bool showsCompletionNotification) {
		if (achievements.Contains (achievementId)) return;
		achievements.Add (achievementId);
		Console.WriteLine ("[achievement] " + achievementId);
	}
}
