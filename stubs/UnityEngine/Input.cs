// Stand-in for UnityEngine.Input, KeyCode and Time. Input is what the host set for the frame
// (EngineHost.PressKey/PressButton: one frame; SetMouseButton: held). Time is simulated:
// fixed frames of 1/60 s, deltaTime and time follow timeScale, realtimeSinceStartup does not.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		internal static HashSet<string> pendingButtons = new HashSet<string>();
		internal static bool[] mouseHeld = new bool[3];
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<string> buttons = new HashSet<string>();
		static bool[] mouseNow = new bool[3];
		static bool[] mouseBefore = new bool[3];

		public static Vector3 mousePosition;

		internal static void BeginFrame()
		{
			keys = new HashSet<KeyCode>(pendingKeys);
			buttons = new HashSet<string>(pendingButtons);
			pendingKeys.Clear();
			pendingButtons.Clear();
			mouseBefore = (bool[])mouseNow.Clone();
			mouseNow = (bool[])mouseHeld.Clone();
		}

		internal static void Reset()
		{
			pendingKeys.Clear();
			pendingButtons.Clear();
			keys.Clear();
			buttons.Clear();
			mouseHeld = new bool[3];
			mouseNow = new bool[3];
			mouseBefore = new bool[3];
			mousePosition = Vector3.zero;
		}

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetMouseButton(int button) { return mouseNow[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseNow[button] && !mouseBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return !mouseNow[button] && mouseBefore[button]; }

		public static bool anyKeyDown
		{
			get { return keys.Count > 0 || buttons.Count > 0 || GetMouseButtonDown(0); }
		}
	}

	public static class Time
	{
		internal const float frameStep = 1f / 60f;

		public static float timeScale = 1f;
		public static float deltaTime { get; private set; } = frameStep;
		public static float unscaledDeltaTime { get; private set; } = frameStep;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time; } }
		public static int frameCount { get; private set; }

		static double scaledTotal;

		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = frameStep;
			deltaTime = frameStep * timeScale;
			scaledTotal += frameStep * (double)timeScale;
			time = (float)scaledTotal;
			unscaledTime = (float)(frameCount / 60.0);
			realtimeSinceStartup = unscaledTime;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = frameStep;
			unscaledDeltaTime = frameStep;
			time = 0f;
			scaledTotal = 0;
			unscaledTime = 0f;
			realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3
	}
}
