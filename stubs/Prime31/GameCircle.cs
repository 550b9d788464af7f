// Stand-in for Prime31's Amazon GameCircle plug-in (GameCircle, GameCircleManager): overlays, scores and
// achievement progress print one line each; init reports the service ready on the next frame.
using System;
using UnityEngine;

public static class GameCircle
{
	public static void init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync, bool showPopups)
	{
		PluginHost.Later(GameCircleManager.RaiseServiceReady);
	}

	public static void showAchievementsOverlay()
	{
		EngineHost.Print("GameCircle: achievements overlay");
	}

	public static void showLeaderboardsOverlay()
	{
		EngineHost.Print("GameCircle: leaderboards overlay");
	}

	public static void submitScore(string leaderboardId, long score)
	{
		EngineHost.Print("GameCircle: score " + score + " to " + leaderboardId);
	}

	public static void updateAchievementProgress(string achievementId, float progress)
	{
		EngineHost.Print("GameCircle: achievement " + achievementId + " at " + progress + "%");
	}
}

public class GameCircleManager
{
	public static event Action serviceReadyEvent;
	public static event Action<string> onSynchronizeFailureEvent;
	public static event Action onNewGameDataEvent;

	// The subscribers of the last scene are gone after a reset.
	static GameCircleManager()
	{
		EngineHost.OnReset += delegate
		{
			serviceReadyEvent = null;
			onSynchronizeFailureEvent = null;
			onNewGameDataEvent = null;
		};
	}

	internal static void RaiseServiceReady()
	{
		if (serviceReadyEvent != null)
			serviceReadyEvent();
	}
}
