// Stand-in for Prime31's ChartBoost plug-in for Android: showing the "more apps" page prints a line.
using UnityEngine;

public static class ChartBoostAndroid
{
	public static void init(string appId, string appSignature)
	{
	}

	public static void cacheMoreApps()
	{
	}

	public static void showMoreApps()
	{
		EngineHost.Print("ChartBoost: more apps page");
	}
}
