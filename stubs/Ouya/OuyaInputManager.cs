// Stand-in for the OUYA plug-in's OuyaInputManager: controller button events. The host presses a button with
// HostButton(key), which reaches every listener as (player1, key, KeyDown).
using System.Collections.Generic;

public class OuyaInputManager
{
	public delegate void ButtonEventHandler(OuyaSDK.OuyaPlayer player, OuyaSDK.KeyEnum button, OuyaSDK.InputAction action);

	public static class OuyaButtonEvent
	{
		static List<ButtonEventHandler> listeners = new List<ButtonEventHandler>();

		// The listeners of the last scene are gone after a reset.
		static OuyaButtonEvent()
		{
			UnityEngine.EngineHost.OnReset += delegate { listeners.Clear(); };
		}

		public static void addButtonEventListener(ButtonEventHandler listener)
		{
			listeners.Add(listener);
		}

		public static void removeButtonEventListener(ButtonEventHandler listener)
		{
			listeners.Remove(listener);
		}

		internal static void Raise(OuyaSDK.OuyaPlayer player, OuyaSDK.KeyEnum button, OuyaSDK.InputAction action)
		{
			foreach (ButtonEventHandler listener in listeners.ToArray())
				listener(player, button, action);
		}
	}

	public static void HostButton(OuyaSDK.KeyEnum key)
	{
		OuyaButtonEvent.Raise(OuyaSDK.OuyaPlayer.player1, key, OuyaSDK.InputAction.KeyDown);
	}
}
