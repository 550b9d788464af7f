// Host side of the Prime31 stand-ins (no Prime31 type): the dialogs that wait for the player's answer,
// and the plug-in answers that arrive on a later frame, as the real plug-ins answer from the device.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PluginHost
{
	class Dialog
	{
		public string[] captions;
		public Action<string> onAnswer;
	}

	static List<Dialog> dialogs = new List<Dialog>();
	static List<Action> later = new List<Action>();

	static PluginHost()
	{
		EngineHost.OnReset += delegate
		{
			dialogs.Clear();
			later.Clear();
		};
	}

	// The player's choice on the newest pending alert / review prompt: closes it and raises
	// EtceteraAndroidManager.alertButtonClickedEvent with the caption. False if no pending dialog has that button.
	public static bool Answer(string caption)
	{
		if (dialogs.Count == 0)
			return false;
		Dialog d = dialogs[dialogs.Count - 1];
		if (Array.IndexOf(d.captions, caption) < 0)
			return false;
		dialogs.RemoveAt(dialogs.Count - 1);
		if (d.onAnswer != null)
			d.onAnswer(caption);
		EtceteraAndroidManager.RaiseAlertButtonClicked(caption);
		return true;
	}

	// Prints the dialog's line and keeps it pending until answered.
	internal static void ShowDialog(string line, string[] captions, Action<string> onAnswer)
	{
		EngineHost.Print(line);
		Dialog d = new Dialog();
		d.captions = captions;
		d.onAnswer = onAnswer;
		dialogs.Add(d);
	}

	// Runs the action on the next frame.
	internal static void Later(Action action)
	{
		later.Add(action);
		EngineHost.OnFrame -= RunLater;
		EngineHost.OnFrame += RunLater;
	}

	static void RunLater()
	{
		List<Action> now = new List<Action>(later);
		later.Clear();
		foreach (Action a in now)
			a();
	}
}
