// Stand-in for Prime31's Etcetera plug-in for Android (EtceteraAndroid, EtceteraAndroidManager): native alerts
// and the rate-the-game prompt. Each prints one line and waits for the host's answer (PluginHost.Answer).
using System;

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton)
	{
		PluginHost.ShowDialog("Alert: " + Line(title, message) + " [" + positiveButton + "]", new string[] { positiveButton }, null);
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		PluginHost.ShowDialog("Alert: " + Line(title, message) + " [" + positiveButton + "] [" + negativeButton + "]", new string[] { positiveButton, negativeButton }, null);
	}

	// "Yes, rate it!" opens the game's page in the store (Amazon Appstore or Google Play).
	public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
	{
		string[] captions = new string[] { "Yes, rate it!", "Don't ask again", "Remind me later" };
		PluginHost.ShowDialog("Review prompt: " + Line(title, message) + " [" + string.Join("] [", captions) + "]", captions, delegate(string caption)
		{
			if (caption == "Yes, rate it!")
				UnityEngine.EngineHost.Print("Store page: rate the game on " + (isAmazonAppStore ? "Amazon Appstore" : "Google Play"));
		});
	}

	static string Line(string title, string message)
	{
		return ("\"" + title + "\" " + message).Replace("\n", " ");
	}
}

public class EtceteraAndroidManager
{
	// The caption of the alert button the player chose.
	public static event Action<string> alertButtonClickedEvent;

	static EtceteraAndroidManager()
	{
		UnityEngine.EngineHost.OnReset += delegate { alertButtonClickedEvent = null; };
	}

	internal static void RaiseAlertButtonClicked(string caption)
	{
		if (alertButtonClickedEvent != null)
			alertButtonClickedEvent(caption);
	}
}
