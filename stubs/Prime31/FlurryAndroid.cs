// Stand-in for Prime31's Flurry analytics plug-in for Android: each event and session start/end prints a line.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool initializeInAppAds, bool enableTestAds)
	{
		EngineHost.Print("Flurry: session start");
	}

	public static void onEndSession()
	{
		EngineHost.Print("Flurry: session end");
	}

	public static void logEvent(string eventName)
	{
		EngineHost.Print("Flurry: " + eventName);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		List<string> parts = new List<string>();
		foreach (KeyValuePair<string, string> p in parameters)
			parts.Add(p.Key + "=" + p.Value);
		EngineHost.Print("Flurry: " + eventName + " {" + string.Join(", ", parts) + "}");
	}
}
