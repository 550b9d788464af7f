namespace Norvitia
{
	public static class Enums
	{
		/// <summary>
		/// The values GameModeBase.Update returns: none (0) while the round runs, full (1) while the
		/// round is finishing and the game should be held.
		/// </summary>
		public enum GameOverType
		{
			none,
			full,
		}
	}
}
