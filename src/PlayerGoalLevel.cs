/*
 * Keeps the player's level, level progress and three fixed, ordered goal lists, each with an index
 * that picks its current goal, and persists all of it through a NorvitiaSave store under keys that
 * start with "s.g.". The constructor builds the lists, and Load then fills the counters and each
 * goal's completed flag from the store. Save writes the same keys back, and Clear zeroes
 * everything in memory only. CheckCompletedGoals flags goals whose property value has reached its
 * requirement. HaveCompletedAnyCurrentGoals then looks only at the goal under each list's current
 * index, and IncreaseLevel spends progress and returns a coin reward.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Norvitia;

public class PlayerGoalLevel
{
    /// <summary>
    /// IncreaseLevel subtracts this from LevelProgress once per level gained. For example, a
    /// progress of 5 becomes 2.
    /// </summary>
    public const int NUM_GOALS_PER_LEVEL = 3;
    
    /// <summary>
    /// The save data prefix. Save data key + item type + item name.
    /// ie.) s.g.RRW_01
    /// </summary>
	private const string prefixSave = "s.g.";
	
    /// <summary>
    /// Store passed to the constructor; every Save and Load call reads or writes through it.
    /// </summary>
    NorvitiaSave save;

    /// <summary>
    /// Starts at 0, is incremented only by IncreaseLevel in this class, and is persisted under
    /// "s.g.Level".
    /// </summary>
    public int PlayerLevel;
    /// <summary>
    /// Lowered by IncreaseLevel and clamped at 0; nothing in this class raises it, so callers
    /// update it directly.
    /// </summary>
    public int LevelProgress;
    /// <summary>
    /// Position of the current goal in GoalList1; Index2 and Index3 do the same for the other
    /// lists. An index at or past the list's count means that list has no current goal, and indexes
    /// must not be negative.
    /// </summary>
    public int CurrentGoalListIndex1;
    public int CurrentGoalListIndex2;
    public int CurrentGoalListIndex3;
    /// <summary>
    /// Position in these lists is what the saved indexes refer to, while completion is saved per
    /// goal ID. Reordering entries therefore keeps completed flags but changes which goal a saved
    /// index selects.
    /// </summary>
    public List<Goal> GoalList1;
    public List<Goal> GoalList2;
    public List<Goal> GoalList3;

    /// <summary>
    /// Constructor
    /// </summary>
    public PlayerGoalLevel(NorvitiaSave s)
    {
        // The constructor reads nothing from the store; call Load afterwards to restore saved
        // state.
        save = s;

        GoalList1 = new List<Goal>();
        GoalList2 = new List<Goal>();
        GoalList3 = new List<Goal>();
		
        // GoalList1 holds 60 entries, positions 0 to 59, as the trailing comments number them.
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_01));	// 0
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKW_01));	// 1
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKS_01));	// 2
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_01));	// 3
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_02));	// 4
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_02));	// 5
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_03));	// 6
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKW_02));	// 7
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_03));	// 8
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_04));	// 9
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_04));	// 10
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_05));	// 11
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_05));	// 12
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKS_02));	// 13
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_06));	// 14
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_06));	// 15
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_07));	// 16
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKW_03));	// 17
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_07));	// 18
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_08));	// 19
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_09));	// 20
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_08));	// 21
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKS_03));	// 22
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_10));	// 23
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_09));	// 24
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_11));	// 25
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKW_04));	// 26
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_10));	// 27
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_12));	// 28
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_13));	// 29
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_11));	// 30
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKS_04));	// 31
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_14));	// 32
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_12));	// 33
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_15));	// 34
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKW_05));	// 35
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_13));	// 36
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_16));	// 37
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_17));	// 38
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_14));	// 39
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKS_05));	// 40
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_18));	// 41
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_15));	// 42
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_19));	// 43
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_20));	// 44
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_16));	// 45
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_21));	// 46
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_22));	// 47
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_17));	// 48
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_23));	// 49
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_24));	// 50
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_18));	// 51
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_25));	// 52
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_26));	// 53
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_19));	// 54
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_27));	// 55
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_28));	// 56
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKAWP_20));	// 57
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_29));	// 58
        GoalList1.Add(new Goal(Goal.GOAL_ID.ZKA_30));	// 59
				
		// GoalList2 holds 40 entries, positions 0 to 39.
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_01));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPW_01));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPS_01));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_02));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_03));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPW_02));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_04));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_05));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPS_02));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_06));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_07));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPW_03));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_08));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_09));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPS_03));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_10));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_11));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPW_04));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_12));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_13));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPS_04));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_14));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_15));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPW_05));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_16));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_17));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPS_05));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_18));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_19));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_20));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_21));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_22));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_23));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_24));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_25));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_26));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_27));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_28));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_29));
		GoalList2.Add(new Goal(Goal.GOAL_ID.SPA_30));

		// GoalList3 holds 50 entries, positions 0 to 49, as the trailing comments number them.
		GoalList3.Add(new Goal(Goal.GOAL_ID.RRW_01));	// 0
		GoalList3.Add(new Goal(Goal.GOAL_ID.SST_01));	// 1
		GoalList3.Add(new Goal(Goal.GOAL_ID.UPU_01));	// 2
		GoalList3.Add(new Goal(Goal.GOAL_ID.CRT_01));	// 3
		GoalList3.Add(new Goal(Goal.GOAL_ID.BUZ_01));	// 4
		GoalList3.Add(new Goal(Goal.GOAL_ID.KSZ_01));	// 5
		GoalList3.Add(new Goal(Goal.GOAL_ID.KFZ_01));	// 6
		GoalList3.Add(new Goal(Goal.GOAL_ID.BIS_01));	// 7
		GoalList3.Add(new Goal(Goal.GOAL_ID.BSM_01));	// 8
		GoalList3.Add(new Goal(Goal.GOAL_ID.CRT_02));	// 9
		GoalList3.Add(new Goal(Goal.GOAL_ID.RRW_02));	// 10
		GoalList3.Add(new Goal(Goal.GOAL_ID.SST_02));	// 11
		GoalList3.Add(new Goal(Goal.GOAL_ID.UPU_02));	// 12
		GoalList3.Add(new Goal(Goal.GOAL_ID.BUZ_02));	// 13
		GoalList3.Add(new Goal(Goal.GOAL_ID.KSZ_02));	// 14
		GoalList3.Add(new Goal(Goal.GOAL_ID.KFZ_02));	// 15
		GoalList3.Add(new Goal(Goal.GOAL_ID.CRT_03));	// 16
		GoalList3.Add(new Goal(Goal.GOAL_ID.UPU_03));	// 17
		GoalList3.Add(new Goal(Goal.GOAL_ID.BIS_02));	// 18
		GoalList3.Add(new Goal(Goal.GOAL_ID.CRT_04));	// 19
		GoalList3.Add(new Goal(Goal.GOAL_ID.UPU_04));	// 20
		GoalList3.Add(new Goal(Goal.GOAL_ID.BIS_03));	// 21
		GoalList3.Add(new Goal(Goal.GOAL_ID.CRT_05));	// 22
		GoalList3.Add(new Goal(Goal.GOAL_ID.UPU_05));	// 23
		GoalList3.Add(new Goal(Goal.GOAL_ID.SST_03));	// 24
		GoalList3.Add(new Goal(Goal.GOAL_ID.CRT_06));	// 25
		GoalList3.Add(new Goal(Goal.GOAL_ID.UPU_06));	// 26
		GoalList3.Add(new Goal(Goal.GOAL_ID.RRW_03));	// 27
		GoalList3.Add(new Goal(Goal.GOAL_ID.CRT_07));	// 28
		GoalList3.Add(new Goal(Goal.GOAL_ID.UPU_07));	// 29
		GoalList3.Add(new Goal(Goal.GOAL_ID.RRW_04));	// 30
		GoalList3.Add(new Goal(Goal.GOAL_ID.CRT_08));	// 31
		GoalList3.Add(new Goal(Goal.GOAL_ID.UPU_08));	// 32
		GoalList3.Add(new Goal(Goal.GOAL_ID.BUZ_03));	// 33
		GoalList3.Add(new Goal(Goal.GOAL_ID.KSZ_03));	// 34
		GoalList3.Add(new Goal(Goal.GOAL_ID.KFZ_03));	// 35
		GoalList3.Add(new Goal(Goal.GOAL_ID.RRW_05));	// 36
		GoalList3.Add(new Goal(Goal.GOAL_ID.CRT_09));	// 37
		GoalList3.Add(new Goal(Goal.GOAL_ID.SST_04));	// 38
		GoalList3.Add(new Goal(Goal.GOAL_ID.UPU_09));	// 39
		GoalList3.Add(new Goal(Goal.GOAL_ID.BUZ_04));	// 40
		GoalList3.Add(new Goal(Goal.GOAL_ID.KSZ_04));	// 41
		GoalList3.Add(new Goal(Goal.GOAL_ID.KFZ_04));	// 42
		GoalList3.Add(new Goal(Goal.GOAL_ID.CRT_10));	// 43
		GoalList3.Add(new Goal(Goal.GOAL_ID.SST_05));	// 44
		GoalList3.Add(new Goal(Goal.GOAL_ID.UPU_10));	// 45
		GoalList3.Add(new Goal(Goal.GOAL_ID.BUZ_05));	// 46
		GoalList3.Add(new Goal(Goal.GOAL_ID.KSZ_05));	// 47
		GoalList3.Add(new Goal(Goal.GOAL_ID.KFZ_05));	// 48
		GoalList3.Add(new Goal(Goal.GOAL_ID.CCM_01));	// 49
    }

    /// <summary>
    /// Saves the completed goals and current goal indexes.
    /// </summary>
    public void Save()
    {
        // Each counter gets its own key, for example "s.g.Level" and "s.g.Index1".
        save.SetInt(prefixSave + "Level", PlayerLevel);
        save.SetInt(prefixSave + "Progress", LevelProgress);
        save.SetInt(prefixSave + "Index1", CurrentGoalListIndex1);
        save.SetInt(prefixSave + "Index2", CurrentGoalListIndex2);
        save.SetInt(prefixSave + "Index3", CurrentGoalListIndex3);

        // Each goal's key is the prefix plus its enum name, for example "s.g.RRW_01". Renaming an
        // enum member therefore leaves its old saved flag unread.
        foreach (Goal goal in GoalList1)
        {
            save.SetBool(prefixSave + goal.ID.ToString(), goal.completed);
        }

        foreach (Goal goal in GoalList2)
        {
            save.SetBool(prefixSave + goal.ID.ToString(), goal.completed);
        }

        foreach (Goal goal in GoalList3)
        {
            save.SetBool(prefixSave + goal.ID.ToString(), goal.completed);
        }
    }

    /// <summary>
    /// Loads the completed goals and current goal indexes.
    /// </summary>
    public void Load(bool checkIcloud)
    {
        // The same flag is passed to every read below. Its effect lives in NorvitiaSave.
        bool isLoadDefault = true;
        
        // Keys that were never saved come back as 0, so a fresh profile starts at level 0 with
        // every index at 0.
        PlayerLevel = save.GetInt(prefixSave + "Level", 0, checkIcloud, isLoadDefault, false);
        LevelProgress = save.GetInt(prefixSave + "Progress", 0, checkIcloud, isLoadDefault, false);
        CurrentGoalListIndex1 = save.GetInt(prefixSave + "Index1", 0, checkIcloud, isLoadDefault, false);
        CurrentGoalListIndex2 = save.GetInt(prefixSave + "Index2", 0, checkIcloud, isLoadDefault, false);
        CurrentGoalListIndex3 = save.GetInt(prefixSave + "Index3", 0, checkIcloud, isLoadDefault, false);

        foreach (Goal goal in GoalList1)
        {
            // Goals with no saved key load as not completed. Load overwrites the flags that
            // CheckCompletedGoals set since the last Save.
            goal.completed = save.GetBool(prefixSave + goal.ID.ToString(), false, checkIcloud, isLoadDefault);
        }

        foreach (Goal goal in GoalList2)
        {
            goal.completed = save.GetBool(prefixSave + goal.ID.ToString(), false, checkIcloud, isLoadDefault);
        }

        foreach (Goal goal in GoalList3)
        {
            goal.completed = save.GetBool(prefixSave + goal.ID.ToString(), false, checkIcloud, isLoadDefault);
        }
    }

    /// <summary>
    /// Clears all data.
    /// </summary>
    public void Clear()
    {
        // Resets memory only; call Save afterwards to overwrite what is stored.
        PlayerLevel = 0;
        LevelProgress = 0;
        CurrentGoalListIndex1 = 0;
        CurrentGoalListIndex2 = 0;
        CurrentGoalListIndex3 = 0;

        foreach (Goal goal in GoalList1)
        {
            goal.completed = false;
        }

        foreach (Goal goal in GoalList2)
        {
            goal.completed = false;
        }

        foreach (Goal goal in GoalList3)
        {
            goal.completed = false;
        }
    }

    /// <summary>
    /// Every level gives the same 1000 coins, whatever the level number.
    /// </summary>
    public int GetLevelCoinsReward()
    {
        return 1000;
    }

    public int GetCurrentLevel()
    {
        return PlayerLevel;
    }

    /// <summary>
    /// Goes up one level, which uses up one level's worth of goal progress, and returns the coin
    /// reward for it.
    /// </summary>
    public int IncreaseLevel()
    {
        // The level rises unconditionally, so callers decide whether enough progress exists. If
        // progress is below 3, the surplus is dropped rather than going negative: progress 2 gives
        // Max(0, -1) = 0.
        PlayerLevel++;
        LevelProgress = Math.Max(0, LevelProgress - NUM_GOALS_PER_LEVEL);
        return GetLevelCoinsReward();
    }

    /// <summary>
    /// Returns null for a null list or an index at or past the count. For example, GoalList3 has 50
    /// entries, so index 50 yields null.
    /// </summary>
    public Goal GetGoalFromList(List<Goal> theList, int theIndex)
    {
        Goal goal = null;

        if (theList != null)
        {
            // Only the upper bound is checked. A negative index reaches the list indexer, which
            // throws ArgumentOutOfRangeException.
            if (theList.Count > theIndex)
            {
                goal = theList[theIndex];
            }
        }

        return goal;
    }

    /// <summary>
    /// Scans every goal in all three lists, not only the current ones. Skipping completed goals
    /// means each goal is flagged and logged once, until Clear or Load resets its flag. It changes
    /// neither LevelProgress nor any index.
    /// </summary>
    public void CheckCompletedGoals()
    {
        foreach (Goal g in GoalList1)
        {
            if (g.completed)
                continue;

            GoalProperty property = g.GetGoalProperty();
            // Meeting the requirement exactly counts: a CurrentValue of 10 against a Requirement
            // of 10 completes the goal.
            if (property.CurrentValue >= property.Requirement)
            {
                g.completed = true;
				g.FlurryLogCompleted();
                Debug.Log("COMPLETED: " + g.ID);
            }
        }

        foreach (Goal g in GoalList2)
        {
            if (g.completed)
                continue;

            GoalProperty property = g.GetGoalProperty();
            if (property.CurrentValue >= property.Requirement)
            {
                g.completed = true;
				g.FlurryLogCompleted();
                Debug.Log("COMPLETED: " + g.ID);
            }
        }

        foreach (Goal g in GoalList3)
        {
            if (g.completed)
                continue;

            GoalProperty property = g.GetGoalProperty();
            if (property.CurrentValue >= property.Requirement)
            {
                g.completed = true;
				g.FlurryLogCompleted();
                Debug.Log("COMPLETED: " + g.ID);
            }
        }
    }

    /// <summary>
    /// Depends on CheckCompletedGoals having set the flags first. A list whose index is past its
    /// end contributes nothing. With indexes 2, 0 and 50, only GoalList1[2] and GoalList2[0] are
    /// examined.
    /// </summary>
    public bool HaveCompletedAnyCurrentGoals()
    {
        Goal currentGoal1 = GetGoalFromList(GoalList1, CurrentGoalListIndex1);
        Goal currentGoal2 = GetGoalFromList(GoalList2, CurrentGoalListIndex2);
        Goal currentGoal3 = GetGoalFromList(GoalList3, CurrentGoalListIndex3);
		
        if (currentGoal1 != null)
        {
            if(currentGoal1.completed)
                return true;
        }

        if (currentGoal2 != null)
        {
            if(currentGoal2.completed)
                return true;
        }

        if (currentGoal3 != null)
        {
            if(currentGoal3.completed)
                return true;
        }
		
		// Reached when no current goal exists or none of them is completed.
		return false;
	}
}
