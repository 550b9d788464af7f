using System.Collections.Generic;
using UnityEngine;

namespace Norvitia
{
	/// <summary>
	/// The store's items: single use equipment and permanent upgrades, what the player owns of
	/// them and which equipment sits in the slots. The static members carry a round's boosts from
	/// the game mode's Init to the code that applies them.
	/// </summary>
	public class AddonManager
	{
		/// <summary>
		/// Save keys: prefix + item id for counts and levels, prefix + slot index for the slots.
		/// </summary>
		private const string prefixEquipment = "s.e.";
		private const string prefixUpgrade = "s.u.";
		private const string prefixSlot = "s.slot";

		/// <summary>
		/// Set when a round starts with the KillsBonus250 equipment selected.
		/// </summary>
		public static bool KillsBonus250Active;
		/// <summary>
		/// Kills granted at the start of the round by a kill or wave boost.
		/// </summary>
		public static int KillBoostAmount;
		/// <summary>
		/// Points granted with the boost.
		/// </summary>
		public static int KillBoostPoints;

		/// <summary>
		/// List order is the order of the store rows.
		/// </summary>
		public List<Equipment> equipment;
		public List<Upgrade> upgrades;
		public SelectionManager selectionManager;

		NorvitiaSave save;

		public AddonManager(NorvitiaSave s)
		{
			save = s;
			selectionManager = new SelectionManager();

			equipment = new List<Equipment>();
			equipment.Add(new Equipment(Equipment.Type.StartupPowerup, "STARTUP POWER-UP", "START THE ROUND WITH A POWER-UP ON THE FIELD.", 500, "store-icon-startuppowerup"));
			equipment.Add(new Equipment(Equipment.Type.FasterTrains, "FASTER TRAINS", "TRAINS RUN 25% FASTER FOR ONE ROUND.", 750, "store-icon-fastertrains"));
			equipment.Add(new Equipment(Equipment.Type.ZBomb, "ZOMBIE BOMB", "A FORCE FIELD GUARDS THE PRIZE: THE FIRST ZOMBIE TO REACH IT BLOWS UP EVERY ZOMBIE ON THE FIELD.", 1500, "store-icon-zbomb"));
			equipment.Add(new Equipment(Equipment.Type.KillBoost1, "KILL BOOST", "START AN ARCADE ROUND WITH 100 KILLS.", 1000, "store-icon-killboost1"));
			equipment.Add(new Equipment(Equipment.Type.KillBoost2, "MEGA KILL BOOST", "START AN ARCADE ROUND WITH 500 KILLS.", 4000, "store-icon-killboost2"));
			equipment.Add(new Equipment(Equipment.Type.KillsBonus250, "KILLS BONUS", "GET 250 EXTRA KILLS WHEN THE ROUND ENDS.", 2000, "store-icon-killsbonus250"));
			equipment.Add(new Equipment(Equipment.Type.WaveBoost1, "WAVE BOOST", "SKIP THE FIRST WAVE IN WAVE MODE.", 1000, "store-icon-waveboost1"));
			equipment.Add(new Equipment(Equipment.Type.WaveBoost2, "MEGA WAVE BOOST", "SKIP THE FIRST THREE WAVES IN WAVE MODE.", 3000, "store-icon-waveboost2"));
			equipment.Add(new Equipment(Equipment.Type.OneMoreRound, "ONE MORE ROUND", "IN WAVE MODE, PLAY ONE MORE WAVE AFTER A FAILED ONE.", 1500, "store-icon-onemoreround"));

			upgrades = new List<Upgrade>();
			upgrades.Add(new Upgrade(Upgrade.Type.MoreBonutItems, "MORE POWER-UPS",
				new string[] { "POWER-UPS CAN SHOW UP EVERY 11 SECONDS INSTEAD OF 16.", "POWER-UPS CAN SHOW UP EVERY 7 SECONDS INSTEAD OF 11.", "POWER-UPS CAN SHOW UP EVERY 5 SECONDS INSTEAD OF 7.", "POWER-UPS CAN SHOW UP EVERY 5 SECONDS." },
				new int[] { 2000, 5000, 10000 }, SpriteNames("morebonutitems", 4)));
			upgrades.Add(new Upgrade(Upgrade.Type.SlowMotion, "LONGER SLOW MOTION",
				new string[] { "SLOW MOTION LASTS 19 SECONDS INSTEAD OF 14.", "SLOW MOTION LASTS 24 SECONDS INSTEAD OF 19.", "SLOW MOTION LASTS 28 SECONDS INSTEAD OF 24.", "SLOW MOTION LASTS 28 SECONDS." },
				new int[] { 1500, 4000, 8000 }, SpriteNames("slowmotion", 4)));
			upgrades.Add(new Upgrade(Upgrade.Type.FireTrain, "LONGER FIRE TRAIN",
				new string[] { "THE FIRE TRAIN BURNS 18 SECONDS INSTEAD OF 12.", "THE FIRE TRAIN BURNS 23 SECONDS INSTEAD OF 18.", "THE FIRE TRAIN BURNS 26 SECONDS INSTEAD OF 23.", "THE FIRE TRAIN BURNS 26 SECONDS." },
				new int[] { 1500, 4000, 8000 }, SpriteNames("firetrain", 4)));
			upgrades.Add(new Upgrade(Upgrade.Type.MassDeath, "MASS DEATH",
				new string[] { "MASS DEATH KILLS SCORE POINTS.", "MASS DEATH KILLS COUNT DOUBLE IN ARCADE MODE.", "MASS DEATH KILLS SCORE DOUBLE POINTS.", "MASS DEATH KILLS COUNT DOUBLE AND SCORE DOUBLE POINTS." },
				new int[] { 2000, 5000, 10000 }, SpriteNames("massdeath", 4)));
			upgrades.Add(new Upgrade(Upgrade.Type.DoubleCoins, "DOUBLE COINS",
				new string[] { "DOUBLE COINS FOR EVERY KILL OVER 1,000 IN A ROUND.", "DOUBLE COINS FOR EVERY KILL OVER 800 IN A ROUND.", "DOUBLE COINS FOR EVERY KILL OVER 600 IN A ROUND.", "DOUBLE COINS FOR EVERY KILL OVER 600 IN A ROUND." },
				new int[] { 3000, 6000, 12000 }, SpriteNames("doublecoins", 4)));
			upgrades.Add(new Upgrade(Upgrade.Type.FinalScoreBoost, "FINAL SCORE BOOST",
				new string[] { "+10% FINAL SCORE.", "+20% FINAL SCORE.", "+30% FINAL SCORE.", "+30% FINAL SCORE." },
				new int[] { 2500, 5000, 10000 }, SpriteNames("finalscoreboost", 4)));
			upgrades.Add(new Upgrade(Upgrade.Type.EquipmentSlot, "EXTRA SLOT",
				new string[] { "UNLOCK A THIRD EQUIPMENT SLOT.", "THREE EQUIPMENT SLOTS UNLOCKED." },
				new int[] { 5000 }, SpriteNames("equipmentslot", 2)));
			upgrades.Add(new Upgrade(Upgrade.Type.ScoreBonus, "SCORE MULTIPLIER",
				new string[] { "THE SCORE POWER-UP GIVES 3X SCORE INSTEAD OF DOUBLE.", "THE SCORE POWER-UP GIVES 3X SCORE. TWO MORE LEVELS MAKE IT 4X.", "THE SCORE POWER-UP GIVES 4X SCORE INSTEAD OF 3X.", "THE SCORE POWER-UP GIVES 4X SCORE." },
				new int[] { 2000, 5000, 10000 }, SpriteNames("scorebonus", 4)));
		}

