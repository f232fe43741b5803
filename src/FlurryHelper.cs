/*
 * Thin wrappers that start the Flurry Android session with logging off and send named events, with
 * optional string properties.
 */
using System.Collections.Generic;

public class FlurryHelper
{

    public static void StartSession(string appId)
    {
		FlurryAndroid.setLogEnabled(false);
        FlurryAndroid.onStartSession(appId, false, false);   // API key for the app
        
    }
	
	public static void logEvent(string eventName) 
	{
        FlurryAndroid.logEvent(eventName);
    }

	public static void logEvent(string eventName, params string[] properties) 
	{
        Dictionary<string, string> eventProperties = new Dictionary<string, string>();
        // Properties are read as key, value pairs; an odd count throws on the last key, and a
        // repeated key throws in Dictionary.Add.
        for (int i = 0; i < properties.Length; i += 2)
            eventProperties.Add(properties[i], properties[i+1]);
        FlurryAndroid.logEvent(eventName, eventProperties);

    }
}
