// Stand-in for the OUYA plug-in's OuyaSDK: controller enums and the pause/resume listener registry.
using System.Collections.Generic;

public class OuyaSDK
{
	public enum OuyaPlayer
	{
		player1,
		player2,
		player3,
		player4,
	}

	public enum KeyEnum
	{
		BUTTON_O,
		BUTTON_U,
		BUTTON_Y,
		BUTTON_A,
		BUTTON_LB,
		BUTTON_LT,
		BUTTON_RB,
		BUTTON_RT,
		BUTTON_L3,
		BUTTON_R3,
		BUTTON_SYSTEM,
		BUTTON_DPAD_UP,
		BUTTON_DPAD_DOWN,
		BUTTON_DPAD_LEFT,
		BUTTON_DPAD_RIGHT,
	}

	public enum InputAction
	{
		KeyDown,
		KeyUp,
	}

	public interface IPauseListener
	{
		void OuyaOnPause();
	}

	public interface IResumeListener
	{
		void OuyaOnResume();
	}

	static List<IPauseListener> pauseListeners = new List<IPauseListener>();
	static List<IResumeListener> resumeListeners = new List<IResumeListener>();

	// The listeners of the last scene are gone after a reset.
	static OuyaSDK()
	{
		UnityEngine.EngineHost.OnReset += delegate
		{
			pauseListeners.Clear();
			resumeListeners.Clear();
		};
	}

	public static void registerPauseListener(IPauseListener listener)
	{
		pauseListeners.Add(listener);
	}

	public static void registerResumeListener(IResumeListener listener)
	{
		resumeListeners.Add(listener);
	}
}
