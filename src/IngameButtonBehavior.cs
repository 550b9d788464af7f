using UnityEngine;
using Norvitia;

/// <summary>
/// The buttons of a round: the pause button (also Escape) with the pause panel and its resume
/// and quit-to-menu buttons, and the game screen's part of the end of a round. The pause button
/// and the pause panel are MenuAdminBehavior's ButtonGamePause and TransformPanelPaused.
/// </summary>
public class IngameButtonBehavior : MonoBehaviour
{
	private bool isShowingPausePanel = false;

	/// <summary>
	/// Pauses a running round and shows the pause panel; pressed again it resumes.
	/// </summary>
	public void ButtonClickPause()
	{
		if (isShowingPausePanel)
		{
			ButtonClickResume();
			return;
		}

		// Only a running round pauses; the power-up tutorial's own pause is left alone.
		if (Globals.sp.adminBehavior.gameState != AdminBehavior.GameState.Gameplay || Globals.sp.currentGameMode.isFinished || Globals.sp.gamePaused)
		{
			return;
		}

		Globals.sp.PauseGame(false, true);

		// Time stands still while paused, so the panel is put in place rather than slid in.
		MenuAdminBehavior menu = Globals.sp.menuAdminBehavior;
		NGUITools.SetActive(menu.TransformPanelPaused.gameObject, true);
		menu.TransformPanelPaused.localPosition = kTools.sp.GetVector3WithCustomZ(menu.positionShown, menu.TransformPanelPaused.localPosition.z);
		isShowingPausePanel = true;
		Globals.sp.audioManager.PlayWindowIn();
	}

	/// <summary>
	/// The pause panel's resume button.
	/// </summary>
	public void ButtonClickResume()
	{
		HidePausePanel();
		Globals.sp.UnPauseGame(false);
	}

	/// <summary>
	/// The pause panel's quit button: the round is dropped and the mode select screen comes back.
	/// </summary>
	public void ButtonClickQuit()
	{
		HidePausePanel();
		Globals.sp.UnPauseGame(false);
		Globals.sp.adminBehavior.AbortCurrentGame(true);
	}

	private void HidePausePanel()
	{
		MenuAdminBehavior menu = Globals.sp.menuAdminBehavior;
		menu.TransformPanelPaused.localPosition = kTools.sp.GetVector3WithCustomZ(menu.positionHidden, menu.TransformPanelPaused.localPosition.z);
		NGUITools.SetActive(menu.TransformPanelPaused.gameObject, false);
		isShowingPausePanel = false;
	}

	public void ShowPauseButton()
	{
		NGUITools.SetActive(Globals.sp.menuAdminBehavior.ButtonGamePause, true);
	}

	public void HidePauseButton()
	{
		NGUITools.SetActive(Globals.sp.menuAdminBehavior.ButtonGamePause, false);
	}

	/// <summary>
	/// The end of a round, after the zombies' win: the game screen's texts and buttons go and the
	/// game counts as played.
	/// </summary>
	public void DoRoundOverProcessing()
	{
		Globals.sp.adminBehavior.HideGUI();

		if (Globals.sp.gameMode == Globals.GameMode.Normal)
		{
			Globals.sp.savegame.allGameStats.numArcadeGamesPlayed++;
		}
		else if (Globals.sp.gameMode == Globals.GameMode.Wave)
		{
			// A wave game lost at a round's summary counts itself (GameModeWave).
			Globals.sp.savegame.allGameStats.numWaveGamesPlayed++;
		}
	}
}