		private static string[] SpriteNames(string theId, int numLevels)
		{
			string[] names = new string[numLevels];
			for (int i = 0; i < numLevels; i++)
			{
				names[i] = "store-icon-" + theId + "-" + (i + 1);
			}
			return names;
		}

		/// <summary>
		/// The item of that type, whether owned or not; null for None.
		/// </summary>
		public Equipment GetEquipment(Equipment.Type type)
		{
			foreach (Equipment e in equipment)
			{
				if (e.type == type)
				{
					return e;
				}
			}
			return null;
		}

		public Upgrade GetUpgrade(Upgrade.Type type)
		{
			foreach (Upgrade u in upgrades)
			{
				if (u.type == type)
				{
					return u;
				}
			}
			return null;
		}

		/// <summary>
		/// The level bought, 0 for an upgrade that is not in the store.
		/// </summary>
		public int GetUpgradeLevel(Upgrade.Type type)
		{
			Upgrade u = GetUpgrade(type);
			if (u == null)
			{
				return 0;
			}
			return u.count;
		}

		public void SelectEquipment(int slot, Equipment.Type type)
		{
			selectionManager.selected[slot] = type;
		}

		/// <summary>
		/// Uses one up. The last use also empties the slots that held the item.
		/// </summary>
		public void ConsumeEquipment(Equipment.Type type)
		{
			Equipment e = GetEquipment(type);
			if (e.count <= 0)
			{
				return;
			}

			e.count--;
			if (e.count == 0)
			{
				for (int i = 0; i < selectionManager.selected.Length; i++)
				{
					if (selectionManager.selected[i] == type)
					{
						selectionManager.selected[i] = Equipment.Type.None;
					}
				}
			}
		}

		public void Save()
		{
			foreach (Equipment e in equipment)
			{
				save.SetInt(prefixEquipment + e.id, e.count);
			}
			foreach (Upgrade u in upgrades)
			{
				save.SetInt(prefixUpgrade + u.id, u.count);
			}
			for (int i = 0; i < selectionManager.selected.Length; i++)
			{
				save.SetInt(prefixSlot + i, (int)selectionManager.selected[i]);
			}
			PlayerPrefs.Save();
		}

		public void Load(bool checkIcloud)
		{
			foreach (Equipment e in equipment)
			{
				e.count = save.GetInt(prefixEquipment + e.id, 0, checkIcloud, true, false);
			}
			foreach (Upgrade u in upgrades)
			{
				u.count = save.GetInt(prefixUpgrade + u.id, 0, checkIcloud, true, false);
			}
			for (int i = 0; i < selectionManager.selected.Length; i++)
			{
				selectionManager.selected[i] = (Equipment.Type)save.GetInt(prefixSlot + i, (int)Equipment.Type.None, checkIcloud, true, false);
			}
		}
	}
}
