using System.Collections.Generic;

namespace Norvitia
{
	/// <summary>
	/// The achievements' progress trackers, grouped by when AdminBehavior checks them. Every name
	/// here is an achievement name in Resources/Achievement_Data.json, and the other way round.
	/// The trackers read the save's statistics when asked, so the registry can be built before the
	/// save.
	/// </summary>
	public class AchievementRegistry
	{
		/// <summary>
		/// Reach this round in wave mode without using a power-up before it. BonusItemBehavior
		/// compares the current round with its target.
		/// </summary>
		public ACH ACH_WAVE_NOBONUS;
		/// <summary>
		/// Finish a slaughter round with no zombie reaching the prize. Goal BSM_01 reads whether it
		/// is obtained.
		/// </summary>
		public ACH ACH_SLAUGHTER_KILLALL;

		/// <summary>
		/// Lifetime counters, checked at any time (CheckAchievements_General).
		/// </summary>
		public List<ACH> general = new List<ACH>();
		/// <summary>
		/// Checked after a game of the mode (CheckAchievements_AfterGame_*).
		/// </summary>
		public List<ACH> afterGameArcade = new List<ACH>();
		public List<ACH> afterGameWave = new List<ACH>();
		public List<ACH> afterGameCrossing = new List<ACH>();
		public List<ACH> afterGameSlaughter = new List<ACH>();
		/// <summary>
		/// Checked after a store purchase (CheckAchievementSpent).
		/// </summary>
		public List<ACH> spent = new List<ACH>();
		/// <summary>
		/// Every achievement above.
		/// </summary>
		public List<ACH> all = new List<ACH>();

		public AchievementRegistry()
		{
			Add(general, new ACH("TRAIN WRECK", 50, () => Stats().numTrainCrashes));
			Add(general, new ACH("POWER PLAYER", 100, () => Stats().numBonusItemsUsed));
			Add(general, new ACH("FIRE STARTER", 500, () => Stats().numZombiesKilledByBurning));
			Add(general, new ACH("SHIELD BREAKER", 250, () => Stats().numShieldZombiesKilled));
			Add(general, new ACH("FATSO FIGHTER", 250, () => Stats().numFatsosKilled));

			Add(afterGameArcade, new ACH("ARCADE ROOKIE", 250, () => Stats().arcadeModeZombiesKilledInOneRound));
			Add(afterGameArcade, new ACH("ARCADE MASTER", 1000, () => Stats().arcadeModeZombiesKilledInOneRound));
			Add(afterGameArcade, new ACH("HIGH SCORER", 100000, () => Stats().arcadeModeScoreInOneGame));
			Add(afterGameArcade, new ACH("BARE HANDED", 300, () => Stats().arcadeModeZombiesKilledInOneRoundNoPowerups));

			ACH_WAVE_NOBONUS = new ACH("NO HELP NEEDED", 5, WaveRoundWithoutBonus);
			Add(afterGameWave, new ACH("WAVE RIDER", 10, () => Stats().waveModeHighestRound));
			Add(afterGameWave, ACH_WAVE_NOBONUS);

			Add(afterGameCrossing, new ACH("SAFE CROSSING", () => Stats().crossingModeHasBeaten >= 1));

			ACH_SLAUGHTER_KILLALL = new ACH("TOTAL SLAUGHTER", SlaughterRoundWon);
			Add(afterGameSlaughter, ACH_SLAUGHTER_KILLALL);
			Add(afterGameSlaughter, new ACH("COMBO KING", 25, () => Stats().slaughterModeLongestCombo));

			Add(spent, new ACH("BIG SPENDER", 10000, () => Stats().spent));
			Add(spent, new ACH("SHOPAHOLIC", 50000, () => Stats().spent));
		}

		private void Add(List<ACH> list, ACH ach)
		{
			list.Add(ach);
			all.Add(ach);
		}

		private static AllGameStats Stats()
		{
			return Globals.sp.savegame.allGameStats;
		}

		/// <summary>
		/// The wave reached in the current wave game while no power-up was used before
		/// ACH_WAVE_NOBONUS's round; 0 otherwise.
		/// </summary>
		private static int WaveRoundWithoutBonus()
		{
			if (Globals.sp.gameMode != Globals.GameMode.Wave || !Globals.sp.savegame.currentGameStats.neverUsedBonus)
			{
				return 0;
			}
			return Globals.sp.currentGameMode.GetCurrentRound();
		}

		/// <summary>
		/// True after a finished slaughter round that no zombie won.
		/// </summary>
		private static bool SlaughterRoundWon()
		{
			return Globals.sp.gameMode == Globals.GameMode.Slaughter &&
				Globals.sp.currentGameMode.isFinished &&
				Globals.sp.currentGameMode.GetZombieWinner() == null;
		}

		/// <summary>
		/// The tracker with that achievement name; null if there is none.
		/// </summary>
		public ACH FindAchievement(string name)
		{
			foreach (ACH ach in all)
			{
				if (ach.name == name)
				{
					return ach;
				}
			}
			return null;
		}
	}
}
