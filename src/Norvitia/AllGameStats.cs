/*
 * Holds the player's per-mode records and lifetime counters as plain public fields that
 * AchievementRegistry's trackers read when asked. Save writes every field to the NorvitiaSave
 * under the "s.a." prefix plus a literal copy of the field's name, and Load reads the same keys
 * back. The two lists must stay in step: a field added to only one of them is either never stored
 * or never restored. The two current-mode properties send each read and write to the record of
 * whichever mode Globals.sp.gameMode names, so callers need no switch of their own. Clear resets
 * every field to its default but writes nothing.
 */
namespace Norvitia
{
	/// <summary>
	/// Lifetime statistics and the records of each mode, kept in the save.
	/// </summary>
	public class AllGameStats
	{
		/// <summary>
		/// Save data prefix: prefix + field name, e.g. "s.a.numTrainCrashes".
		/// </summary>
		private const string prefixSave = "s.a.";

		/// <summary>
		/// The store that every key is written to and read from; it is set once by the constructor
		/// and not replaced here.
		/// </summary>
		NorvitiaSave save;

		public int arcadeModeScoreInOneGame;
		/// <summary>
		/// The arcade achievements ARCADE ROOKIE and ARCADE MASTER are reached once this round
		/// record reaches 250 and 1000 kills.
		/// </summary>
		public int arcadeModeZombiesKilledInOneRound;
		public int arcadeModeZombiesKilledInOneRoundNoPowerups;
		public int waveModeScoreInOneGame;
		public int waveModeZombiesKilledInOneRound;
		/// <summary>
		/// WAVE RIDER is reached when this record reaches round 10.
		/// </summary>
		public int waveModeHighestRound;
		/// <summary>
		/// 1 once crossing mode has been beaten.
		/// </summary>
		public int crossingModeHasBeaten;
		public int crossingModeScoreInOneGame;
		public int crossingModeZombiesKilledInOneRound;
		public int slaughterModeScoreInOneGame;
		public int slaughterModeZombiesKilledInOneRound;
		/// <summary>
		/// COMBO KING is reached when this record reaches 25.
		/// </summary>
		public int slaughterModeLongestCombo;

		public int numArcadeGamesPlayed;
		public int numWaveGamesPlayed;
		public int numBonusItemsUsed;
		/// <summary>
		/// These lifetime counters back the general achievements. TRAIN WRECK, for example, is
		/// reached at 50 crashes.
		/// </summary>
		public int numTrainCrashes;
		public int numFatsosKilled;
		public int numShieldZombiesKilled;
		public int numZombiesKilledByBurning;
		/// <summary>
		/// Coins spent in the store.
		/// </summary>
		public int spent;

		/// <summary>
		/// The three flags are stored with SetBool and read with GetBool, unlike the int fields,
		/// which go through SetInt and LoadInt.
		/// </summary>
		public bool hasBoughtFastertrains;
		public bool hasBoughtStartupPowerup;
		public bool hasBoughtZombieBomb;

		public AllGameStats(NorvitiaSave s)
		{
			save = s;
		}

		/// <summary>
		/// The score record of the mode being played (Globals.sp.gameMode); 0 and not kept when no
		/// mode is set.
		/// </summary>
		public int scoreInCurrentMode
		{
			get
			{
				// For example, in Wave mode a read returns waveModeScoreInOneGame and a write of
				// 500 lands there. Any mode outside these four cases reads as 0, and its writes
				// are dropped.
				switch (Globals.sp.gameMode)
				{
					case Globals.GameMode.Normal: return arcadeModeScoreInOneGame;
					case Globals.GameMode.Wave: return waveModeScoreInOneGame;
					case Globals.GameMode.Crossing: return crossingModeScoreInOneGame;
					case Globals.GameMode.Slaughter: return slaughterModeScoreInOneGame;
				}
				return 0;
			}
			set
			{
				switch (Globals.sp.gameMode)
				{
					case Globals.GameMode.Normal: arcadeModeScoreInOneGame = value; break;
					case Globals.GameMode.Wave: waveModeScoreInOneGame = value; break;
					case Globals.GameMode.Crossing: crossingModeScoreInOneGame = value; break;
					case Globals.GameMode.Slaughter: slaughterModeScoreInOneGame = value; break;
				}
			}
		}

