using UnityEngine;

namespace Norvitia
{
	/// <summary>
	/// The save game: statistics, store items, player level and goals, and the key store behind
	/// them and behind the achievement flags. Values are kept in PlayerPrefs. There is no cloud
	/// copy on these platforms, so the cloud flags of the calls change nothing.
	/// </summary>
	public class NorvitiaSave
	{
		public AllGameStats allGameStats;
		public CurrentGameStats currentGameStats;
		public AddonManager addonManager;
		public PlayerGoalLevel playerGoalLevel;

		/// <summary>
		/// The player's level is the one PlayerGoalLevel keeps.
		/// </summary>
		public PlayerGoalLevel playerLevel
		{
			get { return playerGoalLevel; }
		}

		/// <summary>
		/// Creates the save and loads everything it holds from PlayerPrefs.
		/// </summary>
		public NorvitiaSave()
		{
			allGameStats = new AllGameStats(this);
			currentGameStats = new CurrentGameStats();
			addonManager = new AddonManager(this);
			playerGoalLevel = new PlayerGoalLevel(this);

			allGameStats.Load(false);
			addonManager.Load(false);
			playerGoalLevel.Load(false);
		}

		/// <summary>
		/// Writes everything, the options (which hold the coins and flush PlayerPrefs) and, unless
		/// saveAchievements is false, the achievement flags.
		/// </summary>
		public void Save(bool saveAchievements = true)
		{
			allGameStats.Save();
			addonManager.Save();
			playerGoalLevel.Save();
			if (saveAchievements)
			{
				Globals.sp.achievementManager.SaveAchievementData();
			}
			Globals.sp.options.Save();
		}

		/// <summary>
		/// Starts the statistics of a new game.
		/// </summary>
		public void ClearCurrentStats()
		{
			currentGameStats.Clear();
		}

		/// <summary>
		/// Resets the lifetime statistics and records, and with them the player's level and goals.
		/// Coins, equipment and upgrades stay.
		/// </summary>
		public void ClearAllGameStats()
		{
			allGameStats.Clear();
			playerGoalLevel.Clear();
		}

		/// <summary>
		/// An absent key gives defaultValue (isLoadDefault is always true in the callers).
		/// </summary>
		public bool GetBool(string key, bool defaultValue, bool checkIcloud, bool isLoadDefault)
		{
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
		}

		public void SetBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}

		/// <summary>
		/// An absent key gives defaultValue (isLoadDefault is always true in the callers); the last
		/// flag asks for the cloud copy only, which does not exist here, so callers pass false.
		/// </summary>
		public int GetInt(string key, int defaultValue, bool checkIcloud, bool isLoadDefault, bool cloudOnly)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}
	}
}
