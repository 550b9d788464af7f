/*
 * Each test launches a Game on a save string, walks the menus with Game's commands, and checks the
 * screen text (Game.Number) and the PlayerPrefs file (Game.Saved). Some tests write a round's
 * figures straight into Globals.sp while the round runs, after StartRound's intro wait, so the
 * tally reads them when the zombies win. The using blocks matter: Dispose resets the engine's and
 * the game's static state, and tests run one at a time.
 */
using System.Linq;
using Norvitia;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's rules, where they branch. A round's score or kills that play cannot reach
/// in a test's time are set on the game's own statistics while the round runs.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// With level 0 and combo 0 the total is the raw score, so neither bonus applies.
	/// </summary>
	[Theory]
	[InlineData(0, 0, 12345)]
	[InlineData(2, 3, 14835)]	// a run of 3 kills adds 20; +20 % of 12,365 is 2,473, floored to tens: 2,470
	public void TallyAddsTheComboBonusAndTheFinalScoreBoost(int level, int combo, int total)
	{
		using (Game g = new Game(Game.Played + "s.u.finalscoreboost=" + level))
		{
			g.ToPlayScreen();
			g.StartRound();
			Globals.sp.savegame.currentGameStats.score = 12345;
			Globals.sp.savegame.currentGameStats.CountCombo(combo);
			string tally = g.WaitForTally();
			Assert.Equal(total, Game.Number(tally, "spriteTextTotalScore"));
			// The saved best arcade score is the tallied total with bonus and boost, not the raw
			// score.
			Assert.Equal(total.ToString(), g.Saved("s.a.arcadeModeScoreInOneGame"));
		}
	}

	[Theory]
	[InlineData(1, 1100, 1200)]		// one more coin a kill over 1,000
	[InlineData(2, 900, 1000)]		// over 800
	[InlineData(3, 700, 800)]		// over 600
	[InlineData(0, 60000, 50000)]	// at most 50,000 coins a round
	public void TallyPaysCoinsByTheDoubleCoinsLevel(int level, int kills, int coins)
	{
		// The wallet starts at 5 coins, so the tally must add the round's coins to the balance,
		// not replace it.
		using (Game g = new Game(Game.Played + "o.pengs=5 s.u.doublecoins=" + level))
		{
			g.ToPlayScreen();
			g.StartRound();
			Globals.sp.savegame.currentGameStats.numZombiesKilled = kills;
			string tally = g.WaitForTally();
			// Kills are shown as set even in the 60,000 row; only the coins are capped.
			Assert.Equal(kills, Game.Number(tally, "spriteTextKills"));
			Assert.Equal(5 + coins, Game.Number(tally, "spriteTextPengs"));
			Assert.Equal((5 + coins).ToString(), g.Saved("o.pengs"));
		}
	}

	[Theory]
	[InlineData(7, 2, 8000 + 1000)]		// skips round 1; a passed round 2 pays 1,000
	[InlineData(8, 4, 45000 + 2000)]	// skips rounds 1 to 3; a passed round 4 pays 2,000
	public void WaveBoostsAndThePassedRoundsBonus(int boost, int round, int score)
	{
		// The extra round passes the boosted game's first round with no kills; the next one fails.
		using (Game g = new Game(Game.Played + "s.e.onemoreround=1 s.slot0=9 s.e.waveboost1=1 s.e.waveboost2=1 s.slot1=" + boost))
		{
			// Mode 1 is Wave.
			g.ToPlayScreen(1);
			g.Do("call PlayScreen ButtonClickPlayGame");
			// The first heading already names the boosted round, so the skipped rounds never play.
			g.WaitFor("ROUND " + round, 10);
			// A no-kill wave round can take minutes of game time to end, hence the 300-second
			// limit.
			Assert.Contains("labelRoundOverHeading: ROUND " + round + " OVER!", g.WaitFor("== RoundOver", 300));
			string tally = g.WaitForTally();
			Assert.Equal(score, Game.Number(tally, "spriteTextTotalScore"));
			// The highest wave round saved is the boosted round, the one the extra round let the
			// player pass.
			Assert.Equal(round.ToString(), g.Saved("s.a.waveModeHighestRound"));
			// The run must not have logged any engine error.
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void APerfectRoundPaysItsBonusAndShowsItsBadgeInALaterGame()
	{
		using (Game g = new Game(Game.Played + "s.e.onemoreround=1 s.slot0=9"))
		{
			// A first game left before any round is summed up.
			g.ToPlayScreen(1);
			// After Quit the mode screen is back; Clicked returns to the play screen for the
			// second game.
			g.Do("call PlayScreen ButtonClickPlayGame", "wait 1", "call Game ButtonClickPause", "call Game ButtonClickQuit", "wait 1.5", "call SelectMode Clicked", "wait 1.5");
			g.Do("call PlayScreen ButtonClickPlayGame");
			// The zombie count appears once the wave is under way, so the kills below land in a
			// running round.
			g.WaitFor("zombies: ", 15);
			// Every zombie of the wave counts as killed; the extra round lets them reach the prize.
			for (int i = 0; i < 30; i++) Globals.sp.currentGameMode.RegisterKill();
			// The score before the perfect bonus, read from the round-over screen.
			int score = Game.Number(g.WaitFor("== RoundOver", 90), "labelScore");
			// 30 of 30 kills is what makes the round perfect.
			g.WaitFor("spriteTextNumKills: 30 / 30", 5);
			g.Do("wait 1");
			// The badge's scale tween has finished at 1 (to two decimals) a second later.
			Assert.Equal(1f, Globals.sp.menuAdminBehavior.spritePerfect.transform.localScale.x, 2);
			// The next round starts from the previous score plus 5,000.
			Assert.Equal(score + 5000, Game.Number(g.WaitFor("ROUND 2", 10), "labelScore"));
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void NoPowerUpBeforeTwoArcadeGames()
	{
		// One arcade game already played makes this the second; slot0=1 equips the start-up
		// power-up, of which two are owned.
		using (Game g = new Game(Game.Played + "s.a.numArcadeGamesPlayed=1 s.e.startuppowerup=2 s.slot0=1"))
		{
			g.ToPlayScreen();
			Assert.DoesNotContain("[power-up]", g.StartRound());
			// The round uses the item up all the same.
			g.WaitForTally();
			// The count drops from 2 to 1 although no power-up was shown.
			Assert.Equal("1", g.Saved("s.e.startuppowerup"));
			// The round still counts as an arcade game played.
			Assert.Equal("2", g.Saved("s.a.numArcadeGamesPlayed"));
		}
	}

	[Fact]
	public void GoalsMoveOnOneAtATimeAndKeepWhatIsDone()
	{
		// 250 arcade kills reach ZKA_01 (list 1's first goal) and ZKA_02 (its fifth); 100 wave kills
		// reach ZKW_01 (its second).
		using (Game g = new Game("s.a.arcadeModeZombiesKilledInOneRound=250 s.a.waveModeZombiesKilledInOneRound=100"))
		{
			g.ToPlayScreen();
			// Opening the goals screen is what checks and advances the goals.
			string goals = g.Do("call PlayScreen ButtonClickGoals", "wait 1.5", "show");
			Assert.Contains("LabelsGoalDescription0: GET 100 KILLS IN ARCADE MODE!", goals);
			Assert.Contains("LabelsGoalProgress0: COMPLETED!", goals);
			Assert.Contains("LabelsGoalProgress1: PROGRESS: 0 / 25,000", goals);
			// List 1 moves on by one goal only, although its fifth goal is reached too.
			Assert.Equal("1", g.Saved("s.g.Index1"));
			Assert.Equal("1", g.Saved("s.g.Progress"));
			// ZKA_02 is recorded as done now, so it stays done when list 1 gets to it.
			Assert.Equal("1", g.Saved("s.g.ZKA_02"));
			Assert.Equal("0", g.Saved("s.g.ZKA_03"));

			g.Do("call Goals ButtonBack", "wait 1");
			// The same save again; the next visit moves list 1 on by one more goal.
			g.Relaunch();
			g.ToPlayScreen();
			goals = g.Do("call PlayScreen ButtonClickGoals", "wait 1.5", "show");
			Assert.Contains("LabelsGoalDescription0: GET 100 KILLS IN WAVE MODE!", goals);
			Assert.Contains("LabelsGoalProgress0: COMPLETED!", goals);
			Assert.Equal("2", g.Saved("s.g.Index1"));
			Assert.Equal("2", g.Saved("s.g.Progress"));
			// List 3 has not moved.
			Assert.Equal("0", g.Saved("s.g.Index3"));
		}
	}

	[Fact]
	public void AchievementsLoadSortAndReset()
	{
		// POWER PLAYER is 90 % done, FATSO FIGHTER 50 %, TRAIN WRECK obtained in an earlier game.
		using (Game g = new Game("ach.grp.ach.trainwreck=1 s.a.numBonusItemsUsed=90 s.a.numFatsosKilled=125"))
		{
			g.ToPlayScreen();
			// Thirteen characters strip the "  LabelName: " prefix.
			string[] names = g.Do("call PlayScreen ButtonClickAchievements", "wait 1.5", "show").Split('\n').Where(l => l.StartsWith("  LabelName: ")).Select(l => l.Substring(13)).ToArray();
			// Goals in progress come first, the most done first; obtained ones go last.
			Assert.Equal(new[] { "POWER PLAYER", "FATSO FIGHTER", "FIRE STARTER", "SHIELD BREAKER", "ARCADE ROOKIE" }, names.Take(5));
			Assert.Equal("TRAIN WRECK", names.Last());
			Assert.Equal(16, names.Length);

			// Back to the main menu, where Options is.
			g.Do("call AchievementList ButtonBack", "wait 1", "call PlayScreen ButtonClickExitToMenu", "wait 1.5", "call Buttons ClickBack", "wait 1.5");
			g.Do("call Buttons ClickOptions", "wait 1.5", "call Options ClickedResetStats", "call Options ButtonMessageBoxYes");
			// Resetting writes zeros rather than removing the keys.
			Assert.Equal("0", g.Saved("ach.grp.ach.trainwreck"));
			Assert.Equal("0", g.Saved("s.a.numBonusItemsUsed"));
			g.Relaunch();
			g.ToPlayScreen();
			names = g.Do("call PlayScreen ButtonClickAchievements", "wait 1.5", "show").Split('\n').Where(l => l.StartsWith("  LabelName: ")).Select(l => l.Substring(13)).ToArray();
			// With nothing obtained or in progress, TRAIN WRECK goes to the front.
			Assert.Equal("TRAIN WRECK", names.First());
			Assert.Equal("SHOPAHOLIC", names.Last());
		}
	}

	[Theory]
	[InlineData(0, "0")]	// both slots taken: bought, not equipped
	[InlineData(1, "1")]	// the extra slot takes it
	public void ABoughtItemGoesIntoTheFirstFreeSlot(int extraSlot, string slot2)
	{
		// 600 coins; slots 0 and 1 hold items 2 and 3, so only the third slot can be free.
		using (Game g = new Game("o.pengs=600 s.e.fastertrains=1 s.e.zbomb=1 s.slot0=2 s.slot1=3 s.u.equipmentslot=" + extraSlot))
		{
			g.ToPlayScreen();
			g.Do("call PlayScreen ButtonClickStore", "wait 1.5", "call Item-001 ButtonClick", "call StoreItems ButtonMessageBoxYes");
			Assert.Equal("1", g.Saved("s.e.startuppowerup"));
			// 600 - 500: the item cost 500 coins.
			Assert.Equal("100", g.Saved("o.pengs"));
			Assert.Equal("2", g.Saved("s.slot0"));
			Assert.Equal("3", g.Saved("s.slot1"));
			// "0" means slot 2 stays empty when the extra slot is not bought.
			Assert.Equal(slot2, g.Saved("s.slot2"));
		}
	}

	[Fact]
	public void AnUpgradeIsBoughtLevelByLevelUntilMaxed()
	{
		using (Game g = new Game("o.pengs=10500 s.u.finalscoreboost=2 s.u.equipmentslot=1"))
		{
			g.ToPlayScreen();
			string store = g.Do("call PlayScreen ButtonClickStore", "wait 1.5", "show");
			// At level 2 the store offers level 3 at 10,000.
			Assert.Contains("[+30% FINAL SCORE. 10,000] call Item-016 ButtonClick", store);
			Assert.Contains("[THREE EQUIPMENT SLOTS UNLOCKED. PURCHASED] call Item-017 ButtonClick", store);
			Assert.Contains("[THE SCORE POWER-UP GIVES 3X SCORE INSTEAD OF DOUBLE. 2,000] call Item-018 ButtonClick", store);
			// A maxed upgrade takes no taps.
			Assert.DoesNotContain("LabelMessage", g.Do("call Item-017 ButtonClick", "show"));

			// A tap on an affordable level asks for confirmation with the price.
			Assert.Contains("FOR 10,000 COINS?", g.Do("call Item-016 ButtonClick", "show"));
			store = g.Do("call StoreItems ButtonMessageBoxYes", "wait 0.5", "show");
			Assert.Contains("[+30% FINAL SCORE. PURCHASED] call Item-016 ButtonClick", store);
			// 10,500 - 10,000 = 500 left.
			Assert.Contains("LabelPengs: 500", store);
			Assert.Equal("3", g.Saved("s.u.finalscoreboost"));
			Assert.Equal("10000", g.Saved("s.a.spent"));
			// Now maxed, it opens no dialog and takes no coins.
			Assert.DoesNotContain("LabelMessage", g.Do("call Item-016 ButtonClick", "show"));
			Assert.Equal("500", g.Saved("o.pengs"));
		}
	}

	[Fact]
	public void TheSaveAndTheOptionsComeBackAsTheyWere()
	{
		// Every value the game keeps, none that the way to the save below changes.
		string save = "o.pengs=4321 o.musicVolume=0.25 o.soundVolume=0.75 o.bloodType=2 o.showBloodSplats=0 o.allowAutoGfxChange=0 o.firstLaunch=0 o.showAskRate=0 o.askRateCount=3 o.visitedShop=1 "
			+ "o.shownMainTutorial=1 o.shownTutorialRails=1 o.shownTutorialPowerup=0 o.shownTutorialDied=1 ach.grp.ach.comboking=1 "
			+ string.Join(" ", new[] { "arcadeModeScoreInOneGame", "arcadeModeZombiesKilledInOneRound", "arcadeModeZombiesKilledInOneRoundNoPowerups", "waveModeScoreInOneGame",
				"waveModeZombiesKilledInOneRound", "crossingModeScoreInOneGame", "crossingModeZombiesKilledInOneRound", "slaughterModeScoreInOneGame",
				"slaughterModeZombiesKilledInOneRound", "numArcadeGamesPlayed", "numWaveGamesPlayed", "numBonusItemsUsed", "numTrainCrashes", "numFatsosKilled",
				"numShieldZombiesKilled", "numZombiesKilledByBurning", "spent" }.Select((k, i) => "s.a." + k + "=" + (i + 2)))
			+ " s.a.waveModeHighestRound=1 s.a.slaughterModeLongestCombo=3 s.a.crossingModeHasBeaten=1 s.a.hasBoughtFastertrains=1 s.a.hasBoughtStartupPowerup=0 s.a.hasBoughtZombieBomb=1 "
			+ string.Join(" ", new[] { "startuppowerup", "fastertrains", "zbomb", "killboost1", "killboost2", "killsbonus250", "waveboost1", "waveboost2", "onemoreround" }.Select((k, i) => "s.e." + k + "=" + (i + 1)))
			+ " s.u.morebonutitems=1 s.u.slowmotion=2 s.u.firetrain=3 s.u.massdeath=1 s.u.doublecoins=2 s.u.finalscoreboost=3 s.u.equipmentslot=1 s.slot0=9 s.slot1=5 s.slot2=6 "
			+ "s.g.Level=4 s.g.Progress=1 s.g.Index1=3 s.g.Index2=2 s.g.Index3=5 s.g.SPA_01=1 s.g.CRT_01=1";
		using (Game g = new Game(save))
		{
			// Choosing the item of a slot saves everything; the item stays.
			g.ToPlayScreen();
			// Leaving the item select screen writes the whole save.
			g.Do("call PlayScreen ButtonEquipItem1", "wait 1.5", "call ItemsSelect ButtonClickBack", "wait 1");
			// Values are compared as text, so a float such as 0.25 must be written back in the
			// same form it was read.
			foreach (string entry in save.Split(' '))
			{
				string[] kv = entry.Split('=');
				// A failure names the key and what was saved for it.
				Assert.True(kv[1] == g.Saved(kv[0]), kv[0] + " saved as " + g.Saved(kv[0]));
			}
		}
	}
}
