// Stand-in for the analytics plug-in: nothing is sent; the session and the events are kept in order and printed.
using System;
using System.Collections.Generic;
using System.Linq;

public static class FlurryAndroid
{
	public static string session;
	public static readonly List<string> events = new List<string> ();

	public static void setLogEnabled (bool enabled) { }

	public static void onStartSession (string apiKey, bool captureUncaughtExceptions, bool useHttps) {
		Console.WriteLine ("[analytics] session " + apiKey);
		session = apiKey;
	}

	public static void logEvent (string eventName) {
		Console.WriteLine ("[analytics] " + eventName);
		events.Add (eventName);
	}

	public static void logEvent (string eventName, Dictionary<string, string> parameters) {
		logEvent (eventName + " {" + string.Join (", ", parameters.Select (p => p.Key + ": " + p.Value)) + "}");
	}
}