		/// <summary>
		/// The kills-in-one-round record of the mode being played (Globals.sp.gameMode); 0 and not
		/// kept when no mode is set.
		/// </summary>
		public int zombieKillsInCurrentMode
		{
			get
			{
				// The same routing as scoreInCurrentMode, over the kills-in-one-round fields. In
				// Slaughter mode it reads and writes slaughterModeZombiesKilledInOneRound.
				switch (Globals.sp.gameMode)
				{
					case Globals.GameMode.Normal: return arcadeModeZombiesKilledInOneRound;
					case Globals.GameMode.Wave: return waveModeZombiesKilledInOneRound;
					case Globals.GameMode.Crossing: return crossingModeZombiesKilledInOneRound;
					case Globals.GameMode.Slaughter: return slaughterModeZombiesKilledInOneRound;
				}
				return 0;
			}
			set
			{
				switch (Globals.sp.gameMode)
				{
					case Globals.GameMode.Normal: arcadeModeZombiesKilledInOneRound = value; break;
					case Globals.GameMode.Wave: waveModeZombiesKilledInOneRound = value; break;
					case Globals.GameMode.Crossing: crossingModeZombiesKilledInOneRound = value; break;
					case Globals.GameMode.Slaughter: slaughterModeZombiesKilledInOneRound = value; break;
				}
			}
		}

		public void Save()
		{
			// Each key's suffix is a string literal, not derived from the field. Renaming a field
			// leaves its key unchanged, while editing a literal here strands the value already
			// stored under the old key unless Load is changed to match.
			save.SetInt(prefixSave + "arcadeModeScoreInOneGame", arcadeModeScoreInOneGame);
			save.SetInt(prefixSave + "arcadeModeZombiesKilledInOneRound", arcadeModeZombiesKilledInOneRound);
			save.SetInt(prefixSave + "arcadeModeZombiesKilledInOneRoundNoPowerups", arcadeModeZombiesKilledInOneRoundNoPowerups);
			save.SetInt(prefixSave + "waveModeScoreInOneGame", waveModeScoreInOneGame);
			save.SetInt(prefixSave + "waveModeZombiesKilledInOneRound", waveModeZombiesKilledInOneRound);
			save.SetInt(prefixSave + "waveModeHighestRound", waveModeHighestRound);
			save.SetInt(prefixSave + "crossingModeHasBeaten", crossingModeHasBeaten);
			save.SetInt(prefixSave + "crossingModeScoreInOneGame", crossingModeScoreInOneGame);
			save.SetInt(prefixSave + "crossingModeZombiesKilledInOneRound", crossingModeZombiesKilledInOneRound);
			save.SetInt(prefixSave + "slaughterModeScoreInOneGame", slaughterModeScoreInOneGame);
			save.SetInt(prefixSave + "slaughterModeZombiesKilledInOneRound", slaughterModeZombiesKilledInOneRound);
			save.SetInt(prefixSave + "slaughterModeLongestCombo", slaughterModeLongestCombo);
			save.SetInt(prefixSave + "numArcadeGamesPlayed", numArcadeGamesPlayed);
			save.SetInt(prefixSave + "numWaveGamesPlayed", numWaveGamesPlayed);
			save.SetInt(prefixSave + "numBonusItemsUsed", numBonusItemsUsed);
			save.SetInt(prefixSave + "numTrainCrashes", numTrainCrashes);
			save.SetInt(prefixSave + "numFatsosKilled", numFatsosKilled);
			save.SetInt(prefixSave + "numShieldZombiesKilled", numShieldZombiesKilled);
			save.SetInt(prefixSave + "numZombiesKilledByBurning", numZombiesKilledByBurning);
			save.SetInt(prefixSave + "spent", spent);
			save.SetBool(prefixSave + "hasBoughtFastertrains", hasBoughtFastertrains);
			save.SetBool(prefixSave + "hasBoughtStartupPowerup", hasBoughtStartupPowerup);
			save.SetBool(prefixSave + "hasBoughtZombieBomb", hasBoughtZombieBomb);
		}

