// Stand-in for the device plug-in that shows alerts and the review prompt: nothing is shown, each is
// printed, and the device side answers an alert through EtceteraAndroidManager.ButtonClicked.
using System;

public static class EtceteraAndroid
{
	public static void showAlert (string title, string message, params string[] buttons) {
		Console.WriteLine ("[alert] " + title + ": " + message + " [" + string.Join (" | ", buttons) + "]");
	}

	public static void askForReview (int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isTest) {
		Console.WriteLine ("[review] " + title + ": " + message);
	}
}

namespace Etceteras
{
	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;

		/// <summary>Stand-in only: the device side reports the button pressed on the open alert.</summary>
		public static void ButtonClicked (string button) {
			if (alertButtonClickedEvent != null) alertButtonClickedEvent (button);
		}
	}
}
