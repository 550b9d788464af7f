/*
 * Plays the whole game through text commands and checks what it prints and what it saves. Each
 * test builds a Game, which writes its save string into a fresh PlayerPrefs file, launches the
 * scene and waits for the title. The test then sends commands through Do, reads the screen dump
 * that "show" prints, pulls numbers out with Game.Number and reads the prefs file back with Saved.
 * Engine and game state are static, so each Game is disposed by its using block before the next is
 * built. Statics that the launch itself reads, such as EngineHost.frameRate or an environment
 * variable, are set before the Game is constructed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Norvitia;
using UnityEngine;
using Xunit;

/// <summary>
/// The game played through the example's scene and commands, one test for each thing it does.
/// </summary>
public class PlayTests
{
	[Fact]
	public void BootShowsTheTitle()
	{
		using (Game g = new Game())
		{
			string screen = g.Screen();
			// Do returns every line printed from the first command on, and the command itself is
			// printed first as "> show", so the title heading must come right after that echo.
			Assert.StartsWith("> show\n== TitleScreen", screen);
			foreach (string button in new[] { "[PLAY] call Buttons ClickPlay", "[OPTIONS] call Buttons ClickOptions", "[HELP] call Buttons ClickHelp", "[MORE GAMES] call Buttons ClickMoreGames", "[FACEBOOK] call Buttons ClickFacebookLink" })
			{
				Assert.Contains(button, screen);
			}
			// Each test requires EngineHost.errorCount to be zero at least once, so an error the
			// engine counted fails the test even when the screen looked right.
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void TitleMenuButtonsAndKeys()
	{
		using (Game g = new Game())
		{
			string help = g.Do("call Buttons ClickHelp", "wait 1.5", "show");
			Assert.Contains("== Help\n  [BACK] call Buttons ClickHelpBack", help);
			Assert.DoesNotContain("== TitleScreen", help);
			// Escape on the help page leads back to the title within the 1.5 s wait.
			Assert.Contains("== TitleScreen", g.Do("key Escape", "wait 1.5", "show"));
			Assert.Contains("ChartBoost: more apps page", g.Do("call Buttons ClickMoreGames"));
			Assert.Contains("OpenURL http://social.example/game-page", g.Do("call Buttons ClickFacebookLink"));
			// Q plays, the mode select steps through the modes, Escape goes back.
			Assert.Contains("[ARCADE] call SelectMode Clicked", g.Do("key Q", "wait 1.5", "show"));
			Assert.Contains("[WAVE] call SelectMode Clicked", g.Do("call SelectMode NextMode", "wait 0.5", "show"));
			Assert.Contains("== TitleScreen", g.Do("key Escape", "wait 1.5", "show"));
			// Escape on the title itself does not quit at once: quitRequested is still false right
			// after it and becomes true only after a further second.
			Assert.Contains("== TitleScreen", g.Do("key Escape", "wait 0.5", "show"));
			Assert.False(EngineHost.quitRequested);
			g.Do("wait 1");
			Assert.True(EngineHost.quitRequested);
			Assert.Equal(0, EngineHost.errorCount);
		}
		// On PC the more-games button reads EXIT and quits.
		using (Game g = new Game("", NorvitiaPlatform.PlatformType.PC))
		{
			// On PC the same button is relabelled EXIT and quits with no wait between the click
			// and the check.
			Assert.Contains("[EXIT] call Buttons ClickMoreGames", g.Screen());
			g.Do("call Buttons ClickMoreGames");
			Assert.True(EngineHost.quitRequested);
		}
	}

	[Fact]
	public void OptionsAreSavedReloadedAndStatsReset()
	{
		// The seed holds a record, an achievement flag and 700 coins, so the reset can be seen to
		// clear the first two and keep the coins.
		using (Game g = new Game("s.a.arcadeModeScoreInOneGame=900 ach.grp.ach.trainwreck=1 o.pengs=700"))
		{
			// The two checkbox clicks switch to green blood and turn splats off, and the two drags
			// set the volumes. All of these are read back from the file only after ClickedBack has
			// left the options.
			g.Do("call Buttons ClickOptions", "wait 1.5", "call CheckboxGreenBlood OnClick", "call CheckboxBloodSplat OnClick", "drag SliderMusic 0.3", "drag SliderSound 0.6");
			Assert.Contains("LabelCredits: V1.10", g.Do("call Options ClickedCredits", "wait 1.5", "show"));
			g.Do("call Buttons ClickCreditsBack", "wait 1");
			Assert.Contains("ARE YOU SURE?", g.Do("call Options ClickedResetStats", "show"));
			g.Do("call Options ButtonMessageBoxYes", "call Options ClickedBack", "wait 1.5");
			Assert.Equal("1", g.Saved("o.bloodType"));
			// Game writes a seed value with a dot after '=' as a float, and Saved compares the
			// file's third tab field as text, so the volume must be written exactly as "0.3".
			Assert.Equal("0.3", g.Saved("o.musicVolume"));
			Assert.Equal("0.6", g.Saved("o.soundVolume"));
			Assert.Equal("0", g.Saved("s.a.arcadeModeScoreInOneGame"));
			Assert.Equal("0", g.Saved("ach.grp.ach.trainwreck"));
			Assert.Equal("700", g.Saved("o.pengs"));

			// Relaunch resets the engine and rebuilds the scene on the same folder, so the options
			// shown next can only come from the saved file.
			g.Relaunch();
			string screen = g.Do("call Buttons ClickOptions", "wait 1.5", "show");
			Assert.Contains("[(x) GREEN BLOOD]", screen);
			Assert.Contains("[( ) RED BLOOD]", screen);
			Assert.Contains("[( ) BLOOD SPLAT]", screen);
			Assert.Contains("[MUSIC 0.3] drag SliderMusic", screen);
			Assert.Contains("[SOUND 0.6] drag SliderSound", screen);
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void ModeSelectOpensThePlayScreenWithTheModesRecords()
	{
		// Arcade and Wave get different records so that the test can tell which mode's records the
		// play screen shows.
		using (Game g = new Game("s.a.arcadeModeScoreInOneGame=12345 s.a.arcadeModeZombiesKilledInOneRound=77 s.a.waveModeScoreInOneGame=4321 s.a.waveModeZombiesKilledInOneRound=55 o.pengs=2500"))
		{
			string screen = g.ToPlayScreen();
			Assert.Contains("spriteTextTotalScoreLabel: HIGHSCORE:\n", screen);
			// Game.Number takes the first token after "name: ", drops commas and a leading '+', so
			// "spriteTextPengs: 2,500" gives 2500.
			Assert.Equal(12345, Game.Number(screen, "spriteTextTotalScore"));
			Assert.Equal(77, Game.Number(screen, "spriteTextKills"));
			Assert.Equal(2500, Game.Number(screen, "spriteTextPengs"));
			Assert.Contains("[PLAY] call PlayScreen ButtonClickPlayGame", screen);

			Assert.Contains("== SelectMode", g.Do("call PlayScreen ButtonClickExitToMenu", "wait 1.5", "show"));
			// Exit returns to the mode select, and one NextMode step picks Wave, whose records
			// must replace Arcade's.
			screen = g.Do("call SelectMode NextMode", "wait 0.5", "call SelectMode Clicked", "wait 1.5", "show");
			Assert.Equal(4321, Game.Number(screen, "spriteTextTotalScore"));
			Assert.Equal(55, Game.Number(screen, "spriteTextKills"));
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void ArcadeRoundEndsInTheTallyWithCoinsAndRecords()
	{
		using (Game g = new Game(Game.Played + "o.pengs=40"))
		{
			g.ToPlayScreen();
			string screen = g.StartRound();
			Assert.Contains("[PAUSE] call Game ButtonClickPause", screen);
			Assert.Contains("[rail] call \"Rail Left (1)\" MouseClickedRail", screen);
			// Play(20) runs its 4.4 s cycle while t is below 20, at t = 0, 4.4, 8.8, 13.2 and
			// 17.6, which gives five cycles and 22 s of play.
			g.Play(20);
			Assert.True(Game.Number(g.Screen(), "labelKills") > 0);

			screen = g.WaitForTally();
			int kills = Game.Number(screen, "spriteTextKills");
			int score = Game.Number(screen, "spriteTextTotalScore");
			Assert.Contains("spriteTextTotalScoreLabel: SCORE:", screen);
			Assert.Contains("[PLAY AGAIN] call PlayScreen ButtonClickPlayGame", screen);
			Assert.True(kills > 0 && score > 0);
			// Each kill pays one coin. With 25 kills, for example, both the tally and the save
			// read 40 + 25 = 65.
			Assert.Equal(40 + kills, Game.Number(screen, "spriteTextPengs"));
			Assert.Equal((40 + kills).ToString(), g.Saved("o.pengs"));
			// No records were seeded, so this first round's kills and score are saved as the
			// records unchanged.
			Assert.Equal(kills.ToString(), g.Saved("s.a.arcadeModeZombiesKilledInOneRound"));
			Assert.Equal(score.ToString(), g.Saved("s.a.arcadeModeScoreInOneGame"));
			Assert.Equal("1", g.Saved("s.a.numArcadeGamesPlayed"));
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void WaveRoundGoesThroughItsRoundSummary()
	{
		// The extra round lets the first wave's zombies reach the prize: the round is summed up
		// (passed, 500 points), the second wave starts, and its first zombie at the prize ends the game.
		using (Game g = new Game(Game.Played + "s.e.onemoreround=1 s.slot0=9"))
		{
			// ToPlayScreen(1) steps NextMode once, from Arcade to Wave.
			g.ToPlayScreen(1);
			g.Do("call PlayScreen ButtonClickPlayGame");
			Assert.Contains("LabelLevelText: ROUND 1", g.WaitFor("ROUND 1", 10));
			g.Play(8);
			string summary = g.WaitFor("== RoundOver", 90);
			int kills = Game.Number(summary, "labelKills");
			Assert.True(kills > 0);
			Assert.Contains("labelRoundOverHeading: ROUND 1 OVER!", summary);
			// Three seconds into the summary, the kill counter reads the round's kills out of 30.
			Assert.Contains("spriteTextNumKills: " + kills + " / 30", g.Do("wait 3", "show"));
			Assert.Contains("LabelLevelText: ROUND 2", g.WaitFor("ROUND 2", 10));
			int score = Game.Number(g.Screen(), "labelScore");
			// The second round opens with the summary's score plus 500 for the passed round; a
			// summary of 1200, for example, must read 1700 here.
			Assert.Equal(Game.Number(summary, "labelScore") + 500, score);
			string screen = g.WaitForTally();
			Assert.Equal(kills, Game.Number(screen, "spriteTextKills"));
			// The tally's total adds the combo bonus, which is read from the game's current stats
			// and not from the screen.
			Assert.Equal(score + Globals.sp.savegame.currentGameStats.comboBonus, Game.Number(screen, "spriteTextTotalScore"));
			Assert.Equal("1", g.Saved("s.a.waveModeHighestRound"));
			Assert.Equal("1", g.Saved("s.a.numWaveGamesPlayed"));
			// The extra round is used up, so the seeded 1 is saved back as 0.
			Assert.Equal("0", g.Saved("s.e.onemoreround"));
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Theory]
	[InlineData("FIRE TRAIN!")]
	[InlineData("DOUBLE SCORE!")]
	[InlineData("SLOW MOTION!")]
	[InlineData("MASS DEATH")]
	[InlineData("4X SCORE!", 3)]	// the ScoreBonus upgrade at its top level
	public void EachPowerUpDoesItsWork(string banner, int scoreBonus = 0)
	{
		// A startup power-up each round, until the one wanted comes up.
		using (Game g = new Game(Game.Played + "s.a.numArcadeGamesPlayed=2 s.e.startuppowerup=30 s.slot0=1 s.u.scorebonus=" + scoreBonus))
		{
			g.ToPlayScreen();
			// The test cannot choose which power-up a round offers, so it plays up to 12 rounds
			// and quits each one that shows a different banner.
			for (int round = 0; ; round++)
			{
				Assert.True(round < 12, banner + " never came up");
				string before = g.StartRound();
				Assert.Contains("[power-up] call \"Power-Up\" UseBonusItem", before);
				// These are the positions of the walking zombies just before the tap, kept for the
				// slow motion check.
				Dictionary<string, Vector3> at = Zombies();
				// This presses the named input button rather than calling the object, and the
				// power-up entry must be gone 0.1 s later.
				string after = g.Do("wait 0.5", "button Use Power-Up", "wait 0.1", "show");
				Assert.DoesNotContain("[power-up]", after);
				// A missing LabelLevelTextBonus line is taken to mean MASS DEATH, the one case
				// here that shows no banner label.
				string shown = after.Contains("LabelLevelTextBonus: ") ? after.Split("LabelLevelTextBonus: ")[1].Split('\n')[0] : "MASS DEATH";
				if (shown == banner)
				{
					if (banner == "MASS DEATH")
					{
						// Every zombie counted on the field before the tap must now be among the
						// kills.
						Assert.Equal(Game.Number(before, "zombies"), Game.Number(after, "labelKills"));
					}
					else if (banner == "SLOW MOTION!")
					{
						// Walking 0.5 s before and 0.5 s after the tap: slower by the slow motion's factor.
						Dictionary<string, Vector3> now = Zombies();
						g.Do("wait 0.5");
						foreach (KeyValuePair<string, Vector3> z in Zombies().Where(z => at.ContainsKey(z.Key)))
						{
							// Only zombies seen in both snapshots are compared. A zombie that
							// walked 1.0 in the earlier stretch must walk between 0.3 and 0.5
							// during the 0.5 s of slow motion.
							Assert.InRange((z.Value - now[z.Key]).magnitude, 0.3f * (now[z.Key] - at[z.Key]).magnitude, 0.5f * (now[z.Key] - at[z.Key]).magnitude);
						}
					}
					else if (banner.EndsWith("SCORE!"))
					{
						// The points of a train's run fly to the score: 10 times its place in the run, times 2 or 4.
						string points = null;
						// The loop runs up to 300 steps of 0.1 s, or 30 s. The Left pair goes out
						// at step 0 of each 44 and the Up pair at step 22 (2.2 s), until a
						// "labelPoints: +" line appears.
						for (int i = 0; i < 300 && points == null; i++)
						{
							string pair = i % 44 == 0 ? "Left" : i % 44 == 22 ? "Up" : null;
							if (pair != null) g.Do("call \"Rail " + pair + " (1)\" MouseClickedRail", "call \"Rail " + pair + " (2)\" MouseClickedRail");
							points = g.Do("wait 0.1", "show").Split('\n').FirstOrDefault(l => l.StartsWith("  labelPoints: +"));
						}
						// The combo count is the rest of the line after "COMBO X"; with no combo
						// text, the run counts as one train.
						int combo = points.Contains("COMBO X") ? int.Parse(points.Substring(points.IndexOf("COMBO X") + 7)) : 1;
						// The expected value is multiplier × 5 × combo × (combo + 1), which equals
						// the multiplier × (10 + 20 + … + 10·combo). With DOUBLE and combo 3: 2 ×
						// 5 × 3 × 4 = 120 = 2 × (10 + 20 + 30).
						Assert.Equal((scoreBonus == 3 ? 4 : 2) * 5 * combo * (combo + 1), Game.Number(points, "labelPoints"));
					}
					else
					{
						// A burning train drives with its fire clip; the kills count for the fire achievement.
						g.Do("call \"Rail Left (1)\" MouseClickedRail", "wait 0.5");
						// The tk2d sprite keeps only the id that Play(id) last received, so clipId
						// 1 on Engine Left is how the test detects the fire clip.
						Assert.Contains(Object.FindObjectsOfType(typeof(tk2dAnimatedSprite)).Cast<tk2dAnimatedSprite>(), s => s.name == "Engine Left" && s.clipId == 1);
						g.Play(10);
						// The achievements list is reached from the play screen, so the round is
						// quit and the play screen reopened first.
						g.Do("call Game ButtonClickPause", "call Game ButtonClickQuit", "wait 1.5", "call SelectMode Clicked", "wait 1.5");
						string list = g.Do("call PlayScreen ButtonClickAchievements", "wait 1.5", "show");
						Assert.DoesNotContain("BURN 500 ZOMBIES WITH THE FIRE TRAIN. / PROGRESS: 0 /", list);
						// The fire-train progress must be shown and must not be 0, which proves
						// the burn kills were counted.
						Assert.Contains("BURN 500 ZOMBIES WITH THE FIRE TRAIN. / PROGRESS: ", list);
					}
					Assert.Equal(0, EngineHost.errorCount);
					return;
				}
				// Another banner came up, so the round is quit and the play screen reopened for
				// the next attempt.
				g.Do("call Game ButtonClickPause", "call Game ButtonClickQuit", "wait 1.5", "call SelectMode Clicked", "wait 1.5");
			}
		}
	}

	static Dictionary<string, Vector3> Zombies()
	{
		// Entries are keyed by object name, so walking zombies must have distinct names, since
		// ToDictionary throws on a repeated key. Zombies in other states are left out.
		return Object.FindObjectsOfType(typeof(ZombieBehavior)).Cast<ZombieBehavior>()
			.Where(z => z.state == ZombieBehavior.ZombieState.Walking).ToDictionary(z => z.name, z => z.transform.position);
	}

	[Theory]
	[InlineData("o.bloodType=0 o.showBloodSplats=1", "red")]
	[InlineData("o.bloodType=1 o.showBloodSplats=1", "green")]
	[InlineData("o.bloodType=2 o.showBloodSplats=1", null)]	// no blood
	[InlineData("o.bloodType=0 o.showBloodSplats=0", null)]	// splats off
	public void KilledZombiesLeaveBloodAsTheOptionsSay(string options, string colour)
	{
		// The case's options are seeded together with o.allowAutoGfxChange=0, the value the
		// frame-rate probe saves once it has run (see the last test).
		using (Game g = new Game(Game.Played + "o.allowAutoGfxChange=0 " + options))
		{
			g.ToPlayScreen();
			g.StartRound();
			g.Play(10);
			string field = g.Screen();
			int kills = Game.Number(field, "labelKills");
			Assert.True(kills > 0);
			// Blood type 2 and splats off both show no splat line. Otherwise there is one splat
			// per kill, so 12 kills read "blood splats: 12 green".
			if (colour == null) Assert.DoesNotContain("blood splats:", field);
			else Assert.Contains("blood splats: " + kills + " " + colour, field);
			// The splats go with the field.
			Assert.DoesNotContain("blood splats:", g.Do("call Game ButtonClickPause", "call Game ButtonClickQuit", "wait 1.5", "show"));
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void TrainsCrashIntoEachOther()
	{
		using (Game g = new Game(Game.Played))
		{
			g.ToPlayScreen();
			g.StartRound();
			// A horizontal and a vertical train sent at once meet where their rails cross.
			g.Do("call \"Rail Left (1)\" MouseClickedRail", "call \"Rail Up (1)\" MouseClickedRail", "wait 4");
			g.WaitForTally();
			// That single meeting leaves s.a.numTrainCrashes at 2 once the round is over.
			Assert.Equal("2", g.Saved("s.a.numTrainCrashes"));
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void PauseResumeAndQuit()
	{
		using (Game g = new Game(Game.Played))
		{
			g.ToPlayScreen();
			g.StartRound();
			string paused = g.Do("call Game ButtonClickPause", "wait 2", "show");
			Assert.Contains("== Paused\n  [RESUME] call Game ButtonClickResume\n  [QUIT] call Game ButtonClickQuit", paused);
			// The Clock line must not move during two more seconds of pause, and it must change
			// once play resumes.
			Assert.Equal(paused.Split('\n').First(l => l.Contains("Clock:")), g.Do("wait 2", "show").Split('\n').First(l => l.Contains("Clock:")));

			string resumed = g.Do("call Game ButtonClickResume", "wait 1", "show");
			Assert.DoesNotContain("== Paused", resumed);
			Assert.NotEqual(paused.Split('\n').First(l => l.Contains("Clock:")), resumed.Split('\n').First(l => l.Contains("Clock:")));

			// During a round, Escape opens the pause menu instead of leaving.
			Assert.Contains("== Paused", g.Do("key Escape", "wait 0.5", "show"));
			string menu = g.Do("call Game ButtonClickQuit", "wait 1.5", "show");
			Assert.Contains("== SelectMode", menu);
			Assert.DoesNotContain("== Game", menu);
			// After quitting, the field's rails must be gone from the dump as well as the game
			// heading.
			Assert.DoesNotContain("[rail]", menu);
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void BuyingInTheItemStore()
	{
		using (Game g = new Game("o.pengs=1200"))
		{
			g.ToPlayScreen();
			string store = g.Do("call PlayScreen ButtonClickStore", "wait 1.5", "show");
			// Each store button's label ends with the owned count, so a purchase can be read off
			// the same line.
			Assert.Contains("[START THE ROUND WITH A POWER-UP ON THE FIELD. 500 USES: 0] call Item-001 ButtonClick", store);
			Assert.Contains("LabelPengs: 1,200", store);

			Assert.Contains("LabelMessageBox: PURCHASE 'STARTUP POWER-UP' / FOR 500 COINS?", g.Do("call Item-001 ButtonClick", "show"));
			store = g.Do("call StoreItems ButtonMessageBoxYes", "wait 0.5", "show");
			Assert.Contains("500 USES: 1] call Item-001", store);
			Assert.Contains("LabelPengs: 700", store);
			// The purchase takes 500 of the 1,200 coins and puts the power-up in the first slot,
			// saved as slot value 1.
			Assert.Equal("700", g.Saved("o.pengs"));
			Assert.Equal("1", g.Saved("s.e.startuppowerup"));
			Assert.Equal("1", g.Saved("s.slot0"));

			// FASTER TRAINS costs 750.
			store = g.Do("call Item-002 ButtonClick", "show");
			// 700 coins are short of 750, so the store offers more coins instead and nothing is
			// bought; the saved count stays 0.
			Assert.Contains("LabelMessage: NOT ENOUGH COINS. /  / TAP 'MORE COINS' TO BUY SOME!", store);
			Assert.Contains("[MORE COINS] call StoreItems ButtonMessageMoreCoins", store);
			Assert.DoesNotContain("LabelMessage:", g.Do("call StoreItems ButtonMessageOK", "show"));
			Assert.Equal("0", g.Saved("s.e.fastertrains"));

			string play = g.Do("call StoreItems ButtonClickBack", "wait 1", "show");
			Assert.DoesNotContain("== StoreItems", play);
			Assert.Equal(700, Game.Number(play, "spriteTextPengs"));
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void EquippingAnItem()
	{
		// The save owns zombie bombs in slot 0 and one kill boost, so the second slot's list can
		// be checked for leaving the bomb out.
		using (Game g = new Game(Game.Played + "s.e.zbomb=2 s.e.killboost1=1 s.slot0=3"))
		{
			g.ToPlayScreen();
			string list = g.Do("call PlayScreen ButtonEquipItem2", "wait 1.5", "show");
			// The item of the other slot is left out.
			Assert.Contains("== ItemsSelect\n  [BACK] call ItemsSelect ButtonClickBack\n  [(x) NONE] call Item-000 OnClick\n  [( ) KILL BOOST / USES: 1] call Item-001 OnClick", list);
			Assert.DoesNotContain("ZOMBIE BOMB", list);
			Assert.Contains("[(x) KILL BOOST / USES: 1]", g.Do("call Item-001 OnClick", "show"));
			Assert.Contains("== PlayScreen", g.Do("call ItemsSelect ButtonClickBack", "wait 1", "show"));
			// Choosing the kill boost saves slot value 4 for the second slot and leaves the first
			// slot at 3.
			Assert.Equal("4", g.Saved("s.slot1"));
			Assert.Equal("3", g.Saved("s.slot0"));

			// The kill boost is used by the next Arcade round.
			g.Do("call PlayScreen ButtonClickPlayGame", "wait 5");
			// Five seconds into the round, the kill boost already counts 100 kills.
			Assert.Equal(100, Game.Number(g.Screen(), "labelKills"));
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void CoinStoreBillingFailsUnlessPaid()
	{
		using (Game g = new Game("o.pengs=3000"))
		{
			g.ToPlayScreen();
			g.Do("call PlayScreen ButtonClickStore", "wait 1.5");
			string coins = g.Do("call StoreItems ButtonClickMoreCoins", "wait 1.5", "show");
			Assert.Contains("[10,000 COINS] call StoreCoins ButtonClickPack1", coins);

			string bought = g.Do("call StoreCoins ButtonClickPack1", "wait 0.5", "show");
			// Without answerPaid, billing reports the purchase as unpaid. Coins and save stay at
			// 3,000, and the waiting label is gone.
			Assert.Contains("Google Play: purchase coinpack1: not paid", bought);
			Assert.Contains("Alert: \"Purchase error\" The purchase was not successful. [OK]", bought);
			Assert.Contains("LabelPengs: 3,000", bought);
			Assert.DoesNotContain("LabelWaiting", bought);
			Assert.Equal("3000", g.Saved("o.pengs"));
			// The purchase alert is answered before the next tap.
			g.Do("answer OK");

			// The test's own call: the store answers paid.
			GoogleIAB.answerPaid = true;
			bought = g.Do("call StoreCoins ButtonClickPack2", "wait 0.5", "show");
			// Pack 2 adds 30,000 coins: 3,000 + 30,000 = 33,000, both on the label and in the
			// save.
			Assert.Contains("LabelPengs: 33,000", bought);
			Assert.Equal("33000", g.Saved("o.pengs"));
			Assert.Contains("LabelPengs: 33,000", g.Do("call StoreCoins ButtonClickBack", "wait 1", "show"));
			Assert.Equal(0, EngineHost.errorCount);
		}
		// Amazon: a restore finds nothing bought and ends its wait; a pack tap then goes to the store.
		using (Game g = new Game("o.pengs=3000", NorvitiaPlatform.PlatformType.Amazon))
		{
			g.ToPlayScreen();
			g.Do("call PlayScreen ButtonClickStore", "wait 1.5", "call StoreItems ButtonClickMoreCoins", "wait 1.5");
			string restored = g.Do("call StoreCoins ButtonClickRestore", "wait 0.5", "show");
			Assert.Contains("Alert: \"Restore Purchase\"", restored);
			Assert.DoesNotContain("LabelWaiting", restored);
			// On Amazon, the pack tap raises a "Purchase failed" alert within a second and adds no
			// coins.
			Assert.Contains("Alert: \"Purchase failed\"", g.Do("answer OK", "call StoreCoins ButtonClickPack1", "wait 1"));
			Assert.Equal("3000", g.Saved("o.pengs"));
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void AnAchievementIsUnlockedShownListedAndSaved()
	{
		using (Game g = new Game("o.pengs=12000"))
		{
			g.ToPlayScreen();
			g.Do("call PlayScreen ButtonClickStore", "wait 1.5");
			// EXTRA SLOT 5,000 + MEGA KILL BOOST 4,000 + KILLS BONUS 2,000: spent 11,000.
			string popup = g.Do("call Item-017 ButtonClick", "call StoreItems ButtonMessageBoxYes", "call Item-005 ButtonClick", "call StoreItems ButtonMessageBoxYes",
				"call Item-006 ButtonClick", "call StoreItems ButtonMessageBoxYes", "wait 1", "show");
			// Spending 11,000 crosses the 10,000 mark, so the popup appears and the flag is saved
			// at once; five seconds later the popup is gone.
			Assert.Contains("== Achievement\n  Achievement Name: BIG SPENDER", popup);
			Assert.Equal("1", g.Saved("ach.grp.ach.bigspender"));
			Assert.DoesNotContain("== Achievement\n", g.Do("wait 5", "show"));

			g.Do("call StoreItems ButtonClickBack", "wait 1");
			// The dump is cut at "== field" and trimmed, so the achievements list itself must end
			// with BIG SPENDER's line showing 11,000 of 10,000.
			string list = g.Do("call PlayScreen ButtonClickAchievements", "wait 1.5", "show");
			// Obtained achievements are listed last.
			Assert.EndsWith("LabelName: BIG SPENDER\n  LabelDescription: SPEND 10,000 COINS IN THE STORE. / PROGRESS: 11,000 / 10,000", list.Split("== field")[0].TrimEnd());

			// After the relaunch, the same line proves that the progress and the unlocked state
			// were saved.
			g.Relaunch();
			g.ToPlayScreen();
			Assert.EndsWith("LabelName: BIG SPENDER\n  LabelDescription: SPEND 10,000 COINS IN THE STORE. / PROGRESS: 11,000 / 10,000", g.Do("call PlayScreen ButtonClickAchievements", "wait 1.5", "show").Split("== field")[0].TrimEnd());
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void GoalsCompleteAndTheLevelUpPaysItsReward()
	{
		// Two goals of level 1 are done; the kill boost's 100 kills complete the third.
		using (Game g = new Game(Game.Played + "s.e.killboost1=1 s.slot0=4 s.g.Progress=2"))
		{
			g.ToPlayScreen();
			g.StartRound();
			// Completing the third goal opens the goals screen within 60 s, showing that goal done
			// and the next one at 0 of 25,000.
			string goals = g.WaitFor("== Goals", 60);
			Assert.Contains("LabelsGoalDescription0: GET 100 KILLS IN ARCADE MODE!", goals);
			Assert.Contains("LabelsGoalProgress0: COMPLETED!", goals);
			Assert.Contains("LabelsGoalProgress1: PROGRESS: 0 / 25,000", goals);
			// Two seconds later the level-up screen follows, and its +1000 reward appears within
			// 10 s.
			Assert.Contains("== LevelUp", g.Do("wait 2", "show"));
			string levelUp = g.WaitFor("labelExtra: +1000", 10);
			Assert.Contains("labelLevel: 1", levelUp);
			string play = g.Do("wait 6", "call Goals ButtonBack", "wait 1", "show");
			Assert.DoesNotContain("== Goals", play);
			// No coins were seeded, so 1100 is 100 coins for the kill boost's 100 kills, one each
			// as in the Arcade test, plus the 1000 reward.
			Assert.Equal(1100, Game.Number(play, "spriteTextPengs"));
			Assert.Equal("1100", g.Saved("o.pengs"));
			Assert.Equal("1", g.Saved("s.g.Level"));
			Assert.Equal("1", g.Saved("s.g.Index1"));
			Assert.Equal("1", g.Saved("s.g.ZKA_01"));

			// The next set of goals starts with the same kill goal for Wave mode.
			Assert.Contains("LabelsGoalDescription0: GET 100 KILLS IN WAVE MODE!", g.Do("call PlayScreen ButtonClickGoals", "wait 1.5", "show"));
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void TheFirstGamesTutorials()
	{
		// With an empty save, every first-game hint is shown in turn during the first round.
		using (Game g = new Game())
		{
			g.ToPlayScreen();
			g.Do("call PlayScreen ButtonClickPlayGame");
			g.WaitFor("LabelLevelText: ZOMBIES WALK TOWARDS THE PRIZE", 6);
			g.WaitFor("LabelLevelText: STOP THEM!", 10);
			g.WaitFor("LabelTutorialRailroad: TAP RAILS!", 12);
			// Tapping a rail ends the rails hint and saves its flag.
			g.Do("wait 1", "call \"Rail Up (1)\" MouseClickedRail", "wait 2.5");
			Assert.DoesNotContain("TAP RAILS!", g.Screen());
			Assert.Equal("1", g.Saved("o.shownTutorialRails"));
			g.WaitFor("LabelTutorialDied: SMASH ZOMBIES BEFORE / THEY GET THE PRIZE!", 40);
			g.WaitForTally();
			Assert.Equal("1", g.Saved("o.shownMainTutorial"));
			Assert.Equal("1", g.Saved("o.shownTutorialDied"));

			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void ThePowerUpTutorialHoldsTheGameUntilTheTap()
	{
		// The main and rails hints are marked as shown, and one startup power-up sits in slot 0,
		// so the power-up hint is the one that appears.
		using (Game g = new Game("o.shownMainTutorial=1 o.shownTutorialRails=1 s.a.numArcadeGamesPlayed=2 s.e.startuppowerup=1 s.slot0=1"))
		{
			g.ToPlayScreen();
			string held = g.Do("call PlayScreen ButtonClickPlayGame", "wait 3", "show");
			Assert.Contains("LabelTutorialPowerup: TAP POWER-UP!", held);
			Assert.Contains("POWER-UPS APPEAR IN THE TOP RIGHT CORNER.", held);
			// No zombie count is shown while the hint holds the round.
			Assert.DoesNotContain("zombies: ", held);
			string later = g.Do("wait 3", "show");
			// Cutting at the first "==" drops the echoed commands; the dump must be identical 3 s
			// later, so nothing moved.
			Assert.Equal(held.Substring(held.IndexOf("==")), later.Substring(later.IndexOf("==")));

			string tapped = g.Do("call Power-Up UseBonusItem", "wait 0.2", "show");
			Assert.DoesNotContain("TAP POWER-UP!", tapped);
			// The seeded power-up fires as FIRE TRAIN, and the hint's flag is saved.
			Assert.Contains("LabelLevelTextBonus: FIRE TRAIN!", tapped);
			Assert.Equal("1", g.Saved("o.shownTutorialPowerup"));
			Assert.Contains("zombies: ", g.Do("wait 6", "show"));
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void ThePromoMessageOfTheFourthLaunch()
	{
		// The promo host, sent to a free port of this machine: one answer with the message file.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		// The listener accepts one connection, reads the header lines up to the blank one and
		// writes one answer. A second request would find no one accepting.
		server.BeginAcceptTcpClient(r =>
		{
			using (TcpClient c = server.EndAcceptTcpClient(r))
			{
				NetworkStream stream = c.GetStream();
				StreamReader request = new StreamReader(stream);
				for (string line = request.ReadLine(); !string.IsNullOrEmpty(line); line = request.ReadLine()) { }
				string body = "promo7\nNEW GAME!\nPlay our new game.\nhttp://promo.example/newgame";
				// Content-Length uses body.Length, which equals the UTF-8 byte count because the
				// body is all ASCII.
				byte[] answer = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
				stream.Write(answer, 0, answer.Length);
			}
		}, null);
		System.Environment.SetEnvironmentVariable("NORVITIA_WWW_HOSTS", "promo.example:" + ((IPEndPoint)server.LocalEndpoint).Port);
		try
		{
			using (Game g = new Game("PromoUsage=3"))
			{
				// The alert appears during the constructor's launch, so the test searches all
				// lines printed since then rather than a Do result.
				Assert.Contains("Alert: \"NEW GAME!\" Play our new game. [Yes] [No]", string.Join("\n", g.Lines));
				Assert.Contains("OpenURL http://promo.example/newgame", g.Do("answer Yes"));
				Assert.Equal("4", g.Saved("PromoUsage"));
				// The body's first line is recorded as shown, with a leading '|'.
				Assert.Equal("|promo7", g.Saved("AlreadyShownPromos"));
				Assert.Equal(0, EngineHost.errorCount);
			}
		}
		finally
		{
			// Clearing the variable and stopping the listener in finally leaves no mapping or open
			// port behind, even when an assertion fails.
			System.Environment.SetEnvironmentVariable("NORVITIA_WWW_HOSTS", null);
			server.Stop();
		}
	}

	[Fact]
	public void AskToRateAfterABigRound()
	{
		// 150 kills or more ask for the tenth time: the review prompt.
		using (Game g = new Game(Game.Played + "o.askRateCount=9 s.e.killboost2=1 s.slot0=5"))
		{
			g.ToPlayScreen();
			g.StartRound();
			string tally = g.WaitForTally();
			// The prompt is searched for in every line printed since launch.
			Assert.Contains("Review prompt: \"Enjoying the game?\" Please rate it! [Yes, rate it!] [Don't ask again] [Remind me later]", string.Join("\n", g.Lines));
			Assert.Contains("Store page: rate the game on Google Play", g.Do("answer Yes, rate it!"));
			// Agreeing to rate turns further asks off and resets the count to 0.
			Assert.Equal("0", g.Saved("o.showAskRate"));
			Assert.Equal("0", g.Saved("o.askRateCount"));
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Fact]
	public void OuyaButtons()
	{
		using (Game g = new Game(Game.Played + "s.a.numArcadeGamesPlayed=2 s.e.startuppowerup=1 s.slot0=1", NorvitiaPlatform.PlatformType.Ouya))
		{
			Assert.Contains("[EXIT] call Buttons ClickMoreGames", g.Screen());
			// BUTTON_O acts as Play on the title, as Clicked on the mode select and as the play
			// button on the play screen, as the following steps show.
			Assert.Contains("[ARCADE]", g.Do("ouya BUTTON_O", "wait 1.5", "show"));
			// Back on the title, the controller still works.
			Assert.Contains("== TitleScreen", g.Do("key Escape", "wait 1.5", "show"));
			Assert.Contains("[ARCADE]", g.Do("ouya BUTTON_O", "wait 1.5", "show"));
			// The d-pad steps the mode select right to Wave and left back to Arcade.
			Assert.Contains("[WAVE]", g.Do("ouya BUTTON_DPAD_RIGHT", "wait 0.5", "show"));
			Assert.Contains("[ARCADE]", g.Do("ouya BUTTON_DPAD_LEFT", "wait 0.5", "show"));
			Assert.Contains("== PlayScreen", g.Do("ouya BUTTON_O", "wait 1.5", "show"));
			Assert.Contains("== Game", g.Do("ouya BUTTON_O", "wait 6", "show"));
			// U and LB send the trains of Left (1) and Up (1): they crash; A uses the power-up.
			g.Do("ouya BUTTON_U", "ouya BUTTON_LB", "wait 3");
			Assert.DoesNotContain("[power-up]", g.Do("ouya BUTTON_A", "wait 0.2", "show"));
			g.WaitForTally();
			Assert.Equal("2", g.Saved("s.a.numTrainCrashes"));
			// As in TrainsCrashIntoEachOther, one meeting saves a crash count of 2, and the A
			// press counts as one power-up used.
			Assert.Equal("1", g.Saved("s.a.numBonusItemsUsed"));
			Assert.Equal(0, EngineHost.errorCount);
		}
	}

	[Theory]
	[InlineData(60, "0", "(x)")]
	[InlineData(30, "1", "( )")]	// a slow device: below 40 frames a second
	public void TheFpsProbeSetsBloodSplatsByTheFrameRate(int frameRate, string savedBefore, string box)
	{
		// The frame rate is set before the Game because the launch runs at this rate; Dispose puts
		// it back to 60.
		EngineHost.frameRate = frameRate;
		using (Game g = new Game("o.showBloodSplats=" + savedBefore))
		{
			g.Do("call Buttons ClickPlay", "wait 1.5", "call Buttons ClickBack", "wait 1.5");
			string options = g.Do("call Buttons ClickOptions", "wait 1.5", "show");
			Assert.Contains("[" + box + " BLOOD SPLAT]", options);
			// The options show the measured rate with one decimal, for example "TextFps: 30.0".
			Assert.Contains("TextFps: " + frameRate + ".0", options);
			g.Do("call Options ClickedBack", "wait 1");
			// At 60 fps the probe turns splats on (seeded 0, saved 1); at 30 fps it turns them off
			// (seeded 1, saved 0). It also saves o.allowAutoGfxChange as 0.
			Assert.Equal(savedBefore == "0" ? "1" : "0", g.Saved("o.showBloodSplats"));
			Assert.Equal("0", g.Saved("o.allowAutoGfxChange"));
			Assert.Equal(0, EngineHost.errorCount);
		}
	}
}
