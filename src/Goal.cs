/*
 * Turns a goal ID into its current progress. GetGoalProperty finds the one block that matches ID
 * and fills a new GoalProperty with three things: a stat read from
 * Globals.sp.savegame.allGameStats (or, for one goal, from the achievement database), a fixed
 * target, and display text. Goals come in tiers that read the same stat and differ only in target,
 * so one stat moves a whole group forward together. Nothing is cached on the instance: each call
 * reads global state again. FlurryLogCompleted separately reports the goal's name to Flurry
 * analytics when the platform type is Google Play.
 */
using System.Collections.Generic;
using Norvitia;

public class Goal{

	/// <summary>
	/// Neither method in this class reads or writes this flag. GetGoalProperty reports progress
	/// from the stats whether it is true or false, and FlurryLogCompleted leaves it unchanged.
	/// </summary>
	public bool completed;
	/// <summary>
	/// The only value GetGoalProperty branches on. The constructor sets it, but it is public, so
	/// assigning a new value changes which stat, target and text the next call returns.
	/// </summary>
	public GOAL_ID ID;

	/// <summary>
	/// Members take implicit values from 0 in declaration order: ZKA_01 is 0, ZKAWP_01 is 30,
	/// SPA_01 is 50 and BSM_01 is 149. Inserting or reordering a member therefore shifts the number
	/// of every later member. The member name that FlurryLogCompleted sends does not change.
	/// GetGoalProperty compares by equality only, so its block order does not need to follow this
	/// order.
	/// </summary>
	public enum GOAL_ID
	{
		/// <summary>
		/// Apart from the BIS items, each prefix names a group whose members read one shared stat
		/// in GetGoalProperty. The two-digit suffix is the tier, and within every group a higher
		/// suffix carries a strictly larger Requirement. So a stat that reaches a later tier's
		/// target also reaches every earlier target in that group.
		/// </summary>
		ZKA_01, //1
		ZKA_02, //2
		ZKA_03, //3
		ZKA_04,
		ZKA_05, //5
		ZKA_06, //6
		ZKA_07, //7
		ZKA_08,
		ZKA_09, //9
		ZKA_10, //10
		ZKA_11, //11
		ZKA_12,
		ZKA_13, //13
		ZKA_14, //14
		ZKA_15, //15
		ZKA_16,
		ZKA_17, //17
		ZKA_18, //18
		ZKA_19, //19
		ZKA_20,
		ZKA_21, //21
		ZKA_22, //22
		ZKA_23, //23
		ZKA_24,
		ZKA_25, //25
		ZKA_26, //26
		ZKA_27, //27
		ZKA_28,
		ZKA_29, //29
		ZKA_30, //30

		/// <summary>
		/// Reads a different stat from the ZKA group (arcadeModeZombiesKilledInOneRoundNoPowerups),
		/// so the two groups move independently even where their targets are equal, such as 100 for
		/// both first tiers.
		/// </summary>
		ZKAWP_01, //Zombie Kill Arcade without powerups.
		ZKAWP_02,
		ZKAWP_03,
		ZKAWP_04,
		ZKAWP_05,
		ZKAWP_06,
		ZKAWP_07,
		ZKAWP_08,
		ZKAWP_09,
		ZKAWP_10,
		ZKAWP_11,
		ZKAWP_12,
		ZKAWP_13,
		ZKAWP_14,
		ZKAWP_15,
		ZKAWP_16,
		ZKAWP_17,
		ZKAWP_18,
		ZKAWP_19,
		ZKAWP_20,

		SPA_01, //1
		SPA_02, //2
		SPA_03, //3
		SPA_04, //4
		SPA_05, //5
		SPA_06, //6
		SPA_07, //7
		SPA_08, //8
		SPA_09, //9
		SPA_10, //10
		SPA_11, //11
		SPA_12, //12
		SPA_13, //13
		SPA_14, //14
		SPA_15, //15
		SPA_16, //16
		SPA_17, //17
		SPA_18, //18
		SPA_19, //19
		SPA_20, //20
		SPA_21, //21
		SPA_22, //22
		SPA_23, //23
		SPA_24, //24
		SPA_25, //25
		SPA_26, //26
		SPA_27, //27
		SPA_28, //28
		SPA_29, //29
		SPA_30, //30

