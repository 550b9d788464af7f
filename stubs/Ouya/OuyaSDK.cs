// Stand-in for the OUYA plug-in's OuyaSDK: controller enums and the pause/resume listener registry
// (nothing pauses or resumes the console here, so the listeners are never called).
public class OuyaSDK
{
	public enum OuyaPlayer
	{
		player1,
	}

	public enum KeyEnum
	{
		BUTTON_O,
		BUTTON_U,
		BUTTON_A,
		BUTTON_LB,
		BUTTON_RB,
		BUTTON_DPAD_LEFT,
		BUTTON_DPAD_RIGHT,
	}

	public enum InputAction
	{
		KeyDown,
	}

	public interface IPauseListener
	{
	}

	public interface IResumeListener
	{
	}

	public static void registerPauseListener(IPauseListener listener)
	{
	}

	public static void registerResumeListener(IResumeListener listener)
	{
	}

	public static void unregisterPauseListener(IPauseListener listener)
	{
	}

	public static void unregisterResumeListener(IResumeListener listener)
	{
	}
}
