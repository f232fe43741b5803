/*
 * Registers the device for Google Cloud Messaging push notifications and relays the results to the
 * game. A successful registration builds a query string of registration and app fields and posts
 * it to the push server. A received notification opens its URL only while GameData.isURLOpened is
 * unset, then updates an on-screen badge count. BadgeClicked sets GameData.isBadgeClicked, after
 * which the badge stays hidden.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PNS : MonoBehaviour {
	
	private const string host = "androidpns.example/android_devices/add";
	private const string pnsID = "56";
	private const string pnsEnvironment = "production";
	private const string pnsAppVersion = "1.0";

	private string regURL;
	public GameObject badgeObject;
	public Text badgeID;
	
	void Start ()
	{
		// Handlers are attached here and again on every focus loss, each time in place of this
		// object's earlier ones, and go when it is destroyed with the title.
		GoogleCloudMessagingManager.notificationReceivedEvent += onNotificationReceived;
		GoogleCloudMessagingManager.registrationSucceededEvent += onRegistrationReceived;
		GoogleCloudMessaging.checkForNotifications();
		GoogleCloudMessaging.register( "YOUR_GCM_SENDER_ID" );
	}
	
	void OnApplicationFocus( bool focus ) {
		if( !focus ) {
			GoogleCloudMessagingManager.notificationReceivedEvent -= onNotificationReceived;
			GoogleCloudMessagingManager.registrationSucceededEvent -= onRegistrationReceived;
			GoogleCloudMessagingManager.notificationReceivedEvent += onNotificationReceived;
			GoogleCloudMessagingManager.registrationSucceededEvent += onRegistrationReceived;
			GoogleCloudMessaging.checkForNotifications();
		}
	}

	void OnDestroy () {
		GoogleCloudMessagingManager.notificationReceivedEvent -= onNotificationReceived;
		GoogleCloudMessagingManager.registrationSucceededEvent -= onRegistrationReceived;
	}
	
	void onNotificationReceived( Dictionary<string,object> jsonDict ) {
		// Both badge and open_url must be present, or the dictionary indexer throws; badge must
		// also parse as an integer.
		int badgeNo = int.Parse (jsonDict ["badge"].ToString ());
		string openurl = jsonDict["open_url"].ToString ();
		if( !string.IsNullOrEmpty( openurl ) && !GameData.isURLOpened ) {
			GameData.isURLOpened = true;
			Application.OpenURL(openurl);
		}

		showBadge (badgeNo);

		// After handling, the payload is cleared and all shown notifications are cancelled.
		jsonDict.Clear ();
		GoogleCloudMessaging.cancelAll();
	}
	
	void onRegistrationReceived( string regID ) {
		StringBuilder postData = new StringBuilder();
		// The same string is both appended to the URL and sent as the POST body, for example
		// ?registration_id=...&app_id=56&app_version=1.0&apns_env=production.
		postData.AppendFormat("?registration_id={0}",WWW.EscapeURL(regID));
		postData.AppendFormat("&app_id={0}",WWW.EscapeURL(pnsID));
		postData.AppendFormat("&app_version={0}",WWW.EscapeURL(pnsAppVersion));
		postData.AppendFormat("&apns_env={0}",WWW.EscapeURL(pnsEnvironment));

		regURL = postData.ToString();

		StartCoroutine("RegDeviceForPush");
	}
	
	IEnumerator RegDeviceForPush()
	{
		WWW w = new WWW("http://"+host+regURL,Encoding.UTF8.GetBytes(regURL));
		yield return w;
	}

	public void BadgeClicked () {
		GameData.isBadgeClicked = true;
		badgeObject.SetActive (false);
	}

	/// <summary>
	/// A positive badge shows until the player clicks it. A zero badge leaves the object as it was,
	/// unless the badge has been clicked.
	/// </summary>
	void showBadge (int badge) {
				if (badge > 0 && !GameData.isBadgeClicked) {
						badgeObject.SetActive (true);
						badgeID.text = badge.ToString ();
				} else if (GameData.isBadgeClicked) {
						badgeObject.SetActive (false);
				}

		}

}