		ZKW_01, //1
		ZKW_02, //2
		ZKW_03, //3
		ZKW_04, //4
		ZKW_05, //5

		SPW_01, //1
		SPW_02, //2
		SPW_03, //3
		SPW_04, //4
		SPW_05, //5

		RRW_01, //1
		RRW_02, //2
		RRW_03, //3
		RRW_04, //4
		RRW_05, //5

		CRT_01, //1
		CRT_02, //2
		CRT_03, //3
		CRT_04, //4
		CRT_05, //5
		CRT_06, //6
		CRT_07, //7
		CRT_08, //8
		CRT_09, //9
		CRT_10, //10

		/// <summary>
		/// Declared before SST here, while GetGoalProperty handles SST first. Each member's number
		/// follows this declaration, not the block order.
		/// </summary>
		ZKS_01, //1
		ZKS_02, //2
		ZKS_03, //3
		ZKS_04, //4
		ZKS_05, //5
		
		SST_01, //1
		SST_02, //2
		SST_03, //3
		SST_04, //4
		SST_05, //5
		
		SPS_01, //1
		SPS_02, //2
		SPS_03, //3
		SPS_04, //4
		SPS_05, //5

		UPU_01, //1
		UPU_02, //2
		UPU_03, //3
		UPU_04, //4
		UPU_05, //5
		UPU_06, //6
		UPU_07, //7
		UPU_08, //8
		UPU_09, //9
		UPU_10, //10

		BUZ_01, //burn 1000
		BUZ_02, //burn 2000
		BUZ_03, //burn 4000
		BUZ_04, //burn 8000
		BUZ_05, //burn 12000

		KSZ_01, //Shield zombie Kill 100
		KSZ_02, //Shield zombie Kill 500
		KSZ_03, //Shield zombie Kill 1000
		KSZ_04, //Shield zombie Kill 1500
		KSZ_05, //Shield zombie Kill 2000

		KFZ_01, //Fatso zombie Kill 250
		KFZ_02, //Fatso zombie Kill 600
		KFZ_03, //Fatso zombie Kill 1200
		KFZ_04, //Fatso zombie Kill 1600
		KFZ_05, //Fatso zombie Kill 2000

		/// <summary>
		/// Unlike the counted groups, each store goal is backed by its own boolean in the stats
		/// rather than a shared counter.
		/// </summary>
		BIS_01, //Buy zombie startup item from store.
		BIS_02, //Buy 'zombie bomb' item from store.
		BIS_03, //Buy 'faster trains' item from store.

		CCM_01, //Beat Crossing MOde

		/// <summary>
		/// The only goal whose progress comes from the achievement manager's database rather than
		/// from allGameStats.
		/// </summary>
		BSM_01, //Kill every zombie in a slaughter mode round
	};

	/// <summary>
	/// Stores the ID only. No stats are read until GetGoalProperty is called, so constructing a
	/// Goal does not touch Globals.
	/// </summary>
	public Goal(GOAL_ID theID)
	{
		ID = theID;
	}

