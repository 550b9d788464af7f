using System.Collections;
using UnityEngine;
using Norvitia;

/// <summary>
/// The goals panel over the play screen: the current goal of each of the three goal lists, with
/// its progress. A completed current goal is shown as completed, its list moves on to the next goal
/// and the level progress grows by one. When the progress fills a level, the level-up window
/// shows the new level and flies its coin reward to the play screen.
/// </summary>
public class GoalsBehaviour : MonoBehaviour
{
	public UILabel[] LabelsGoalDescription;
	public UILabel[] LabelsGoalProgress;
	public GameObject[] GoGoalsCompleted;

	private bool showingLevelUp = false;

	public void Show()
	{
		PlayerGoalLevel goalLevel = Globals.sp.savegame.playerGoalLevel;

		// Goals reached since the last check, for example by a store purchase, count at once.
		goalLevel.CheckCompletedGoals();

		ShowGoal(0, goalLevel.GetGoalFromList(goalLevel.GoalList1, goalLevel.CurrentGoalListIndex1));
		ShowGoal(1, goalLevel.GetGoalFromList(goalLevel.GoalList2, goalLevel.CurrentGoalListIndex2));
		ShowGoal(2, goalLevel.GetGoalFromList(goalLevel.GoalList3, goalLevel.CurrentGoalListIndex3));

		// Each list moves on by one goal at a time; a later goal that is already reached shows up
		// completed the next time.
		if (IsCompleted(goalLevel.GetGoalFromList(goalLevel.GoalList1, goalLevel.CurrentGoalListIndex1)))
		{
			goalLevel.CurrentGoalListIndex1++;
			goalLevel.LevelProgress++;
		}
		if (IsCompleted(goalLevel.GetGoalFromList(goalLevel.GoalList2, goalLevel.CurrentGoalListIndex2)))
		{
			goalLevel.CurrentGoalListIndex2++;
			goalLevel.LevelProgress++;
		}
		if (IsCompleted(goalLevel.GetGoalFromList(goalLevel.GoalList3, goalLevel.CurrentGoalListIndex3)))
		{
			goalLevel.CurrentGoalListIndex3++;
			goalLevel.LevelProgress++;
		}

		Globals.sp.savegame.Save();

		if (goalLevel.LevelProgress >= PlayerGoalLevel.NUM_GOALS_PER_LEVEL)
		{
			StartCoroutine(ProcessLevelUp());
		}
	}

	/// <summary>
	/// Not while the level-up is on: its coins are added to the balance at its end.
	/// </summary>
	public void ButtonBack()
	{
		if (showingLevelUp) return;

		if (Globals.sp.menuAdminBehavior.PanelCurrentCloseTween != null &&
		   Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.state == TweenState.Running &&
		   (Transform)Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.target == Globals.sp.menuAdminBehavior.TransformPanelGoals)
		{
			return;
		}

		// The level-up's coins and level are kept.
		Globals.sp.savegame.Save();

		// The rank bar shows the new level progress.
		Globals.sp.playScreenBehavior.InitForShowing();

		Globals.sp.menuAdminBehavior.ClosePanel(Globals.sp.menuAdminBehavior.TransformPanelGoals, Globals.sp.menuAdminBehavior.positionHidden, 0.0f, 0.5f, EaseType.CubicIn);
		NGUITools.SetActive(Globals.sp.playScreenBehavior.ButtonBack, true);
		Globals.sp.audioManager.PlayWindowIn();
	}

	public void OnHideFinished()
	{
		NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelGoals.gameObject, false);
	}

	private bool IsCompleted(Goal goal)
	{
		return goal != null && goal.completed;
	}

	/// <summary>
	/// The goal's text has '#' in place of its requirement. A list past its last goal shows that
	/// it is done.
	/// </summary>
	private void ShowGoal(int row, Goal goal)
	{
		if (goal == null)
		{
			LabelsGoalDescription[row].text = "ALL GOALS COMPLETED!";
			LabelsGoalProgress[row].text = string.Empty;
			NGUITools.SetActive(GoGoalsCompleted[row], true);
			return;
		}

		GoalProperty property = goal.GetGoalProperty();
		LabelsGoalDescription[row].text = property.Description.Replace("#", property.Requirement.ToString("###,###,###0").Trim());

		if (goal.completed)
		{
			LabelsGoalProgress[row].text = "[00FF00]COMPLETED!";
		}
		else if (property.Requirement > 1)
		{
			LabelsGoalProgress[row].text = "PROGRESS: " + property.CurrentValue.ToString("###,###,###0").Trim() + " / " + property.Requirement.ToString("###,###,###0").Trim();
		}
		else
		{
			LabelsGoalProgress[row].text = string.Empty;
		}
		NGUITools.SetActive(GoGoalsCompleted[row], goal.completed);
	}

	/// <summary>
	/// Waits for the panel to slide in, then shows the level-up window over a darkened screen. The
	/// window raises the level, adds the coins to the play screen and hides itself
	/// (PlayScreenBehavior.LevelUpWindowFinished).
	/// </summary>
	private IEnumerator ProcessLevelUp()
	{
		showingLevelUp = true;

		yield return new WaitForSeconds(1.0f);

		PlayScreenBehavior playScreen = Globals.sp.playScreenBehavior;
		LevelUpBehavior levelUp = playScreen.levelUpBehavior;

		Transform background = playScreen.spriteBlackBackground.transform;
		background.localPosition = new Vector3(0, 0, background.localPosition.z);
		playScreen.spriteBlackBackground.color = new Color(1, 1, 1, 0);
		Go.to(playScreen.spriteBlackBackground, 0.4f, new TweenConfig().colorProp("color", new Color(1, 1, 1, 0.8f)));

		levelUp.gameObject.SetActiveRecursively(true);
		levelUp.Show(playScreen.spriteTextPengs.transform.position);

		// The window is deactivated a moment after it has finished.
		while (levelUp.gameObject.active)
		{
			yield return null;
		}

		showingLevelUp = false;
	}
}
