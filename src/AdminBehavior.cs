using System;
using System.Collections.Generic;
using UnityEngine;
using Norvitia;

/// <summary>
/// Runs the game: starts a round in the chosen mode, runs the mode every frame, counts kills,
/// clears the field for a replay or for the menus, and unlocks achievements.
/// </summary>
public class AdminBehavior : MonoBehaviour
{
	public enum GameState
	{
		Start,			// Menus; the mode select screen works only here (MenuAdminBehavior)
		Menu,			// The round is over: its end runs and the play screen comes up
		StartGameplay,	// Play was pressed: the round is being set up
		Gameplay,		// A round runs
	}

	public enum ZombieKillType
	{
		Train,
		FireTrain,		// Hit by a burning train or burnt on its track
		MassDeath,		// Mass death power-up
		KillBoost,		// Kills granted by equipment, no zombie
	}

	/// <summary>
	/// Kills granted at the end of a game by the KillsBonus250 equipment.
	/// </summary>
	private const int KillsBonusAmount = 250;

	// Vars in inspector
	public GameObject prefabEquipForcefield2 = null;	// The zombie bomb's force field around the prize

	[NonSerialized]
	public GameState gameState = GameState.Start;
	/// <summary>
	/// Rails "Left (1)", "Left (2)", "Up (1)", "Up (2)" while a mode is set up, else null.
	/// </summary>
	[NonSerialized]
	public RailBehavior[] railBehaviors = null;
	/// <summary>
	/// The power-up pick-up waiting for its tap.
	/// </summary>
	[NonSerialized]
	public BonusItemBehavior ReadyBonusItem = null;
	/// <summary>
	/// Records of the game just played (the score by the play screen's tally, the kills when the
	/// round ends).
	/// </summary>
	[NonSerialized]
	public bool newRecordScore = false;
	[NonSerialized]
	public bool newRecordZombiesKilled = false;

	void Start()
	{
		prefabEquipForcefield2.SetActiveRecursively(false);

		// BonusItemBehavior reads the current mode every frame, in the menus too.
		Globals.sp.currentGameMode = Globals.sp.gameModeNormal;
	}

	void Update()
	{
		if (gameState != GameState.Gameplay && gameState != GameState.Menu)
		{
			return;
		}
		if (Globals.sp.gamePaused)
		{
			return;
		}

		Globals.sp.currentGameMode.Update(false);

		if (gameState == GameState.Gameplay && Globals.sp.currentGameMode.isFinished)
		{
			gameState = GameState.Menu;
			RoundOver();
		}
	}

	public void SetGameState(GameState state)
	{
		gameState = state;

		if (state == GameState.StartGameplay)
		{
			StartRound();
		}
	}

	/// <summary>
	/// Starts a round of Globals.sp.gameMode. The rails and trains are made when the mode starts
	/// anew (first round, or after the menus); a replay keeps them.
	/// </summary>
	private void StartRound()
	{
		GameModeBase mode = (Globals.sp.gameMode == Globals.GameMode.Wave) ? Globals.sp.gameModeWave : Globals.sp.gameModeNormal;
		bool isStartingNewMode = (railBehaviors == null);

		Globals.sp.currentGameMode = mode;
		Globals.sp.savegame.ClearCurrentStats();
		newRecordScore = false;
		newRecordZombiesKilled = false;
		ReadyBonusItem = null;

		Globals.sp.ingameButtonBehavior.ShowPauseButton();

		mode.Init(Globals.sp.zombieEmitterBehavior, isStartingNewMode);

		Globals.sp.scoreBehaviorKills.UpdateKillCount();
		Globals.sp.tutorialBehaviour.ActivateTutorialRailroad();

		gameState = GameState.Gameplay;
	}