	/// <summary>
	/// Creates a new GoalProperty on every call and runs a chain of independent if blocks, one for
	/// each of the 150 enum members. Each block tests a different member, so at most one matches,
	/// and its three assignments form the result. The blocks are not else-if, so every call makes
	/// all 150 comparisons even after a match. An ID that matches no block, such as an integer cast
	/// to GOAL_ID outside 0 to 149, returns the object with none of the three fields set here. A
	/// new enum member needs its own block here.
	/// </summary>
	public GoalProperty GetGoalProperty()
	{
		//define how the goals will progress
		GoalProperty prop = new GoalProperty();
		
		#region ARCADE KILL GOALS
		// All 30 arcade kill tiers read the same stat and differ only in Requirement. For example,
		// with the stat at 950, ZKA_07 reports 950 of 900 and ZKA_08 reports 950 of 1000.
		if (ID == GOAL_ID.ZKA_01)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 100;
			// The # stays in the text as written. This method never replaces it with Requirement
			// or CurrentValue.
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_02)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 200;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_03)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 300;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_04)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 400;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		// Targets are not evenly spaced. After 400 at ZKA_04 the tier goes to 600 and 800, then
		// returns to steps of 100 from 900 at ZKA_07.
		if (ID == GOAL_ID.ZKA_05)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 600;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_06)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 800;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_07)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 900;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_08)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 1000;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_09)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 1100;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_10)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 1200;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_11)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 1300;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_12)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 1400;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_13)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 1500;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_14)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 1600;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_15)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 1800;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_16)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 2000;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_17)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 2200;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_18)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 2400;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_19)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 2600;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		// The gaps grow from here: 3000, then steps of 500 up to 5000, then steps of 1000 up to
		// 10000, with the last tier at 12000.
		if (ID == GOAL_ID.ZKA_20)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 3000;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_21)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 3500;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_22)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 4000;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_23)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 4500;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_24)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 5000;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_25)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 6000;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_26)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 7000;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_27)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 8000;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_28)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 9000;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_29)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 10000;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.ZKA_30)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound;
			prop.Requirement = 12000;
			prop.Description = "GET # KILLS IN ARCADE MODE!";
		}
		#endregion ARCADE KILL GOALS
		#region ARCADE KILL GOALS WITHOUT POWERUPS
		// Targets step by 100 from 100 to 1600, then go to 1800, 2000, 2500 and 3000. Each one is
		// at or below the ZKA tier with the same suffix: for example, ZKAWP_05 needs 500 where
		// ZKA_05 needs 600, and ZKAWP_10 needs 1000 where ZKA_10 needs 1200.
		if (ID == GOAL_ID.ZKAWP_01)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 100;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_02)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 200;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_03)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 300;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_04)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 400;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_05)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 500;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_06)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 600;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_07)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 700;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_08)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 800;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_09)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 900;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_10)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 1000;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_11)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 1100;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_12)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 1200;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_13)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 1300;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_14)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 1400;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_15)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 1500;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_16)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 1600;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_17)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 1800;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_18)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 2000;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		if (ID == GOAL_ID.ZKAWP_19)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 2500;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}
		// The last no-power-up tier matches ZKA_20's 3000. Past 400, this is the only suffix where
		// the two groups share a target.
		if (ID == GOAL_ID.ZKAWP_20)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups;
			prop.Requirement = 3000;
			prop.Description = "GET # KILLS IN ARCADE MODE, NOT USING POWER-UPS!";
		}

		#endregion ARCADE KILL GOALS WITHOUT POWERUPS

		#region ARCADE GAME SCORE GOALS
		// Arcade score tiers read arcadeModeScoreInOneGame. Targets rise by 25,000 from 25,000 to
		// 400,000, by 50,000 up to 700,000, then by 100,000 up to 1,500,000. For example, a score
		// of 430,000 is at or above SPA_16's 400,000 and below SPA_17's 450,000.
		if (ID == GOAL_ID.SPA_01)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 25000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_02)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 50000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_03)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 75000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_04)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 100000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_05)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 125000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_06)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 150000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_07)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 175000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_08)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 200000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_09)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 225000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_10)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 250000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_11)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 275000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_12)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 300000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_13)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 325000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_14)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 350000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_15)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 375000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_16)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 400000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_17)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 450000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_18)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 500000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_19)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 550000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_20)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 600000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_21)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 650000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_22)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 700000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_23)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 800000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_24)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 900000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_25)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 1000000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_26)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 1100000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_27)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 1200000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_28)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 1300000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_29)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 1400000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		if (ID == GOAL_ID.SPA_30)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame;
			prop.Requirement = 1500000;
			prop.Description = "SCORE # POINTS IN ARCADE MODE!";
		}
		#endregion ARCADE GAME SCORE GOALS

		#region WAVE KILL GOALS
		// Five wave kill tiers read waveModeZombiesKilledInOneRound, with targets 100, 300, 500,
		// 800 and 1200, so the gaps widen from 200 to 400.
		if (ID == GOAL_ID.ZKW_01)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.waveModeZombiesKilledInOneRound;
			prop.Requirement = 100;
			prop.Description = "GET # KILLS IN WAVE MODE!";
		}
		if (ID == GOAL_ID.ZKW_02)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.waveModeZombiesKilledInOneRound;
			prop.Requirement = 300;
			prop.Description = "GET # KILLS IN WAVE MODE!";
		}
		if (ID == GOAL_ID.ZKW_03)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.waveModeZombiesKilledInOneRound;
			prop.Requirement = 500;
			prop.Description = "GET # KILLS IN WAVE MODE!";
		}
		if (ID == GOAL_ID.ZKW_04)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.waveModeZombiesKilledInOneRound;
			prop.Requirement = 800;
			prop.Description = "GET # KILLS IN WAVE MODE!";
		}
		if (ID == GOAL_ID.ZKW_05)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.waveModeZombiesKilledInOneRound;
			prop.Requirement = 1200;
			prop.Description = "GET # KILLS IN WAVE MODE!";
		}
		#endregion WAVE KILL GOALS
		
		#region WAVE SCORE GOALS
		// SPW_01 and SPW_02 have the same targets as SPA_01 and SPA_02 (25,000 and 50,000) but
		// read the wave-mode score stat, so an arcade score never counts toward them. Later
		// targets step by 100,000 from 150,000 to 350,000.
		if (ID == GOAL_ID.SPW_01)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.waveModeScoreInOneGame;
			prop.Requirement = 25000;
			prop.Description = "SCORE # POINTS IN WAVE MODE!";
		}
		if (ID == GOAL_ID.SPW_02)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.waveModeScoreInOneGame;
			prop.Requirement = 50000;
			prop.Description = "SCORE # POINTS IN WAVE MODE!";
		}
		if (ID == GOAL_ID.SPW_03)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.waveModeScoreInOneGame;
			prop.Requirement = 150000;
			prop.Description = "SCORE # POINTS IN WAVE MODE!";
		}
		if (ID == GOAL_ID.SPW_04)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.waveModeScoreInOneGame;
			prop.Requirement = 250000;
			prop.Description = "SCORE # POINTS IN WAVE MODE!";
		}
		if (ID == GOAL_ID.SPW_05)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.waveModeScoreInOneGame;
			prop.Requirement = 350000;
			prop.Description = "SCORE # POINTS IN WAVE MODE!";
		}
		#endregion WAVE SCORE GOALS
		
		#region WAVE ROUND GOALS
		// Targets here are the round numbers 2, 3, 5, 7 and 9, compared with waveModeHighestRound.
		// A value of 6 is at or above the first three targets and below RRW_04's 7.
		if (ID == GOAL_ID.RRW_01)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.waveModeHighestRound;
			prop.Requirement = 2;
			prop.Description = "REACH ROUND # IN WAVE MODE!";
		}
		if (ID == GOAL_ID.RRW_02)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.waveModeHighestRound;
			prop.Requirement = 3;
			prop.Description = "REACH ROUND # IN WAVE MODE!";
		}
		if (ID == GOAL_ID.RRW_03)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.waveModeHighestRound;
			prop.Requirement = 5;
			prop.Description = "REACH ROUND # IN WAVE MODE!";
		}
		if (ID == GOAL_ID.RRW_04)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.waveModeHighestRound;
			prop.Requirement = 7;
			prop.Description = "REACH ROUND # IN WAVE MODE!";
		}
		if (ID == GOAL_ID.RRW_05)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.waveModeHighestRound;
			prop.Requirement = 9;
			prop.Description = "REACH ROUND # IN WAVE MODE!";
		}
		#endregion WAVE ROUND GOALS
		
		#region CRASH TRAIN GOALS
		// All ten tiers read numTrainCrashes. Targets go from 10 to 50 in tens, then 70, 80, 100,
		// 120 and 150.
		if (ID == GOAL_ID.CRT_01)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numTrainCrashes;
			prop.Requirement = 10;
			prop.Description = "CRASH # TRAINS!";
		}
		if (ID == GOAL_ID.CRT_02)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numTrainCrashes;
			prop.Requirement = 20;
			prop.Description = "CRASH # TRAINS!";
		}
		if (ID == GOAL_ID.CRT_03)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numTrainCrashes;
			prop.Requirement = 30;
			prop.Description = "CRASH # TRAINS!";
		}
		if (ID == GOAL_ID.CRT_04)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numTrainCrashes;
			prop.Requirement = 40;
			prop.Description = "CRASH # TRAINS!";
		}
		if (ID == GOAL_ID.CRT_05)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numTrainCrashes;
			prop.Requirement = 50;
			prop.Description = "CRASH # TRAINS!";
		}
		if (ID == GOAL_ID.CRT_06)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numTrainCrashes;
			prop.Requirement = 70;
			prop.Description = "CRASH # TRAINS!";
		}
		if (ID == GOAL_ID.CRT_07)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numTrainCrashes;
			prop.Requirement = 80;
			prop.Description = "CRASH # TRAINS!";
		}
		if (ID == GOAL_ID.CRT_08)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numTrainCrashes;
			prop.Requirement = 100;
			prop.Description = "CRASH # TRAINS!";
		}
		if (ID == GOAL_ID.CRT_09)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numTrainCrashes;
			prop.Requirement = 120;
			prop.Description = "CRASH # TRAINS!";
		}
		if (ID == GOAL_ID.CRT_10)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numTrainCrashes;
			prop.Requirement = 150;
			prop.Description = "CRASH # TRAINS!";
		}
		#endregion CRASH TRAIN GOALS

		#region SLAUGHTER ZOMBIE KILL GOALS
		// The stat behind this single-train text is slaughterModeLongestCombo, not a kill count,
		// and the targets are 10, 12, 14, 16 and 20. Each block is its own equality test, so
		// handling SST before ZKS here has no effect on the result.
		if (ID == GOAL_ID.SST_01)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.slaughterModeLongestCombo;
			prop.Requirement = 10;
			prop.Description = "GET # KILLS USING A SINGLE TRAIN IN SLAUGHTER MODE!";
		}
		if (ID == GOAL_ID.SST_02)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.slaughterModeLongestCombo;
			prop.Requirement = 12;
			prop.Description = "GET # KILLS USING A SINGLE TRAIN IN SLAUGHTER MODE!";
		}
		if (ID == GOAL_ID.SST_03)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.slaughterModeLongestCombo;
			prop.Requirement = 14;
			prop.Description = "GET # KILLS USING A SINGLE TRAIN IN SLAUGHTER MODE!";
		}
		if (ID == GOAL_ID.SST_04)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.slaughterModeLongestCombo;
			prop.Requirement = 16;
			prop.Description = "GET # KILLS USING A SINGLE TRAIN IN SLAUGHTER MODE!";
		}
		if (ID == GOAL_ID.SST_05)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.slaughterModeLongestCombo;
			prop.Requirement = 20;
			prop.Description = "GET # KILLS USING A SINGLE TRAIN IN SLAUGHTER MODE!";
		}
		#endregion SLAUGHTER ZOMBIE KILL GOALS
	
		#region SLAUGHTER ZOMBIE KILL GOALS
		// Slaughter kill tiers read slaughterModeZombiesKilledInOneRound, with targets 50, 100,
		// 200, 300 and 400.
		if (ID == GOAL_ID.ZKS_01)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.slaughterModeZombiesKilledInOneRound;
			prop.Requirement = 50;
			prop.Description = "GET # KILLS IN SLAUGHTER MODE!";
		}
		if (ID == GOAL_ID.ZKS_02)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.slaughterModeZombiesKilledInOneRound;
			prop.Requirement = 100;
			prop.Description = "GET # KILLS IN SLAUGHTER MODE!";
		}
		if (ID == GOAL_ID.ZKS_03)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.slaughterModeZombiesKilledInOneRound;
			prop.Requirement = 200;
			prop.Description = "GET # KILLS IN SLAUGHTER MODE!";
		}
		if (ID == GOAL_ID.ZKS_04)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.slaughterModeZombiesKilledInOneRound;
			prop.Requirement = 300;
			prop.Description = "GET # KILLS IN SLAUGHTER MODE!";
		}
		if (ID == GOAL_ID.ZKS_05)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.slaughterModeZombiesKilledInOneRound;
			prop.Requirement = 400;
			prop.Description = "GET # KILLS IN SLAUGHTER MODE!";
		}
		#endregion SLAUGHTER ZOMBIE KILL GOALS
		
		#region SLAUGHTER SCORE GOALS
		// Slaughter score targets run from 10,000 to 40,000, far below the arcade and wave score
		// tiers, and they read their own slaughterModeScoreInOneGame stat.
		if (ID == GOAL_ID.SPS_01)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.slaughterModeScoreInOneGame;
			prop.Requirement = 10000;
			prop.Description = "SCORE # POINTS IN SLAUGHTER MODE!";
		}
		if (ID == GOAL_ID.SPS_02)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.slaughterModeScoreInOneGame;
			prop.Requirement = 20000;
			prop.Description = "SCORE # POINTS IN SLAUGHTER MODE!";
		}
		if (ID == GOAL_ID.SPS_03)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.slaughterModeScoreInOneGame;
			prop.Requirement = 25000;
			prop.Description = "SCORE # POINTS IN SLAUGHTER MODE!";
		}
		if (ID == GOAL_ID.SPS_04)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.slaughterModeScoreInOneGame;
			prop.Requirement = 35000;
			prop.Description = "SCORE # POINTS IN SLAUGHTER MODE!";
		}
		if (ID == GOAL_ID.SPS_05)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.slaughterModeScoreInOneGame;
			prop.Requirement = 40000;
			prop.Description = "SCORE # POINTS IN SLAUGHTER MODE!";
		}
		#endregion SLAUGHTER SCORE GOALS

		#region BONUS ITEMS USED
		// The text says power-ups, but the counter read here is numBonusItemsUsed. Targets go from
		// 10 to 50 in tens, then 80, 100, 150, 220 and 300.
		if (ID == GOAL_ID.UPU_01)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numBonusItemsUsed;
		prop.Requirement = 10;
			prop.Description = "USE # POWER-UPS!";
		}
		if (ID == GOAL_ID.UPU_02)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numBonusItemsUsed;
			prop.Requirement = 20;
			prop.Description = "USE # POWER-UPS!";
		}
		if (ID == GOAL_ID.UPU_03)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numBonusItemsUsed;
			prop.Requirement = 30;
			prop.Description = "USE # POWER-UPS!";
		}
		if (ID == GOAL_ID.UPU_04)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numBonusItemsUsed;
			prop.Requirement = 40;
			prop.Description = "USE # POWER-UPS!";
		}
		if (ID == GOAL_ID.UPU_05)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numBonusItemsUsed;
			prop.Requirement = 50;
			prop.Description = "USE # POWER-UPS!";
		}
		if (ID == GOAL_ID.UPU_06)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numBonusItemsUsed;
			prop.Requirement = 80;
			prop.Description = "USE # POWER-UPS!";
		}
		if (ID == GOAL_ID.UPU_07)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numBonusItemsUsed;
			prop.Requirement = 100;
			prop.Description = "USE # POWER-UPS!";
		}
		if (ID == GOAL_ID.UPU_08)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numBonusItemsUsed;
			prop.Requirement = 150;
			prop.Description = "USE # POWER-UPS!";
		}
		if (ID == GOAL_ID.UPU_09)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numBonusItemsUsed;
			prop.Requirement = 220;
			prop.Description = "USE # POWER-UPS!";
		}
		if (ID == GOAL_ID.UPU_10)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numBonusItemsUsed;
			prop.Requirement = 300;
			prop.Description = "USE # POWER-UPS!";
		}
		#endregion BONUS ITEMS USED

		#region ZOMBIE BURN GOALS
		// Burn tiers read numZombiesKilledByBurning. Targets double from 1000 to 8000, then end at
		// 12000.
		if (ID == GOAL_ID.BUZ_01)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numZombiesKilledByBurning;
			prop.Requirement = 1000;
			prop.Description = "BURN # ZOMBIES!";
		}
		if (ID == GOAL_ID.BUZ_02)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numZombiesKilledByBurning;
			prop.Requirement = 2000;
			prop.Description = "BURN # ZOMBIES!";
		}
		if (ID == GOAL_ID.BUZ_03)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numZombiesKilledByBurning;
			prop.Requirement = 4000;
			prop.Description = "BURN # ZOMBIES!";
		}
		if (ID == GOAL_ID.BUZ_04)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numZombiesKilledByBurning;
			prop.Requirement = 8000;
			prop.Description = "BURN # ZOMBIES!";
		}
		if (ID == GOAL_ID.BUZ_05)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numZombiesKilledByBurning;
			prop.Requirement = 12000;
			prop.Description = "BURN # ZOMBIES!";
		}
		#endregion ZOMBIE BURN GOALS

		#region SHIELD ZOMBIE KILL GOALS
		// Shield kill tiers read numShieldZombiesKilled: 100, then 500 to 2000 in steps of 500.
		if (ID == GOAL_ID.KSZ_01)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numShieldZombiesKilled;
			prop.Requirement = 100;
			prop.Description = "KILL # SHIELD ZOMBIES!";
		}
		if (ID == GOAL_ID.KSZ_02)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numShieldZombiesKilled;
			prop.Requirement = 500;
			prop.Description = "KILL # SHIELD ZOMBIES!";
		}
		if (ID == GOAL_ID.KSZ_03)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numShieldZombiesKilled;
			prop.Requirement = 1000;
			prop.Description = "KILL # SHIELD ZOMBIES!";
		}
		if (ID == GOAL_ID.KSZ_04)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numShieldZombiesKilled;
			prop.Requirement = 1500;
			prop.Description = "KILL # SHIELD ZOMBIES!";
		}
		if (ID == GOAL_ID.KSZ_05)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numShieldZombiesKilled;
			prop.Requirement = 2000;
			prop.Description = "KILL # SHIELD ZOMBIES!";
		}
		#endregion SHIELD ZOMBIE KILL GOALS

		#region FATSO ZOMBIE KILL GOALS
		// Fatso kill tiers read numFatsosKilled, with targets 250, 600, 1200, 1600 and 2000.
		if (ID == GOAL_ID.KFZ_01)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numFatsosKilled;
			prop.Requirement = 250;
			prop.Description = "KILL # FATSO ZOMBIES!";
		}
		if (ID == GOAL_ID.KFZ_02)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numFatsosKilled;
			prop.Requirement = 600;
			prop.Description = "KILL # FATSO ZOMBIES!";
		}
		if (ID == GOAL_ID.KFZ_03)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numFatsosKilled;
			prop.Requirement = 1200;
			prop.Description = "KILL # FATSO ZOMBIES!";
		}
		if (ID == GOAL_ID.KFZ_04)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numFatsosKilled;
			prop.Requirement = 1600;
			prop.Description = "KILL # FATSO ZOMBIES!";
		}
		if (ID == GOAL_ID.KFZ_05)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.numFatsosKilled;
			prop.Requirement = 2000;
			prop.Description = "KILL # FATSO ZOMBIES!";
		}
		#endregion FATSO ZOMBIE KILL GOALS

		#region BUY_ITEM_IN_STORE GOALS
		// Store goals have no counter. The ternary turns each bought flag into 1 or 0, so with a
		// Requirement of 1 these goals have the same shape as the counted ones. False reports 0 of
		// 1 and true reports 1 of 1.
		if (ID == GOAL_ID.BIS_01)
		{
			prop.CurrentValue = Globals.sp.savegame.allGameStats.hasBoughtStartupPowerup == true ? 1 : 0;
			prop.Requirement = 1;
			prop.Description = "BUY 'STARTUP POWER-UP' ITEM FROM STORE!";
		}
		if (ID == GOAL_ID.BIS_02)
		{
			// Same 1-or-0 mapping, using the zombie bomb purchase flag.
			prop.CurrentValue = Globals.sp.savegame.allGameStats.hasBoughtZombieBomb == true ? 1 : 0;
			prop.Requirement = 1;
			prop.Description = "BUY 'ZOMBIE BOMB' ITEM FROM STORE!";
		}
		if (ID == GOAL_ID.BIS_03)
		{
			// Same 1-or-0 mapping, using the faster trains purchase flag.
			prop.CurrentValue = Globals.sp.savegame.allGameStats.hasBoughtFastertrains == true ? 1 : 0;
			prop.Requirement = 1;
			prop.Description = "BUY 'FASTER TRAINS' ITEM FROM STORE!";
		}
		#endregion BUY_ITEM_IN_STORE GOALS

		#region CROSSING MODE GOALS
		if(ID == GOAL_ID.CCM_01)
		{
			// Unlike the store flags, crossingModeHasBeaten is assigned directly with no ternary,
			// so its stored value is set against a Requirement of 1 unchanged.
			prop.CurrentValue = Globals.sp.savegame.allGameStats.crossingModeHasBeaten;
			prop.Requirement = 1;
			prop.Description = "BEAT CROSSING MODE!";
		}
		#endregion CROSSING MODE GOALS

		#region BACK 1 SLIGHTLY DIFFERENT GOALS
		if (ID == GOAL_ID.BSM_01)
		{
			// Looks up the ACH_SLAUGHTER_KILLALL entry in the achievement database by its name and
			// maps its obtained flag to 1 or 0. This goal therefore follows the achievement's
			// state rather than any value in allGameStats.
			prop.CurrentValue = 
				Globals.sp.achievementManager.db.GetAchievement(Globals.sp.achievementRegistry.ACH_SLAUGHTER_KILLALL.name).obtained
				 				? 1 : 0;
			// Uses the same target of 1 as the store and crossing goals, so a single yes-or-no
			// state decides it.
			prop.Requirement = 1;
			prop.Description = "KILL EVERY ZOMBIE IN A SLAUGHTER MODE ROUND!";
		}
		#endregion

		// Returned after every block has been checked. The object is created inside this call, so
		// two calls never return the same GoalProperty.
		return prop;
	
	}

	#region Flurry
	/// <summary>
	/// Sends a "Completed Goals" event with one parameter, Goal. It neither reads nor sets
	/// completed, so nothing here stops a second call from sending the event again.
	/// </summary>
	public void FlurryLogCompleted()
	{
		//Log that the user has completed a goal.
		System.Collections.Generic.Dictionary<string, string> topics = new System.Collections.Generic.Dictionary<string, string>();
		// Joining the enum with an empty string calls its ToString, which gives the member name,
		// such as "ZKA_07", rather than its number 6.
		topics.Add("Goal", ID + ""); 
		// Only the Google Play platform type sends the event. On any other platform the dictionary
		// is built and discarded, and no logging call is made.
		if(NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.GooglePlay)
			FlurryAndroid.logEvent("Completed Goals", topics); 
	}
	#endregion Flurry

}
