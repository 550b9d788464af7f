/*
 * Drives the panel shown before a round starts and, after a round ends, as a game-over tally. Show
 * fills the labels for the chosen mode. When the screen is shown as game over, OnShowFinished arms
 * a step machine held in countTotals. Update then advances that machine one step per frame: it
 * works out score, kills and coins, updates records, leaderboards and analytics, and saves.
 * Buttons are gated by clickedPlay, isGameOverFinished and whether other menu panels are active.
 * Hide closes the panel, and OnHideFinished then either starts gameplay or aborts the current
 * game, depending on clickedPlay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Norvitia;
using GameMode = Norvitia.Globals.GameMode;
using UnityEngine;

public class PlayScreenBehavior : MonoBehaviour
{
	/************************************
	 * LEADERBOARD NAMES BEGIN
	 * 
	 * Score and kills, under game mode folders.
	 * 
	 ***********************************/
	
	public const string LB_GRP		     	= "grp.";
		
	/// <summary>
	/// Mode folder segments end with a dot so they can sit between LB_GRP and a kind suffix.
	/// </summary>
	public const string LB_ARCADE			= "arcade.";
	public const string LB_WAVE    		 	= "wave.";
	public const string LB_CROSSING			= "crossing.";
	public const string LB_SLAUGHTER		= "slaughter.";
	
	public const string LB_KILLS 			= "kills";
	public const string LB_SCORE 			= "score";
		
	/// <summary>
	/// Concatenation gives, for example, "grp.arcade.score". Before submission the dots are
	/// replaced with underscores, giving "grp_arcade_score".
	/// </summary>
	public const string LB_ARCADE_SCORE		= LB_GRP + LB_ARCADE + LB_SCORE;
	public const string LB_ARCADE_KILLS		= LB_GRP + LB_ARCADE + LB_KILLS;
	
	public const string LB_WAVE_SCORE		= LB_GRP + LB_WAVE + LB_SCORE;
	public const string LB_WAVE_KILLS		= LB_GRP + LB_WAVE + LB_KILLS;
	
	public const string LB_CROSSING_SCORE	= LB_GRP + LB_CROSSING + LB_SCORE;
	public const string LB_CROSSING_KILLS	= LB_GRP + LB_CROSSING + LB_KILLS;
	
	public const string LB_SLAUGHTER_SCORE	= LB_GRP + LB_SLAUGHTER + LB_SCORE;
	public const string LB_SLAUGHTER_KILLS	= LB_GRP + LB_SLAUGHTER + LB_KILLS;
	
	/************************************
	 * LEADERBOARD NAMES END
	 ***********************************/
	
	private const string CrossingModeFailedText = "FAILED";

	/// <summary>
	/// A y of 900 puts the panel off screen; Start moves it here before any Show.
	/// </summary>
	private Vector3 screenHidePosition = new Vector3(0, 900, -1);
	private GameObject screenPlayScreen;
	
	public UILabel spriteTextKills;
	public UILabel spriteTextTotalScore;
	public UILabel spriteTextPengs;
	public UILabel spriteTextTotalScoreLabel;
	public UILabel spriteTextRankProgressLabel;
	public UILabel spriteTextKillsLabel;
	
	public UISlider barRank;
		
	public UISlicedSprite spriteBlackBackground;
				
	public GameMode gameMode;
	
	/// <summary>
	/// State of the game-over tally: 0 is idle, 1 is armed by OnShowFinished, and 3 to 10 are the
	/// steps in UpdateGameOver. No step uses 2.
	/// </summary>
	private int countTotals = 0;
	/// <summary>
	/// Kill count shown on screen while it counts up in step 6; it is clamped to the round's real
	/// count when done.
	/// </summary>
	private int totalsZombiesKilled = 0;
		
	private int gameScore = 0;
	private int comboBonus = 0;
	private int newPengs = 0;
	private int rankBonus = 0;
	/// <summary>
	/// Final score for the round: game score plus combo bonus plus rank bonus, set in step 5.
	/// </summary>
	private int totalScore = 0;
		
	private kTimer timerGameOver = new kTimer();	
	private kTimer timerGameOverMusic; 
			
	/// <summary>
	/// While true, UpdateGameOver holds the tally where it is; LevelUpWindowFinished and Clear set
	/// it back to false.
	/// </summary>
	private bool temporarilyStopForNewRank = false;
	/// <summary>
	/// False for the whole tally after a game-over Show, which makes most buttons return early;
	/// step 10 sets it back to true.
	/// </summary>
	private bool isGameOverFinished = true;
	private bool itsGameOver = false;
	/// <summary>
	/// Set by a play click. OnHideFinished reads it to choose between starting gameplay and
	/// aborting the game, and it also blocks the other buttons.
	/// </summary>
	private bool clickedPlay = false;
	/// <summary>
	/// When true, the next DeactivateLevelUpWindow call skips hiding once and clears the flag.
	/// </summary>
	private bool abortHidingLevelUpWindow = false;
	
	/* If the player clicked play before the scores etc that are rolling in, were completely created,
	 * we increase the rolling speed and starts the game when it's done */
	private bool playerClickedPlayBeforeCountingWasDone = false;
	/* Currently it's not possible to go back to the menu by clicking back after clicking on play */
	
	public GameObject ButtonBack;		
	public GoalsBehaviour TheGoalsBehaviour;	
	public AchievementListBehaviour TheAchievementListBehaviour;
	public StoreItemsBehaviour TheStoreItemsBehaviour;
	public ItemsSelectBehaviour TheItemsSelectBehaviour;
	public UILabel LabelItems;
	public GameObject ButtonItem1;
	public GameObject ButtonItem2;
	public GameObject ButtonItem3;
	public GameObject ButtonFriends;
	public GameObject GoButtonTwitter;
	public UILabel LabelButtonFriends;
	public UISprite SpriteScoreNewBest;
	public UISprite SpriteKillsNewBest;
	public GameObject PanelMessageBox;
	public UILabel ButtonPlayLabel;
	public UILabel LabelTips;
	public UILabel LabelMessageBox;
	public UISprite SpriteSlot1;
	public UISprite SpriteSlot2;
	public UISprite SpriteSlot3;
	public UILabel labelCrossingYouWon;
	public Transform transformTwitterButton;
	public Transform transformStoreButton;
	public bool shouldShow = false;
	public GameObject GoCoinsParent;
	public GameObject GoButtonPlay;
	public LevelUpBehavior levelUpBehavior;
	
	/// <summary>
	/// Tip lines, drawn at random by GetRandomTip; each "\n" splits a tip over two label lines.
	/// </summary>
	private string[] TIPS = new string[]
	{
		"TIP: USE MULTIPLE FINGERS! EASIER TO SEND MORE TRAINS!",
		"TIP: SEND 2 HORIZONTAL TRAINS, THEN 2 VERTICAL TRAINS,\nRINSE & REPEAT!",
		"TIP: YOU CAN SEND SEVERAL TRAINS AT THE SAME TIME!",
		"TIP: WHILE PLAYING, DON'T FORGET TO USE THE POWER-UPS!",
		"TIP: SAVE THE MASS-DEATH POWER-UP UNTIL YOU NEED IT!",
		"TIP: UNLOCKING PERMANENT UPGRADES IN THE STORE\nREALLY HELPS!",
		"TIP: USE EQUIPMENT FROM THE STORE,\nIT REALLY HELPS RACKING UP KILLS!",
		"TIP: BIGGER COMBO KILLS GIVES MORE POWER-UPS!",
		"TIP: AVOID TAPPING RAILS IN THE CENTER\nTO AVOID HITTING THE WRONG RAIL!"
	};
	
	/// <summary>
	/// Endings drawn at random by GetRandomTweetSuffix.
	/// </summary>
	private string[] TWEET_SUFFIX = new string[]
	{
		"Beat that!",
		"Any challengers?",
		"Oh yeah!",
		"Still millions left!",
		"Kabam!",
		"Doing my part!"
	};
	
	public void Start()
	{	
		// Position and timer are set up here because UpdateGameOver calls
		// timerGameOverMusic.Update every frame, so the timer must exist before the first Update.
		screenPlayScreen = this.gameObject;
		iTween.Init(screenPlayScreen);
		screenPlayScreen.transform.position = screenHidePosition;	
		timerGameOverMusic = new kTimer();	
		itsGameOver = false;
		// Clear reads Globals.sp.gameMode, so the global instance must already be set up when
		// Start runs.
		Clear();
		// Only the Amazon platform type keeps the friends button, relabelled as a leaderboards
		// button. Every other platform type destroys it.
		if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Amazon)
		{
			LabelButtonFriends.cachedTransform.localScale = new Vector3(30.0f, 30.0f, 1.0f);
			LabelButtonFriends.text = "LEADER-\nBOARDS";
			LabelButtonFriends.MarkAsChanged();
			LabelButtonFriends.MakePositionPerfect();
			NGUITools.SetActive(ButtonFriends, true);
		}
		else
		{
			UnityEngine.Object.Destroy(ButtonFriends);
		}
		
		HideMessageBox();
		
		// The Twitter button is destroyed on every platform.
		UnityEngine.Object.Destroy(GoButtonTwitter);
		
		if (LabelTips != null)
		{
			// A zero scale hides the tips label while leaving it active.
			LabelTips.transform.localScale = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Checks the OS string by its major version, with the dot, so that 10 to 19 do not match 1.
	/// </summary>
	public bool HasBelowIos5()
	{
		// For example, "iPhone OS 4.3.1" gives true and "iPhone OS 5.0" gives false.
		string operatingSystem = UnityEngine.SystemInfo.operatingSystem;
		return (operatingSystem.Contains ("iPhone OS 1.") ||
			operatingSystem.Contains ("iPhone OS 2.") ||
			operatingSystem.Contains ("iPhone OS 3.") ||
			operatingSystem.Contains ("iPhone OS 4."));
	}
	
	
	/// <summary>
	/// Resets the tally counters, including countTotals, and the score and kill labels. It leaves
	/// newPengs, isGameOverFinished and the remembered play click as they are.
	/// </summary>
	private void Clear()
	{
		countTotals = 0;
		totalsZombiesKilled = 0;
		gameScore = 0;
		comboBonus = 0;
		rankBonus = 0;
		totalScore = 0;
		temporarilyStopForNewRank = false;
		clickedPlay = false;
		
		spriteTextKillsLabel.text = "[FFFF00]KILLS:";
		spriteTextKills.text = "[FFFFFF]0";
		
		spriteTextTotalScore.text = "0";
		// The check reads the global game mode rather than this screen's gameMode. A crossing
		// round counts as failed whenever the current mode reports a zombie winner.
		if (Globals.sp.gameMode == GameMode.Crossing)
		{
			if (Globals.sp.currentGameMode.GetZombieWinner() != null)
			{
				spriteTextTotalScore.text = "[888888]" + CrossingModeFailedText;
			}
		}
	}
	
	private void HideMessageBox()
	{
		NGUITools.SetActive(PanelMessageBox, false);
	}
	
	private void ShowMessageBox()
	{
		// Rounds the coin count down to whole thousands, so 2,749 shows as 2,000.
		int pengs = Globals.sp.options.pengs;
		pengs = (pengs / 1000) * 1000;
		// The "###" placeholder is replaced in the label's own text. Once replaced, later calls
		// find no placeholder and leave the number as it is. The format ends in a 0 digit so that
		// zero prints as "0".
		LabelMessageBox.text = LabelMessageBox.text.Replace("###", pengs.ToString("###,###,###0").Trim());
		
		NGUITools.SetActive(PanelMessageBox, true);
	}

	public Norvitia.Globals.GameMode GetGameMode()
	{
		return this.gameMode;
	}
	
	/// <summary>
	/// Builds the leaderboard prefix for this screen's mode, for example "grp.wave." for Wave. A
	/// mode without a case gives just "grp.".
	/// </summary>
	public string GetGameModeLeaderBoardsString()
	{
		string result = LB_GRP;
		
		switch (GetGameMode())
		{
			case GameMode.Normal:
				result += LB_ARCADE;
				break;
			
			case GameMode.Wave:
				result += LB_WAVE;
				break;
			
			case GameMode.Crossing:
				result += LB_CROSSING;
				break;
				
			case GameMode.Slaughter:
				result += LB_SLAUGHTER;
				break;
			
			default:
				break;
		}
		
		return result;
	}

	
	public void InitForShowing()
	{
		// The float cast avoids integer division. With a progress of 2 against a per-level count
		// of 3, the bar is set to about 0.667.
		barRank.sliderValue = Globals.sp.savegame.playerGoalLevel.LevelProgress / (float)PlayerGoalLevel.NUM_GOALS_PER_LEVEL;
		// The int cast truncates, so 0.667 shows as "66%".
		spriteTextRankProgressLabel.text = (int)(barRank.sliderValue * 100) + "%";
	}
	
	public void ButtonClickPlayGame()
	{
		// A click is ignored while any of the item-select, store, achievements or goals panels is
		// active.
		if (Globals.sp.menuAdminBehavior.TransformPanelItemsSelect.gameObject.active == true)	return;
		if (Globals.sp.menuAdminBehavior.TransformPanelStoreItems.gameObject.active == true)	return;
		if (Globals.sp.menuAdminBehavior.TransformPanelAchievementList.gameObject.active == true)	return;
		if (Globals.sp.menuAdminBehavior.TransformPanelGoals.gameObject.active == true)	return;
			
		// Remembering the click also speeds up the kill count in step 6 and shortens the coin
		// timer in step 8. Step 10 replays the click once the tally ends.
		if (isGameOverFinished == false)
		{
			/* The game over screen is still counting. Remember the click and
			 * start the game when the counting is done. */
			playerClickedPlayBeforeCountingWasDone = true;
			return;
		}
		
		playerClickedPlayBeforeCountingWasDone = false;
		
		// Prevents a second play click from starting the close sequence twice.
		if (clickedPlay)	return;		
		
		// The click is also ignored while this play screen's own close tween is still running.
		if (Globals.sp.menuAdminBehavior.PanelCurrentCloseTween != null)
		{
			if (Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.state == TweenState.Running)
			{
				if (Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.target == Globals.sp.menuAdminBehavior.TransformPanelPlayScreen) return;			
			}
		}
		
		clickedPlay = true;
			
		// Since clickedPlay is now true, OnHideFinished takes the start-gameplay branch after the
		// panel closes.
		Hide();
		Globals.sp.audioManager.PlayWindowIn();
		Globals.sp.menuAdminBehavior.HideMainMenuZombies();
		
		if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Ouya)
		{
			OuyaBehaviour.State = OuyaBehaviour.STATE.GAME;
		}
	}
	
	public void ButtonClickExitToMenu()
	{
		// Exiting is refused once play was clicked and for the whole tally.
		if (clickedPlay)	return;

		if (isGameOverFinished == false)	return;
		
		if (Globals.sp.menuAdminBehavior.PanelCurrentCloseTween != null)
		{
			if (Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.state == TweenState.Running)
			{
				if (Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.target == Globals.sp.menuAdminBehavior.TransformPanelPlayScreen) return;			
			}
		}

		Globals.sp.adminBehavior.HideGUI();
		
		// clickedPlay must be false before Hide so that OnHideFinished aborts the current game
		// instead of starting one.
		clickedPlay = false;
		Hide();
		
		NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelSelectMode.gameObject, true);
		Globals.sp.menuAdminBehavior.ShowPanel(Globals.sp.menuAdminBehavior.TransformPanelSelectMode, Globals.sp.menuAdminBehavior.positionShown, 0.0f, 1.0f, EaseType.SineOut);
			
		// The mode select screen is handed the show tween that ShowPanel just started for its
		// panel.
		Globals.sp.modeSelectScreen.SetShowHideTween(Globals.sp.menuAdminBehavior.PanelCurrentShowTween);
		Globals.sp.modeSelectScreen.Activate();
		
		Globals.sp.audioManager.PlayWindowIn();
		Globals.sp.menuAdminBehavior.ShowMainMenuZombies();
		
		if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Ouya)
		{
			OuyaBehaviour.State = OuyaBehaviour.STATE.SELECT_MODE;
		}
	}
	
	public void ButtonTwitter()
	{
		// The Twitter coroutine only waits one frame and then ends.
		if (isGameOverFinished == false)	return;
		
		if (Globals.sp.menuAdminBehavior.TransformPanelGoals.gameObject.active == true)
			return;
		if (Globals.sp.menuAdminBehavior.TransformPanelStoreItems.gameObject.active == true)
			return;
		if (Globals.sp.menuAdminBehavior.TransformPanelAchievementList.gameObject.active == true)
			return;		
		
		StartCoroutine(TwitterScreenshot());
	}
	
	/// <summary>
	/// Opens the store panel over this screen, using the same gates as the goals and achievements
	/// buttons.
	/// </summary>
	public void ButtonClickStore()
	{
		if (clickedPlay) return;
		
		if (isGameOverFinished == false)	return;
		
		if (Globals.sp.menuAdminBehavior.TransformPanelStoreItems.gameObject.active == true) return;
		if (Globals.sp.menuAdminBehavior.TransformPanelAchievementList.gameObject.active == true) return;
		if (Globals.sp.menuAdminBehavior.TransformPanelGoals.gameObject.active == true) return;
		// The play screen must be active and sitting exactly at local x and y of 0, which keeps
		// the button dead while the panel is moving in or out.
		if (Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.localPosition.x != 0 || Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.localPosition.y != 0 || Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.gameObject.active == false) return;
		
		Globals.sp.zombieEmitterBehavior.Clear(true);
		
		shouldShow = false;
		
		NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelStoreItems.gameObject, true);
		// The store panel starts at the hidden position but keeps its own z, then tweens to the
		// shown position.
		Globals.sp.menuAdminBehavior.TransformPanelStoreItems.localPosition = kTools.sp.GetVector3WithCustomZ(Globals.sp.menuAdminBehavior.positionHidden, Globals.sp.menuAdminBehavior.TransformPanelStoreItems.localPosition.z);
		Globals.sp.menuAdminBehavior.ShowPanel(Globals.sp.menuAdminBehavior.TransformPanelStoreItems, Globals.sp.menuAdminBehavior.positionShown, 0.0f, 1.0f, EaseType.SineOut);
		
		TheStoreItemsBehaviour.Show();
		
		// The back button stays off while a sub-panel is open.
		NGUITools.SetActive(ButtonBack, false);
		Globals.sp.audioManager.PlayWindowIn();
	}
	
	/// <summary>
	/// Opens the achievements list using the same steps as the store button.
	/// </summary>
	public void ButtonClickAchievements()
	{
		if (clickedPlay) return;
		
		if (isGameOverFinished == false)	return;
		
		if (Globals.sp.menuAdminBehavior.TransformPanelAchievementList.gameObject.active == true) return;
		if (Globals.sp.menuAdminBehavior.TransformPanelGoals.gameObject.active == true) return;
		if (Globals.sp.menuAdminBehavior.TransformPanelStoreItems.gameObject.active == true) return;
		if (Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.localPosition.x != 0 || Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.localPosition.y != 0 || Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.gameObject.active == false) return;
		
		Globals.sp.zombieEmitterBehavior.Clear(true);
		
		shouldShow = false;
		
		NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelAchievementList.gameObject, true);
		Globals.sp.menuAdminBehavior.TransformPanelAchievementList.localPosition = kTools.sp.GetVector3WithCustomZ(Globals.sp.menuAdminBehavior.positionHidden, Globals.sp.menuAdminBehavior.TransformPanelAchievementList.localPosition.z);
		Globals.sp.menuAdminBehavior.ShowPanel(Globals.sp.menuAdminBehavior.TransformPanelAchievementList, Globals.sp.menuAdminBehavior.positionShown, 0.0f, 1.0f, EaseType.SineOut);
		
		TheAchievementListBehaviour.Show();
		
		NGUITools.SetActive(ButtonBack, false);
		Globals.sp.audioManager.PlayWindowIn();
	}
	
	/// <summary>
	/// Opens the goals panel. Step 10 of the tally also calls this after setting isGameOverFinished
	/// to true, so the tally gate does not block it there.
	/// </summary>
	public void ButtonClickGoals()
	{
		if (clickedPlay) return;

		if (isGameOverFinished == false)	return;
		
		if (Globals.sp.menuAdminBehavior.TransformPanelGoals.gameObject.active == true) return;
		if (Globals.sp.menuAdminBehavior.TransformPanelStoreItems.gameObject.active == true) return;
		if (Globals.sp.menuAdminBehavior.TransformPanelAchievementList.gameObject.active == true) return;
		if (Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.localPosition.x != 0 || Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.localPosition.y != 0 || Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.gameObject.active == false) return;
		
		Globals.sp.zombieEmitterBehavior.Clear(true);
		
		shouldShow = false;
		
		NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelGoals.gameObject, true);
		Globals.sp.menuAdminBehavior.TransformPanelGoals.localPosition = kTools.sp.GetVector3WithCustomZ(Globals.sp.menuAdminBehavior.positionHidden, Globals.sp.menuAdminBehavior.TransformPanelGoals.localPosition.z);
		Globals.sp.menuAdminBehavior.ShowPanel(Globals.sp.menuAdminBehavior.TransformPanelGoals, Globals.sp.menuAdminBehavior.positionShown, 0.0f, 1.0f, EaseType.SineOut);
		
		TheGoalsBehaviour.Show();
		
		NGUITools.SetActive(ButtonBack, false);
		Globals.sp.audioManager.PlayWindowIn();
	}
	
	/// <summary>
	/// On platform types other than Amazon, this only clears the zombie emitter, and Start has
	/// already destroyed the button on those platforms.
	/// </summary>
	public void ButtonClickFriends()
	{
		if (clickedPlay) return;
		
		if (isGameOverFinished == false)	return;
		
		if (Globals.sp.menuAdminBehavior.TransformPanelGoals.gameObject.active == true) return;
		if (Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.localPosition.x != 0 || Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.localPosition.y != 0 || Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.gameObject.active == false) return;
		
		Globals.sp.zombieEmitterBehavior.Clear(true);
		
		if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Amazon)
		{
			GameCircle.showLeaderboardsOverlay();
			return;
		}
	}
	
	/// <summary>
	/// The three equip buttons map to slot indexes 0, 1 and 2.
	/// </summary>
	public void ButtonEquipItem1()
	{
		OpenEquipItem(0);
	}
	public void ButtonEquipItem2()
	{
		OpenEquipItem(1);
	}
	public void ButtonEquipItem3()
	{
		OpenEquipItem(2);
	}
	
	/// <summary>
	/// Logs a "Sent Twitter - Kills" analytics event, on the GooglePlay platform type only.
	/// </summary>
	public void SentTwitter()
	{
		StartCoroutine(CheckForrigeGang());
	}
	
	private IEnumerator CheckForrigeGang()
	{
		// The Result entry is always "Failed".
		string theResult = "Failed";
		
		Dictionary<string, string> theDictionary = new Dictionary<string, string>();
        theDictionary.Add("Result", theResult);
        if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.GooglePlay)
		{
		    FlurryAndroid.logEvent("Sent Twitter - Kills", theDictionary);			
		}
		
		yield return null;
	}
	
	private IEnumerator TwitterScreenshot()
	{	
		yield return null;
	}
	
	/// <summary>
	/// Opens the item-select panel for one slot. It checks fewer panels than the other buttons:
	/// only item-select and goals.
	/// </summary>
	public void OpenEquipItem(int theItem)
	{
		if (clickedPlay)	return;	

		if (isGameOverFinished == false)	return;
		
		if (Globals.sp.menuAdminBehavior.TransformPanelItemsSelect.gameObject.active == true) return;
		if (Globals.sp.menuAdminBehavior.TransformPanelGoals.gameObject.active == true) return;
		if (Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.localPosition.x != 0 || Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.localPosition.y != 0 || Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.gameObject.active == false) return;
		
		NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelItemsSelect.gameObject, true);
		Globals.sp.menuAdminBehavior.TransformPanelItemsSelect.localPosition = kTools.sp.GetVector3WithCustomZ(Globals.sp.menuAdminBehavior.positionHidden, Globals.sp.menuAdminBehavior.TransformPanelItemsSelect.localPosition.z);
		Globals.sp.menuAdminBehavior.ShowPanel(Globals.sp.menuAdminBehavior.TransformPanelItemsSelect, Globals.sp.menuAdminBehavior.positionShown, 0.0f, 1.0f, EaseType.SineOut);
		
		TheItemsSelectBehaviour.Show(theItem);
		
		NGUITools.SetActive(ButtonBack, false);
		Globals.sp.audioManager.PlayWindowIn();
	}
	
	private void PrepareMenuShowing()
	{	
	}
	
	private void PrepareGameOverShowing()
	{		
	}
	
	/// <summary>
	/// The tally advances at most one step per frame.
	/// </summary>
	private void Update()
	{		
		UpdateGameOver();
	}
	
	/// <summary>
	/// Adds coins with a count-up on the coin label.
	/// </summary>
	public void AddExtra(int extra )
	{
		StartCoroutine(AddUpExtra(extra));
	}
	
	/// <summary>
	/// Runs the count-up over one second of real time, so it keeps running when Time.timeScale is
	/// changed. If extra is zero or less, the loop is skipped and the amount is added at once.
	/// </summary>
	private IEnumerator AddUpExtra(int extra)
	{
		float delta = 0.0f;
		
		float bonus = 0;
		
		if (delta < 1)
			delta = 1.0f;
		
		float currentTime = Time.realtimeSinceStartup;
		
		while (bonus < extra)
		{
			// Dividing by 1.0f sets the duration to one second; delta is the fraction of that
			// second that has passed.
			delta = (Time.realtimeSinceStartup - currentTime) / 1.0f;
			bonus = delta * extra;
	
			// The label shows stored coins plus the part counted so far. For example, with extra
			// 500 after 0.5 s it shows coins plus 250, while the stored value changes only after
			// the loop.
			spriteTextPengs.text = (Globals.sp.options.pengs + (int)bonus).ToString("###,###,###0").Trim();
			
			if (bonus >= extra)
			{
				bonus = extra;
				break;
			}
			yield return null;
		}
		
		Globals.sp.options.pengs += extra;
		spriteTextPengs.text = Globals.sp.options.pengs.ToString("###,###,###0").Trim();
	}
	
	/// <summary>
	/// Runs the tally step machine; see the fields for its states.
	/// </summary>
	private void UpdateGameOver()
	{
		timerGameOverMusic.Update();
		// The music timer is stopped once it finishes, whether or not a tally is running.
		if (timerGameOverMusic.IsRunning() && timerGameOverMusic.done)
		{
			timerGameOverMusic.Stop();
		}

		if (countTotals == 0)	return;
			
		// While the rank-up window is up, the tally waits. The remembered play click is dropped so
		// the player sees the window, and every widget on that window is marked changed each
		// frame.
		if (temporarilyStopForNewRank)
		{
			playerClickedPlayBeforeCountingWasDone = false;
			
			UIPanel panel = levelUpBehavior.gameObject.GetComponent<UIPanel>();
			foreach (UIWidget widget in panel.widgets)
			{
				widget.MarkAsChanged();
			}
			
			return;
		}
		
		// Crossing failure is worked out again each frame from the current mode's zombie winner.
		// Steps 5 and 10 use it.
		bool wasCrossingModeFailed = false;
		if (Globals.sp.gameMode == GameMode.Crossing)
		{
			if (Globals.sp.currentGameMode.GetZombieWinner() != null)
			{
				wasCrossingModeFailed = true;
			}
		}
		
		timerGameOver.Update();
		
		// Clear resets countTotals to 0, so the next step has to be set after the call.
		if (countTotals == 1)
		{	
			Clear();
			
			countTotals = 3;
			
			timerGameOverMusic.Start(0.3f);
		}
		else if (countTotals == 3)
		{	
			float t_score = Globals.sp.savegame.currentGameStats.score;
			gameScore = (int)t_score;
			countTotals = 4;
			// The combo bonus is computed once and written back into the current game stats.
			comboBonus = Globals.sp.savegame.currentGameStats.comboBonus = Globals.sp.savegame.currentGameStats.CalculateComboBonus();
		}
		else if (countTotals == 4)
		{
			// The FinalScoreBoost upgrade adds 10 percent per level. Level 0 skips the step and
			// leaves rankBonus at 0 from Clear.
			int rankLevel = Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.FinalScoreBoost);
			if (rankLevel == 0)
			{
				countTotals = 5;
				return;
			}
			
			// For example, a score of 12,345, a combo of 1,000 and level 2 give 13,345 times 0.2,
			// which is 2,669.
			float bonus = (comboBonus + gameScore) * ((rankLevel * 10) / 100.0f);
			
			int bigNumPrecision = 10;
			if (bonus > 0)
			{
				// The integer division drops the units: 2,669 becomes 266, rounding leaves 266,
				// and multiplying gives 2,660.
				bonus = ((int)bonus) / bigNumPrecision;
				bonus = Mathf.RoundToInt(bonus);
				bonus *= bigNumPrecision;
			}
			
			rankBonus = (int)bonus;
			
			countTotals = 5;
		}
		else if (countTotals == 5)
		{
			// A failed crossing shows FAILED and skips totals and score records.
			if (wasCrossingModeFailed)
			{
				spriteTextTotalScore.text = "[888888]" + CrossingModeFailedText;
				countTotals = 6;
				return;
			}
			
			float t_total = gameScore + comboBonus + rankBonus;
			
			float delta = (int)(t_total * (Time.deltaTime * 2.0f));
						
			if (delta < 1.0f)
				delta = 1.0f;
			
			// totalScore takes the whole sum at once, so the check below passes in the same frame
			// and the step ends after one frame.
			totalScore = (int)t_total;
			
			if (totalScore >= t_total)
			{
				totalScore = (int)t_total;
				
				Globals.sp.savegame.currentGameStats.scoreInCurrentMode = totalScore;
			
				// The best score for the mode is raised only when this round beats it strictly,
				// and then the new-record flag is set.
				if (Globals.sp.savegame.allGameStats.scoreInCurrentMode < totalScore)
				{
					Globals.sp.savegame.allGameStats.scoreInCurrentMode = totalScore;
					Globals.sp.adminBehavior.newRecordScore = true;
				}
				
				countTotals = 6;
			}
			
			spriteTextTotalScore.text = totalScore.ToString("###,###,###0").Trim();
			
			if (totalScore == 0)
			{
				spriteTextTotalScore.text = "0";
			}
		}
		else if (countTotals == 6)
		{
			// Counts kills up on screen, adding at least one per frame and clamping to the real
			// count.
			float t_killCount = Globals.sp.savegame.currentGameStats.numZombiesKilled;
			
			float multiply = (t_killCount > 600 ? 2 : 1);
			// After these lines, multiply is 2 below 300 kills and 1 otherwise, or 6 when play was
			// clicked during the tally.
			multiply = (t_killCount < 300 ? 2 : 1);
			
			if (playerClickedPlayBeforeCountingWasDone)
			{
				multiply = 6.0f;
			}
			
			// At about 60 frames per second, 900 kills with a multiplier of 1 add about 15 per
			// frame, roughly one second in total. 200 kills with a multiplier of 2 add 6 per
			// frame.
			float delta = (int)(t_killCount * (Time.deltaTime * multiply));
			
			if (delta < 1.0f)
				delta = 1.0f;
			
			totalsZombiesKilled += (int)delta;
			
			if (totalsZombiesKilled >= t_killCount)
			{
				totalsZombiesKilled = (int)t_killCount;
				
				countTotals = 7;
			}	
			
			spriteTextKillsLabel.text = "[FFFF00]KILLS:";
			spriteTextKills.text = "[FFFFFF]" + totalsZombiesKilled.ToString("###,###0").Trim();
			
			if (totalsZombiesKilled == 0)
			{
				spriteTextKillsLabel.text = "[FFFF00]KILLS:";
				spriteTextKills.text = "[FFFFFF]0";
			}
		}
		else if (countTotals == 7)
		{
			// Coins equal kills, and the DoubleCoins upgrade adds one extra coin per kill above a
			// threshold. For example, 1,200 kills at level 2 give 1,200 + 400 = 1,600.
			newPengs = totalsZombiesKilled;
			if (totalsZombiesKilled != 0)
			{
				if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.DoubleCoins) == 1)
				{
					if (totalsZombiesKilled > 1000)
						newPengs += (totalsZombiesKilled - 1000);
				}
				else if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.DoubleCoins) == 2)
				{
					if (totalsZombiesKilled > 800)
						newPengs += (totalsZombiesKilled - 800);
				}
				else if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.DoubleCoins) == 3)
				{
					if (totalsZombiesKilled > 600)
						newPengs += (totalsZombiesKilled - 600);
				}
				
				countTotals = 8;
			}
			else
			{
				// With no kills, the coin animation steps 8 and 9 are skipped.
				countTotals = 10;
			}
		}
		else if (countTotals == 8)
		{
			// Shorter coin animation when the player is waiting to play.
			if (playerClickedPlayBeforeCountingWasDone)
				timerGameOver.Start(0.3f);
			else
				timerGameOver.Start(0.6f);
			
			countTotals = 9;
		}
		else if (countTotals == 9)
		{
			if (timerGameOver.IsRunning() && timerGameOver.done)
			{
				countTotals = 10;
				return;
			}
			
			// Shows stored coins plus the share of newPengs matching the timer's progress; this
			// shown amount is not yet capped.
			spriteTextPengs.text = (Globals.sp.options.pengs + (newPengs * timerGameOver.GetProgress())).ToString("###,###,###0").Trim();
		}
		else if (countTotals == 10)
		{
			// Caps the coins from one round at 50,000 before they are added to the stored total.
			if (newPengs > 50000)
			{
				newPengs = 50000;
			}
			
			Globals.sp.options.pengs += newPengs;
			spriteTextPengs.text = Globals.sp.options.pengs.ToString("###,###,###0").Trim();
			
			// isGameOverFinished is set before the goals and play calls below, which would
			// otherwise return early.
			isGameOverFinished = true;
			countTotals = 0;
			
			bool checkForTopScore = true;
			
			if (Globals.sp.gameMode == GameMode.Crossing && wasCrossingModeFailed)
			{
				checkForTopScore = false;
			}
			
			// Arcade record for kills in a round with no power-ups; the <= comparison lets a tie
			// write the same value.
			if (Globals.sp.gameMode == GameMode.Normal)
			{
				if (Globals.sp.savegame.currentGameStats.numBonusItemsUsed == 0)
				{
					if (Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups <= totalsZombiesKilled)
					{
						Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRoundNoPowerups = totalsZombiesKilled;
					}
				}
		
			}
			
			
			
			if (checkForTopScore == true)
			{
			/*
			 * Don't reset zombie kills for arcade / wave!
			 */
				
				if (Globals.sp.savegame.allGameStats.zombieKillsInCurrentMode <= totalsZombiesKilled)
				{
					if (Globals.sp.gameMode == GameMode.Crossing)
					{
						Globals.sp.savegame.allGameStats.zombieKillsInCurrentMode = Globals.sp.savegame.currentGameStats.numZombiesKilled;
						Globals.sp.adminBehavior.newRecordZombiesKilled = true;
					}
					
					SpriteKillsNewBest.MakePixelPerfect();
					NGUITools.SetActive(SpriteKillsNewBest.gameObject, true);
					
					Vector3 fromScale = SpriteKillsNewBest.cachedTransform.localScale;
					SpriteKillsNewBest.cachedTransform.localScale = new Vector3(SpriteKillsNewBest.cachedTransform.localScale.x * 1.5f, SpriteKillsNewBest.cachedTransform.localScale.y * 1.5f, SpriteKillsNewBest.cachedTransform.localScale.z);
					Go.to(SpriteKillsNewBest.cachedTransform, 0.25f, new TweenConfig().scale(fromScale).setEaseType(EaseType.CubicIn));
					
					if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Amazon)
					{
						// For Arcade this submits to "grp_arcade_kills".
						GameCircle.submitScore((GetGameModeLeaderBoardsString() + LB_KILLS).Replace(".", "_"), totalsZombiesKilled);
					}
				}
				// Step 5 already raised the stored best to totalScore when the round beat it, so a
				// new record, and also a tie, passes this check.
				if (Globals.sp.savegame.allGameStats.scoreInCurrentMode <= totalScore)
				{
					/* New record score! */
					SpriteScoreNewBest.MakePixelPerfect();
					NGUITools.SetActive(SpriteScoreNewBest.gameObject, true);
					
					Vector3 fromScale = SpriteScoreNewBest.cachedTransform.localScale;
					SpriteScoreNewBest.cachedTransform.localScale = new Vector3(SpriteScoreNewBest.cachedTransform.localScale.x * 1.5f, SpriteScoreNewBest.cachedTransform.localScale.y * 1.5f, SpriteScoreNewBest.cachedTransform.localScale.z);
					Go.to(SpriteScoreNewBest.cachedTransform, 0.25f, new TweenConfig().scale(fromScale).setEaseType(EaseType.CubicIn));
					
					if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Amazon)
					{
						GameCircle.submitScore((GetGameModeLeaderBoardsString() + LB_SCORE).Replace(".", "_"), totalScore);
					}
				}
			}
			
			Globals.sp.adminBehavior.CheckAchievements_AfterGame();
			
			
			string theSendEvent = string.Empty;
			// An unlisted mode leaves the event name empty, giving " Round Finished".
			switch (GetGameMode())
			{
				case GameMode.Normal:
					theSendEvent = "Arcade";
					break;
				case GameMode.Wave:
					theSendEvent = "Wave";
					break;
				case GameMode.Crossing:
					theSendEvent = "Crossing";
					break;
				case GameMode.Slaughter:
					theSendEvent = "Slaughter";
					break;
				default:
					break;
			}
			
			 Dictionary<string, string> theDictionary = new Dictionary<string, string>();
			
			// Buckets the values before logging: 137 kills becomes 130, 1,234 becomes 1,200, the
			// score is floored to thousands and the time to tens of seconds.
			int theTempKills = totalsZombiesKilled;
	        if (theTempKills < 200)
			{
				theTempKills = (totalsZombiesKilled / 10) * 10;
			}
			else
			{
				theTempKills = (totalsZombiesKilled / 100) * 100;
			}
	        
	        theDictionary.Add("Kills", theTempKills.ToString () );
	        theDictionary.Add("Score", ((totalScore / 1000) * 1000).ToString() );
	        theDictionary.Add("Time", (((int)Globals.sp.currentGameMode.levelTimer.GetSeconds() / 10) * 10).ToString () );
	        theDictionary.Add("Power-Ups Used", Globals.sp.savegame.currentGameStats.numBonusItemsUsed.ToString () );
			
	        if (GetGameMode() == GameMode.Wave)
	        {
				theDictionary.Add("Reached Round", Globals.sp.currentGameMode.GetCurrentRound().ToString() );
	        }
			
	        if (GetGameMode() == GameMode.Crossing)
	        {
				// Logged as "True" or "False" from bool.ToString.
				theDictionary.Add("Completed Crossing", (wasCrossingModeFailed == true) ? false.ToString() : true.ToString() );
	        }
			
	        if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.GooglePlay)
			{
			    FlurryAndroid.logEvent(theSendEvent + " Round Finished", theDictionary);
			}
			
			bool showGoalsScreen = false;
			
			// Completed goals take precedence: the goals panel opens, and both the shop message
			// and the replayed play click are skipped.
			Globals.sp.savegame.playerGoalLevel.CheckCompletedGoals();
			if (Globals.sp.savegame.playerGoalLevel.HaveCompletedAnyCurrentGoals())
			{
				showGoalsScreen = true;
				ButtonClickGoals();
			}
			
			if (showGoalsScreen == false)
			{
				// A one-time shop nudge in Normal or Wave once the player holds at least 2,000
				// coins. visitedShop is saved so it never shows again, and the remembered play
				// click is dropped so the box stays up.
				if (Globals.sp.options.visitedShop == false && Globals.sp.options.pengs >= 2000)
				{
					if (Globals.sp.gameMode == GameMode.Normal || Globals.sp.gameMode == GameMode.Wave)
					{
						ShowMessageBox();
						Globals.sp.options.visitedShop = true;
						Globals.sp.options.Save();
						playerClickedPlayBeforeCountingWasDone = false;
					}
				}
			}
			// Asks for a rating after a round of 150 or more kills, only when the player is not
			// waiting to play and only on the listed platform types.
			if (totalsZombiesKilled >= 150)
			{
				if (playerClickedPlayBeforeCountingWasDone == false)
				{
					if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Amazon				||
						NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.GooglePlay				||
						NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.iPad					||
						NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.IOS_MEGADEATH_JALVAZO)
					{
						NorvitiaNetwork.Instance.AskRate();
					}
				}
			}
	        
			// Saved after every record and the coins were updated above.
			Globals.sp.savegame.Save();
			
			if (showGoalsScreen == false)
			{
				// Replays the remembered click. isGameOverFinished is now true, so
				// ButtonClickPlayGame gets past its tally gate.
				if (playerClickedPlayBeforeCountingWasDone)
				{
					playerClickedPlayBeforeCountingWasDone = false;
					ButtonClickPlayGame();
				}
			}
		}
	}
	
	/// <summary>
	/// Resumes the held tally, empties the rank bar and moves the level-up window to y 5000.
	/// </summary>
	public void LevelUpWindowFinished()
	{
		temporarilyStopForNewRank = false;
		
		barRank.sliderValue = 0;
		
		levelUpBehavior.trans.localPosition = new Vector3(0, 5000, levelUpBehavior.trans.localPosition.z);

		// Invoke finds the method by its name, so renaming DeactivateLevelUpWindow would break
		// this delay.
		Invoke("DeactivateLevelUpWindow", 0.25f);
	}
	
	private void DeactivateLevelUpWindow()
	{
		// The abort flag is used up by a single call.
		if (abortHidingLevelUpWindow)
		{
			abortHidingLevelUpWindow = false;
			return;
		}
		
		levelUpBehavior.gameObject.SetActiveRecursively(false);
		
		spriteBlackBackground.transform.localPosition = new Vector3(0, 5000, spriteBlackBackground.transform.localPosition.z);
		abortHidingLevelUpWindow = false;
	}
	
	/// <summary>
	/// Clear runs first, so the labels set below override its defaults.
	/// </summary>
	public void Show(GameMode selectedGameMode, bool isGameOver = false, float delay = 0)
	{
		Clear();
		
		itsGameOver = isGameOver;
		gameMode = selectedGameMode;
				
		NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.gameObject, true);
		Globals.sp.menuAdminBehavior.ShowPanel(Globals.sp.menuAdminBehavior.TransformPanelPlayScreen, Globals.sp.menuAdminBehavior.positionShown, 0.0f, 1.0f, EaseType.SineOut);
		
		switch (Globals.sp.adminBehavior.gameState)
		{			
			case AdminBehavior.GameState.Menu:
				PrepareMenuShowing();
				break;
				
			case AdminBehavior.GameState.Gameplay:		
				PrepareGameOverShowing();
				break;
		}
		
		bool crossingWon = false;
		
		if (itsGameOver)
		{
			// Blocks most buttons until step 10 of the tally sets this back to true.
			isGameOverFinished = false;
			spriteTextTotalScoreLabel.text = "SCORE:";
			
			spriteTextKillsLabel.text = "[FFFF00]KILLS:";
			spriteTextKills.text = "[FFFFFF]0";
			ButtonPlayLabel.text = "PLAY AGAIN";
			
			// As in Clear, this check reads the global mode. A crossing round without a zombie
			// winner counts as won and shows the win label.
			if (Globals.sp.gameMode == GameMode.Crossing)
			{
				if (Globals.sp.currentGameMode.GetZombieWinner() != null)
				{
					spriteTextTotalScore.text = "[888888]" + CrossingModeFailedText;
				}
				else
				{
					crossingWon = true;
				}
			}
		}
		else
		{
			// Menu view: shows the stored best score and best kills for the selected mode instead
			// of a tally.
			isGameOverFinished = true;
			spriteTextTotalScoreLabel.text = "HIGHSCORE:";
			
			spriteTextKillsLabel.text = "[FFFF00]TOP KILLS:";
			spriteTextKills.text = "[FFFFFF]";
			ButtonPlayLabel.text = "PLAY";
						
			switch (selectedGameMode)
			{
				case GameMode.Normal:
					spriteTextTotalScore.text = Globals.sp.savegame.allGameStats.arcadeModeScoreInOneGame.ToString("###,###,###0").Trim();
					spriteTextKills.text = Globals.sp.savegame.allGameStats.arcadeModeZombiesKilledInOneRound.ToString("###,###,###0").Trim();
					break;
				case GameMode.Wave:
					spriteTextTotalScore.text = Globals.sp.savegame.allGameStats.waveModeScoreInOneGame.ToString("###,###,###0").Trim();
					spriteTextKills.text = Globals.sp.savegame.allGameStats.waveModeZombiesKilledInOneRound.ToString("###,###,###0").Trim();
					break;
				case GameMode.Crossing:
					spriteTextTotalScore.text = Globals.sp.savegame.allGameStats.crossingModeScoreInOneGame.ToString("###,###,###0").Trim();
					spriteTextKills.text = Globals.sp.savegame.allGameStats.crossingModeZombiesKilledInOneRound.ToString("###,###,###0").Trim();
					break;
				case GameMode.Slaughter:
					spriteTextTotalScore.text = Globals.sp.savegame.allGameStats.slaughterModeScoreInOneGame.ToString("###,###,###0").Trim();
					spriteTextKills.text = Globals.sp.savegame.allGameStats.slaughterModeZombiesKilledInOneRound.ToString("###,###,###0").Trim();
					break;
			}
		}

		
		// The store button is scaled to show only in Normal and Wave.
		if (gameMode == GameMode.Normal || gameMode == GameMode.Wave)
		{
			transformStoreButton.localScale = Vector3.one;
		}
		else
		{
			transformStoreButton.localScale = Vector3.zero;
		}
		
		if (crossingWon)
		{
			labelCrossingYouWon.transform.localScale = new Vector3(50, 50, 1);
		}
		else
		{
			labelCrossingYouWon.transform.localScale = new Vector3(0, 0, 1);
		}
		
		UpdateSelectedItems();
		
		// Both new-best badges are hidden and set to zero scale until step 10 decides whether to
		// show them.
		NGUITools.SetActive(SpriteScoreNewBest.gameObject, false);
		NGUITools.SetActive(SpriteKillsNewBest.gameObject, false);
		
		SpriteScoreNewBest.cachedTransform.localScale = Vector3.zero;
		SpriteKillsNewBest.cachedTransform.localScale = Vector3.zero;
		
		Globals.sp.audioManager.PlayWindowIn();
		
		if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Ouya)
		{
			OuyaBehaviour.State = OuyaBehaviour.STATE.PLAYSCREEN;
		}
	}
	
	public string GetRandomTip()
	{
		// GetUpperBound(0) is the last index, 8 for TIPS, and it is passed as the upper limit.
		return TIPS[kTools.sp.Random(0, TIPS.GetUpperBound(0))];
	}
	
	public string GetRandomTweetSuffix()
	{
		return TWEET_SUFFIX[kTools.sp.Random(0, TWEET_SUFFIX.GetUpperBound(0))];
	}
	
	/// <summary>
	/// Refreshes the coin label and the equipment slots. Crossing and Slaughter hide all slot UI.
	/// </summary>
	public void UpdateSelectedItems()
	{
		HideMessageBox();
		
		spriteTextPengs.text = Globals.sp.options.pengs.ToString("###,###,###0").Trim();
		
		if (gameMode == GameMode.Crossing || gameMode == GameMode.Slaughter)
		{
			NGUITools.SetActive(ButtonItem1, false);
			NGUITools.SetActive(SpriteSlot1.gameObject, false);
			NGUITools.SetActive(ButtonItem2, false);
			NGUITools.SetActive(SpriteSlot2.gameObject, false);
			NGUITools.SetActive(ButtonItem3, false);
			NGUITools.SetActive(SpriteSlot3.gameObject, false);
			NGUITools.SetActive(LabelItems.gameObject, false);
		
			return;
		}
		
		// A selected equipment type that the manager no longer returns is cleared from the
		// selection, and its slot sprite is hidden.
		Equipment.Type selected = Globals.sp.savegame.addonManager.selectionManager.selected[0];
		if (selected != Equipment.Type.None)
		{
			Equipment t_equipment = Globals.sp.savegame.addonManager.GetEquipment(selected);
			if (t_equipment == null)
			{
				Globals.sp.savegame.addonManager.SelectEquipment(0, Equipment.Type.None);
				
				SpriteSlot1.transform.localScale = Vector3.zero;
			}
			else
			{			
				SpriteSlot1.spriteName = t_equipment.spriteName;
				SpriteSlot1.MakePixelPerfect();
			}
		}	
		else
		{
			SpriteSlot1.transform.localScale = Vector3.zero;
		}
		
		selected = Globals.sp.savegame.addonManager.selectionManager.selected[1];
		if (selected != Equipment.Type.None)
		{
			Equipment t_equipment = Globals.sp.savegame.addonManager.GetEquipment(selected);
			if (t_equipment == null)
			{
				Globals.sp.savegame.addonManager.SelectEquipment(1, Equipment.Type.None);
				SpriteSlot2.transform.localScale = Vector3.zero;
			}
			else
			{			
				SpriteSlot2.spriteName = t_equipment.spriteName;
				SpriteSlot2.MakePixelPerfect();
			}
		}
		else
		{
			SpriteSlot2.transform.localScale = Vector3.zero;
		}
		
		// With the EquipmentSlot upgrade, three slots sit at x -102, 12 and 126, 114 apart. At
		// level 0, two slots sit at -88 and 108.
		if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.EquipmentSlot) >= 1)
		{
			selected = Globals.sp.savegame.addonManager.selectionManager.selected[2];
			if (selected != Equipment.Type.None)
			{
				Equipment t_equipment = Globals.sp.savegame.addonManager.GetEquipment(selected);
				if (t_equipment == null)
				{
					Globals.sp.savegame.addonManager.SelectEquipment(2, Equipment.Type.None);
					SpriteSlot3.transform.localScale = Vector3.zero;
				}
				else
				{		
					SpriteSlot3.spriteName = t_equipment.spriteName;
					SpriteSlot3.MakePixelPerfect();
				}
			}
			else
			{
				SpriteSlot3.transform.localScale = Vector3.zero;
			}
			
			LabelItems.text = "EQUIPPED ITEMS:";
			
			NGUITools.SetActive(ButtonItem1, true);
			NGUITools.SetActive(SpriteSlot1.gameObject, true);
			NGUITools.SetActive(ButtonItem2, true);
			NGUITools.SetActive(SpriteSlot2.gameObject, true);
			NGUITools.SetActive(ButtonItem3, true);
			NGUITools.SetActive(SpriteSlot3.gameObject, true);
			
			ButtonItem1.transform.localPosition = new Vector3(-102, ButtonItem1.transform.localPosition.y, ButtonItem1.transform.localPosition.z);
			SpriteSlot1.gameObject.transform.localPosition = new Vector3(-102, SpriteSlot1.gameObject.transform.localPosition.y, SpriteSlot1.gameObject.transform.localPosition.z);
			ButtonItem2.transform.localPosition = new Vector3(12, ButtonItem2.transform.localPosition.y, ButtonItem2.transform.localPosition.z);
			SpriteSlot2.gameObject.transform.localPosition = new Vector3(12, SpriteSlot2.gameObject.transform.localPosition.y, SpriteSlot2.gameObject.transform.localPosition.z);
			ButtonItem3.transform.localPosition = new Vector3(126, ButtonItem3.transform.localPosition.y, ButtonItem3.transform.localPosition.z);
			SpriteSlot3.gameObject.transform.localPosition = new Vector3(126, SpriteSlot3.gameObject.transform.localPosition.y, SpriteSlot3.gameObject.transform.localPosition.z);
			
		}
		else if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.EquipmentSlot) == 0)
		{
			LabelItems.text = "EQUIPPED ITEMS:";
			
			NGUITools.SetActive(ButtonItem1, true);
			NGUITools.SetActive(SpriteSlot1.gameObject, true);
			NGUITools.SetActive(ButtonItem2, true);
			NGUITools.SetActive(SpriteSlot2.gameObject, true);
			NGUITools.SetActive(ButtonItem3, false);
			NGUITools.SetActive(SpriteSlot3.gameObject, false);
			
			ButtonItem1.transform.localPosition = new Vector3(-88, ButtonItem1.transform.localPosition.y, ButtonItem1.transform.localPosition.z);
			SpriteSlot1.gameObject.transform.localPosition = new Vector3(-88, SpriteSlot1.gameObject.transform.localPosition.y, SpriteSlot1.gameObject.transform.localPosition.z);
			ButtonItem2.transform.localPosition = new Vector3(108, ButtonItem2.transform.localPosition.y, ButtonItem2.transform.localPosition.z);
			SpriteSlot2.gameObject.transform.localPosition = new Vector3(108, SpriteSlot2.gameObject.transform.localPosition.y, SpriteSlot2.gameObject.transform.localPosition.z);
		}
	}
	
	/// <summary>
	/// Maps 0 to 3 onto Normal, Wave, Crossing and Slaughter, and any other value to Normal. It
	/// always shows the menu view, not game over.
	/// </summary>
	public void Show(int selectedGameMode, float delay)
	{
		switch (selectedGameMode)
		{
			case 0:
				Show(GameMode.Normal, false, delay);
				break;
			case 1:
				Show(GameMode.Wave, false, delay);
				break;
			case 2:
				Show(GameMode.Crossing, false, delay);
				break;
			case 3:
				Show(GameMode.Slaughter, false, delay);
				break;
			default:
				Show(GameMode.Normal, false, delay);
				break;
		}
	}
	
	public void Hide()
	{
		// Closes over 0.5 s; what follows is decided in OnHideFinished by clickedPlay.
		Globals.sp.menuAdminBehavior.ClosePanel(Globals.sp.menuAdminBehavior.TransformPanelPlayScreen, Globals.sp.menuAdminBehavior.positionHidden, 0.0f, 0.50f, EaseType.SineIn);
	}
	
	public void OnShowFinished()
	{		
		if (itsGameOver)
		{			
			// Arms the tally only for game over, so counting starts after the panel is in place.
			countTotals = 1;
		}
		shouldShow = false;
	}
	
	public void OnHideFinished()
	{
		if (clickedPlay)
		{
			// The global mode is taken from this screen before gameplay starts.
			Globals.sp.menuAdminBehavior.TransformPanelGame.localPosition = Globals.sp.menuAdminBehavior.positionShown;
					
			Globals.sp.gameMode = gameMode;
			
			if (itsGameOver)
			{
				Globals.sp.audioManager.StopGameOverMusic();
				if (Globals.sp.gamePaused)
				{
					Globals.sp.UnPauseGame(false);
				}
				
				Globals.sp.adminBehavior.RestartGame();
				
				// Clear after the restart also resets clickedPlay, ready for the next showing.
				Clear();
			}
			Globals.sp.adminBehavior.SetGameState(AdminBehavior.GameState.StartGameplay);
		}
		else
		{
			Globals.sp.audioManager.StopGameOverMusic();
			// Not a play click, so the current game is aborted and the game-over music stopped.
			Globals.sp.adminBehavior.AbortCurrentGame(false);
		}
		
		// The panel is deactivated in both branches.
		NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.gameObject, false);
	}
	
	public void ButtonMessageBoxOK()
	{
		HideMessageBox();
	}
	
	public void ButtonMessageBoxShop()
	{
		HideMessageBox();
		// Closes the box, then opens the store, which is subject to all of the store button's
		// gates.
		ButtonClickStore();
	}
}