		public void Load(bool checkIcloud)
		{
			// Every literal here must match the one in Save exactly; a key that was never written
			// loads as the default 0.
			arcadeModeScoreInOneGame = LoadInt("arcadeModeScoreInOneGame", checkIcloud);
			arcadeModeZombiesKilledInOneRound = LoadInt("arcadeModeZombiesKilledInOneRound", checkIcloud);
			arcadeModeZombiesKilledInOneRoundNoPowerups = LoadInt("arcadeModeZombiesKilledInOneRoundNoPowerups", checkIcloud);
			waveModeScoreInOneGame = LoadInt("waveModeScoreInOneGame", checkIcloud);
			waveModeZombiesKilledInOneRound = LoadInt("waveModeZombiesKilledInOneRound", checkIcloud);
			waveModeHighestRound = LoadInt("waveModeHighestRound", checkIcloud);
			crossingModeHasBeaten = LoadInt("crossingModeHasBeaten", checkIcloud);
			crossingModeScoreInOneGame = LoadInt("crossingModeScoreInOneGame", checkIcloud);
			crossingModeZombiesKilledInOneRound = LoadInt("crossingModeZombiesKilledInOneRound", checkIcloud);
			slaughterModeScoreInOneGame = LoadInt("slaughterModeScoreInOneGame", checkIcloud);
			slaughterModeZombiesKilledInOneRound = LoadInt("slaughterModeZombiesKilledInOneRound", checkIcloud);
			slaughterModeLongestCombo = LoadInt("slaughterModeLongestCombo", checkIcloud);
			numArcadeGamesPlayed = LoadInt("numArcadeGamesPlayed", checkIcloud);
			numWaveGamesPlayed = LoadInt("numWaveGamesPlayed", checkIcloud);
			numBonusItemsUsed = LoadInt("numBonusItemsUsed", checkIcloud);
			numTrainCrashes = LoadInt("numTrainCrashes", checkIcloud);
			numFatsosKilled = LoadInt("numFatsosKilled", checkIcloud);
			numShieldZombiesKilled = LoadInt("numShieldZombiesKilled", checkIcloud);
			numZombiesKilledByBurning = LoadInt("numZombiesKilledByBurning", checkIcloud);
			spent = LoadInt("spent", checkIcloud);
			// The flags default to false and pass checkIcloud through, like the ints.
			hasBoughtFastertrains = save.GetBool(prefixSave + "hasBoughtFastertrains", false, checkIcloud, true);
			hasBoughtStartupPowerup = save.GetBool(prefixSave + "hasBoughtStartupPowerup", false, checkIcloud, true);
			hasBoughtZombieBomb = save.GetBool(prefixSave + "hasBoughtZombieBomb", false, checkIcloud, true);
		}

		private int LoadInt(string name, bool checkIcloud)
		{
			// Every int field loads through this helper, so all of them share the default 0 and
			// the same trailing flags.
			return save.GetInt(prefixSave + name, 0, checkIcloud, true, false);
		}

		public void Clear()
		{
			// Only the in-memory fields are reset; the values already in the save remain until
			// Save writes these zeros over them.
			arcadeModeScoreInOneGame = 0;
			arcadeModeZombiesKilledInOneRound = 0;
			arcadeModeZombiesKilledInOneRoundNoPowerups = 0;
			waveModeScoreInOneGame = 0;
			waveModeZombiesKilledInOneRound = 0;
			waveModeHighestRound = 0;
			crossingModeHasBeaten = 0;
			crossingModeScoreInOneGame = 0;
			crossingModeZombiesKilledInOneRound = 0;
			slaughterModeScoreInOneGame = 0;
			slaughterModeZombiesKilledInOneRound = 0;
			slaughterModeLongestCombo = 0;
			numArcadeGamesPlayed = 0;
			numWaveGamesPlayed = 0;
			numBonusItemsUsed = 0;
			numTrainCrashes = 0;
			numFatsosKilled = 0;
			numShieldZombiesKilled = 0;
			numZombiesKilledByBurning = 0;
			spent = 0;
			hasBoughtFastertrains = false;
			hasBoughtStartupPowerup = false;
			hasBoughtZombieBomb = false;
		}
	}
}