	/// <summary>
	/// The round has just ended (a zombie won, or a wave failed): the kills bonus equipment pays,
	/// and the kills record of the mode is kept. The play screen's tally keeps the score record,
	/// and Crossing's kills record only for a won round.
	/// </summary>
	private void RoundOver()
	{
		if (AddonManager.KillsBonus250Active)
		{
			AddonManager.KillsBonus250Active = false;
			for (int i = 0; i < KillsBonusAmount; i++)
			{
				RegisterZombieKill(null, ZombieKillType.KillBoost, ZombieBehavior.ZombieType.none);
			}
		}

		CurrentGameStats stats = Globals.sp.savegame.currentGameStats;
		AllGameStats allStats = Globals.sp.savegame.allGameStats;
		if (Globals.sp.gameMode != Globals.GameMode.Crossing && stats.numZombiesKilled > allStats.zombieKillsInCurrentMode)
		{
			allStats.zombieKillsInCurrentMode = stats.numZombiesKilled;
			newRecordZombiesKilled = true;
		}
	}

	/// <summary>
	/// Finds the rails the game mode has just made, in the order the Ouya buttons use them.
	/// </summary>
	public void SetRails()
	{
		railBehaviors = new RailBehavior[4];
		railBehaviors[0] = GameObject.Find("Rail Left (1)").GetComponent<RailBehavior>();
		railBehaviors[1] = GameObject.Find("Rail Left (2)").GetComponent<RailBehavior>();
		railBehaviors[2] = GameObject.Find("Rail Up (1)").GetComponent<RailBehavior>();
		railBehaviors[3] = GameObject.Find("Rail Up (2)").GetComponent<RailBehavior>();
	}

	public TrainBehavior GetTrain(int index)
	{
		return railBehaviors[index].trainBehavior;
	}

	/// <summary>
	/// Counts a kill: the game's kill count, the lifetime count of the zombie's type or of burnt
	/// zombies, and the mode's own count. zombie is null for kills granted by equipment or
	/// upgrades.
	/// </summary>
	public void RegisterZombieKill(ZombieBehavior zombie, ZombieKillType killType, ZombieBehavior.ZombieType zombieType)
	{
		CurrentGameStats stats = Globals.sp.savegame.currentGameStats;
		AllGameStats allStats = Globals.sp.savegame.allGameStats;

		stats.numZombiesKilled++;

		// A spawn is a fatso that a train pushed off the rails.
		if (zombieType == ZombieBehavior.ZombieType.fatso || zombieType == ZombieBehavior.ZombieType.spawn)
		{
			allStats.numFatsosKilled++;
		}
		else if (zombieType == ZombieBehavior.ZombieType.shield)
		{
			allStats.numShieldZombiesKilled++;
		}

		if (killType == ZombieKillType.FireTrain)
		{
			allStats.numZombiesKilledByBurning++;
		}

		Globals.sp.currentGameMode.RegisterKill();
		Globals.sp.scoreBehaviorKills.UpdateKillCount();
	}

	/// <summary>
	/// Wave mode's round summary: the highest round reached.
	/// </summary>
	public void StatsWaveModeRound(int roundNo)
	{
		if (roundNo > Globals.sp.savegame.allGameStats.waveModeHighestRound)
		{
			Globals.sp.savegame.allGameStats.waveModeHighestRound = roundNo;
		}

		CheckAchievements_AfterGame_Wave();
	}

	/// <summary>
	/// Hides the game screen: its panel with the pause button, score, kills and clock.
	/// </summary>
	public void HideGUI()
	{
		MenuAdminBehavior menu = Globals.sp.menuAdminBehavior;
		menu.TransformPanelGame.localPosition = kTools.sp.GetVector3WithCustomZ(menu.positionHidden, menu.TransformPanelGame.localPosition.z);
		Globals.sp.ingameButtonBehavior.HidePauseButton();
	}

	/// <summary>
	/// Play again after a game over: the field is emptied and the trains wait at their starts.
	/// The round itself starts with SetGameState(StartGameplay).
	/// </summary>
	public void RestartGame()
	{
		ClearField();

		foreach (RailBehavior rail in railBehaviors)
		{
			rail.trainBehavior.Clear();
			rail.trainBehavior.RestartGame();
		}
	}

