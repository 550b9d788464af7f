namespace Norvitia
{
	/// <summary>
	/// Statistics of the game being played; not kept in the save. ClearCurrentStats resets them
	/// for a new game.
	/// </summary>
	public class CurrentGameStats
	{
		/// <summary>
		/// A train run with at least this many kills earns a combo bonus.
		/// </summary>
		private const int MIN_COMBO = 2;
		/// <summary>
		/// Bonus points for each kill of a combo after the first.
		/// </summary>
		private const int COMBO_POINTS_PER_KILL = 10;

		public int score;
		public int scoreInCurrentMode;
		public int numZombiesKilled;
		public int numBonusItemsUsed;
		public int numPerfectRounds;
		public int numBigCombos;
		public int comboBonus;
		/// <summary>
		/// 1 while the zombie bomb's force field guards the prize, 0 otherwise.
		/// </summary>
		public int equipForceField2Active;
		/// <summary>
		/// Wave mode: stays true while no power-up was used before the round that
		/// AchievementRegistry.ACH_WAVE_NOBONUS asks for.
		/// </summary>
		public bool neverUsedBonus = true;

		private int comboKills;

		/// <summary>
		/// Counts one train run's kills when the train stops.
		/// </summary>
		public void CountCombo(int count)
		{
			if (count >= MIN_COMBO)
			{
				comboKills += count - 1;
			}
		}

		/// <summary>
		/// The game's combo bonus: COMBO_POINTS_PER_KILL for every kill after the first in each run
		/// of MIN_COMBO or more kills.
		/// </summary>
		public int CalculateComboBonus()
		{
			return comboKills * COMBO_POINTS_PER_KILL;
		}

		public void Clear()
		{
			score = 0;
			scoreInCurrentMode = 0;
			numZombiesKilled = 0;
			numBonusItemsUsed = 0;
			numPerfectRounds = 0;
			numBigCombos = 0;
			comboBonus = 0;
			equipForceField2Active = 0;
			neverUsedBonus = true;
			comboKills = 0;
		}
	}
}
