// Stand-in for the push plug-in: no push server is reached by it; registering answers at once with a
// registration id, and the device side delivers a notification through GoogleCloudMessagingManager.
using System;
using System.Collections.Generic;

public static class GoogleCloudMessaging
{
	public static void checkForNotifications () { }

	public static void register (string senderId) {
		GoogleCloudMessagingManager.RegistrationSucceeded ("registration-for-" + senderId);
	}

	public static void cancelAll () { }
}

public static class GoogleCloudMessagingManager
{
	public static event Action<Dictionary<string, object>> notificationReceivedEvent;
	public static event Action<string> registrationSucceededEvent;

	/// <summary>Stand-in only: the device side delivers a notification's data.</summary>
	public static void NotificationReceived (Dictionary<string, object> data) {
		if (notificationReceivedEvent != null) notificationReceivedEvent (data);
	}

	/// <summary>Stand-in only: the device side reports the registration id.</summary>
	public static void RegistrationSucceeded (string registrationId) {
		if (registrationSucceededEvent != null) registrationSucceededEvent (registrationId);
	}
}