	/// <summary>
	/// Leaves the game for the menus: the field, the rails and the trains go, the game screen is
	/// hidden. showModeSelect brings up the mode select screen (quit from the pause panel; the
	/// play screen's back button shows it itself).
	/// </summary>
	public void AbortCurrentGame(bool showModeSelect)
	{
		// The first game's tutorial (GameModeNormal) runs as a coroutine on this object and must
		// not go on in the menus. Before it is done no achievement pop-up (also a coroutine here)
		// can be showing.
		if (!Globals.sp.options.shownMainTutorial)
		{
			StopAllCoroutines();
		}

		if (railBehaviors != null)
		{
			ClearField();

			foreach (RailBehavior rail in railBehaviors)
			{
				rail.trainBehavior.Clear();
				// Renamed, so the next mode's rail cannot find this train while it fades out.
				rail.trainBehavior.gameObject.name += " (removed)";
				rail.trainBehavior.FadeOutAndClear();
				Destroy(rail.gameObject);
			}
			railBehaviors = null;

			Globals.sp.scoreBehavior.FreeScoreAdders();
			Globals.sp.currentGameMode.CleanupForMenu();
		}

		HideGUI();
		gameState = GameState.Start;
		Globals.sp.audioManager.PlayMenuMusic();

		if (showModeSelect)
		{
			MenuAdminBehavior menu = Globals.sp.menuAdminBehavior;
			NGUITools.SetActive(menu.TransformPanelSelectMode.gameObject, true);
			menu.ShowPanel(menu.TransformPanelSelectMode, menu.positionShown, 0.0f, 1.0f, EaseType.SineOut);
			Globals.sp.modeSelectScreen.SetShowHideTween(menu.PanelCurrentShowTween);
			Globals.sp.modeSelectScreen.Activate();
			Globals.sp.audioManager.PlayWindowIn();
			menu.ShowMainMenuZombies();
		}
	}

	/// <summary>
	/// Empties the field after a round: zombies, pick-up, running power-up, force field, tutorial
	/// texts and the crowd.
	/// </summary>
	private void ClearField()
	{
		Globals.sp.zombieEmitterBehavior.Clear(true);
		BonusItemBehavior.EndCurrentBonusMode();
		Globals.sp.currentGameMode.DisableEquipmentBonus(Equipment.Type.ZBomb);
		Globals.sp.tutorialBehaviour.Reset();
		Globals.sp.audienceBehavior.StopCheering();
	}

	// ---------------------------------------------------------------
	//                         Achievements
	// ---------------------------------------------------------------

	/// <summary>
	/// Unlocks (with its pop-up) every achievement of the list that is reached; RegisterAndShow
	/// passes over the ones already obtained.
	/// </summary>
	private void CheckAchievements(List<ACH> achs)
	{
		foreach (ACH ach in achs)
		{
			if (ach.IsReached())
			{
				Globals.sp.achievementManager.RegisterAndShow(Globals.sp.achievementManager.GetAchievementIndex(ach.name));
			}
		}
	}

	public void CheckAchievements_General()
	{
		CheckAchievements(Globals.sp.achievementRegistry.general);
	}

	/// <summary>
	/// After the play screen's tally of a game: the mode's achievements and the lifetime ones.
	/// Only Arcade and Wave can be played (ModeSelectScreen).
	/// </summary>
	public void CheckAchievements_AfterGame()
	{
		switch (Globals.sp.gameMode)
		{
			case Globals.GameMode.Normal:
				CheckAchievements_AfterGame_Arcade();
				break;
			case Globals.GameMode.Wave:
				CheckAchievements_AfterGame_Wave();
				break;
		}

		CheckAchievements_General();
	}

	public void CheckAchievements_AfterGame_Arcade()
	{
		CheckAchievements(Globals.sp.achievementRegistry.afterGameArcade);
	}

	public void CheckAchievements_AfterGame_Wave()
	{
		CheckAchievements(Globals.sp.achievementRegistry.afterGameWave);
	}

	public void CheckAchievements_AfterGame_Crossing()
	{
		CheckAchievements(Globals.sp.achievementRegistry.afterGameCrossing);
	}

	public void CheckAchievements_AfterGame_Slaughter()
	{
		CheckAchievements(Globals.sp.achievementRegistry.afterGameSlaughter);
	}

	public void CheckAchievementSpent()
	{
		CheckAchievements(Globals.sp.achievementRegistry.spent);
	}
}
