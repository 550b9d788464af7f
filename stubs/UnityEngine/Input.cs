// Stand-in for UnityEngine.Input, KeyCode and Time. Input is what the host set for the frame
// (EngineHost.PressKey/PressButton: one frame); the host holds no mouse button. Time is simulated:
// fixed frames of 1/EngineHost.frameRate s, deltaTime and time follow timeScale, realtimeSinceStartup
// does not.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		internal static HashSet<string> pendingButtons = new HashSet<string>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<string> buttons = new HashSet<string>();

		internal static void BeginFrame()
		{
			keys = new HashSet<KeyCode>(pendingKeys);
			buttons = new HashSet<string>(pendingButtons);
			pendingKeys.Clear();
			pendingButtons.Clear();
		}

		internal static void Reset()
		{
			pendingKeys.Clear();
			pendingButtons.Clear();
			keys.Clear();
			buttons.Clear();
		}

		public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetMouseButton(int button) { return false; }
	}

	public static class Time
	{
		internal static float frameStep { get { return 1f / EngineHost.frameRate; } }

		public static float timeScale = 1f;
		public static float deltaTime { get; private set; } = frameStep;
		public static float unscaledDeltaTime { get { return frameStep; } }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		static double scaledTotal;

		internal static void Advance()
		{
			frameCount++;
			deltaTime = frameStep * timeScale;
			scaledTotal += frameStep * (double)timeScale;
			time = (float)scaledTotal;
			realtimeSinceStartup = (float)(frameCount / (double)EngineHost.frameRate);
		}

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = frameStep;
			time = 0f;
			scaledTotal = 0;
			realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}

	// The keys that the game reads.
	public enum KeyCode
	{
		Escape = 27,
		Q = 113
	}
}
