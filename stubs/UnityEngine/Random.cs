// Stand-in for UnityEngine.Random: the engine's random numbers. EngineHost.Reset seeds them anew for
// each launch; a test that needs a repeatable run sets seed itself.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int seed
		{
			set { generator = new System.Random(value); }
		}

		// A whole number from min (included) to max (excluded).
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}
}
