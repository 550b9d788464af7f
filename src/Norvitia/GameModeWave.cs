/*
 * Runs a round-based wave game mode as a per-frame state machine. Update moves through a start
 * message, a countdown, zombie release, a round summary and, on failure, a game over screen, with
 * stateStep tracking sub-steps inside each state and timerState pacing them. Init resets the
 * counters, can apply a wave boost that skips rounds ahead and awards points, and then picks the
 * first state. RegisterKill counts kills, and the summary compares that count with zombieKillReq
 * to pass, score or end the game. SetGameFinished can keep the game going once by zeroing
 * zombieKillReq when one-more-round equipment is selected.
 */
using System;
using UnityEngine;

namespace Norvitia
{
	/// <summary>
	/// stateStep, timerState, levelTimer, zeb, lastTween and the level labels are used here but
	/// declared outside this class; every state change below resets stateStep to 0 so the next
	/// state starts at its first sub-step.
	/// </summary>
	public class GameModeWave : GameModeBase
	{
		/// <summary>
		/// BoostRoundBonus is entered only from Init when a boost was applied, and GameOverScreen
		/// only through DoWaveModeGameOver; RoundSummary loops back to ReadyNewRound for each
		/// passed round.
		/// </summary>
		private enum WaveModeState
		{
			BoostRoundBonus,
			ModeStartMessage,
			ReadyNewRound,
			StartRound,
			DoRound,
			EndOfRound,
			RoundSummary,
			GameOverScreen
		}

		/// <summary>
		/// Only rounds 1 and 2 use fixed sizes; every later round adds 40 to the previous size, so
		/// round 3 has 100 and round 4 has 140.
		/// </summary>
		private const int ZombieCountRound1 = 30;
		private const int ZombieCountRound2 = 60;

		/// <summary>
		/// These bound the cosine-paced spawn interval in seconds; the minimum is also reused as a
		/// fraction in the first fill step, so a wave of 60 releases at most 6 zombies there.
		/// </summary>
		private const float MinTimeToWaitBetweenZombies = 0.1f;
		private const float MaxTimeToWaitBetweenZombies = 1.8f;

		/// <summary>
		/// A perfect round N pays 5000 + (N - 1) * 1000, so round 3 pays 7000; the non-perfect pass
		/// payouts are also derived from the base value.
		/// </summary>
		private int PerfectRoundBonus = 5000;
		private int PerfectRoundBonusExtraPoints = 1000;

		private GameModeWave.WaveModeState state;	// Mode
		/// <summary>
		/// Radians per second that frequencyCounter advances during the trickle step, so a higher
		/// value makes the spawn interval swing faster between short and long.
		/// </summary>
		private float newZombieFrequency;
		private int numZombiesInWave;	// Num zombies in round
		/// <summary>
		/// Zombies actually released this round; it is only incremented when the emitter returns a
		/// free zombie.
		/// </summary>
		private int counterZombies; // Num zombies in round, in game
		/// <summary>
		/// Phase for the cosine that sets the spawn interval; it is reset to about 2π when the
		/// trickle step starts.
		/// </summary>
		private float frequencyCounter;
		private int roundNo;
		private int maxNumActiveZombies;
		/// <summary>
		/// The last trickle interval; GetZombieType releases a fast zombie whenever it was above
		/// 1.5 seconds.
		/// </summary>
		private float lastTimerLength;
		/// <summary>
		/// Reset in StartRound and raised by RegisterKill, so it counts kills in the current round
		/// only.
		/// </summary>
		private int roundKillCount;
		/// <summary>
		/// Kills needed to pass the current round; zero means the one-more-round grant is active,
		/// which makes any kill count pass.
		/// </summary>
		private int zombieKillReq;
		private Vector3 pointsFlyFromPos;

		private UISprite spriteBarEmpty;
		private UIFilledSprite spriteBarFull;
		private UILabel spriteTextNumKills;
		private UILabel labelRoundOverHeading;
		private tk2dSprite spriteOneMoreRound;
		private UISprite spritePerfect;
		private UISprite spritePass;
		private Vector3 SizeSpritePerfect;

		/// <summary>
		/// Set during the summary of a round passed with a zero requirement, so SetGameFinished
		/// grants the extra round only once per game.
		/// </summary>
		public bool hasUsedOneMoreRoundThisGame = false;


		//---------------------------------------------------------------------------
		//--
		//---------------------------------------------------------------------------
		public GameModeWave() : base()
		{
		}

		
		//---------------------------------------------------------------------------
		//--
		//---------------------------------------------------------------------------
		public override int GetCurrentRound()
		{
			return roundNo;
		}

		
		//---------------------------------------------------------------------------
		//--
		//---------------------------------------------------------------------------
		public override void Init(ZombieEmitterBehavior ze, bool isStartingNewMode)
		{
			// Runs the base initialisation first, so the mode-specific values set below are not
			// overwritten by it.
			base.Init(ze, isStartingNewMode);

			// Rails and UI references are fetched only when the mode is newly started. The first
			// call must pass true, because the sprite fields used further down are only assigned
			// here.
			if (isStartingNewMode)
			{
				AddRails("Left (1)", new Vector3(0, 65, 10));
				AddRails("Left (2)", new Vector3(0, -120, 10));
				AddRails("Up (1)", new Vector3(-179, -16, 10));
				AddRails("Up (2)", new Vector3(179, -16, 10));
				Globals.sp.adminBehavior.SetRails();

				spriteBarEmpty = Globals.sp.menuAdminBehavior.spriteBarEmpty;
				spriteBarFull = Globals.sp.menuAdminBehavior.spriteBarFull;
				spriteTextNumKills = Globals.sp.menuAdminBehavior.spriteTextNumKills;
				spriteOneMoreRound = Globals.sp.menuAdminBehavior.spriteOneMoreRound;
				spritePerfect = Globals.sp.menuAdminBehavior.spritePerfect;
				spritePass = Globals.sp.menuAdminBehavior.spritePass;
				labelRoundOverHeading = Globals.sp.menuAdminBehavior.labelRoundOverHeading;
			}
		
			pointsFlyFromPos = new Vector3(0, -150, -1);
			Globals.sp.audioManager.LevelStart();

			// This is the default start state; the boost branch below may replace it with
			// BoostRoundBonus.
			state = GameModeWave.WaveModeState.ModeStartMessage;
			roundNo = 0;
			numZombiesInWave = 0;
			newZombieFrequency = 0;
			counterZombies = 0;
			maxNumActiveZombies = 0;
			lastTimerLength = 0;
			zombieKillReq = 0;

			CutoffPoint = 100f;
			MaxDifficultyLimit = 800f;
			MinDifficultyModifier = 0.48f;
			
			// The prefab scale of the perfect sprite is captured once, before it is first zeroed. The
			// perfect tween later grows back to this scale, not to Vector3.one.
			if (SizeSpritePerfect == Vector3.zero)
				SizeSpritePerfect = spritePerfect.cachedTransform.localScale;
			spritePerfect.transform.localScale = Vector3.zero;
			spritePass.transform.localScale = Vector3.zero;
			spriteOneMoreRound.transform.localScale = Vector3.zero;
			
			Globals.sp.audioManager.LevelStart();

			// WaveBoost2 is checked first, so it wins if both boosts are selected, and only the
			// chosen boost is consumed. It sets roundNo to 3 and the size to 100, so the next
			// StartRound makes round 4 with 140 zombies.
			if (Globals.sp.savegame.addonManager.selectionManager.IsSelected(Equipment.Type.WaveBoost2)){
				AddonManager.KillBoostAmount = 130;
				numZombiesInWave = 100;
				roundNo = 3;
				Globals.sp.savegame.addonManager.ConsumeEquipment(Equipment.Type.WaveBoost2);
			}
			else if (Globals.sp.savegame.addonManager.selectionManager.IsSelected(Equipment.Type.WaveBoost1)){
				// WaveBoost1 places the game after round 1, so the next StartRound increments
				// roundNo to 2 and uses the fixed size of 60.
				AddonManager.KillBoostAmount = ZombieCountRound1;
				numZombiesInWave = ZombieCountRound1;
				roundNo = 1;
				Globals.sp.savegame.addonManager.ConsumeEquipment(Equipment.Type.WaveBoost1);
			}
			else{
				AddonManager.KillBoostAmount = 0;
				numZombiesInWave = 0;
				roundNo = 0;				
			}

			// With a boost, levelTimer starts now, because the countdown only starts it when
			// roundNo is 0. The 2-second boost timer drives the kill counter animation, and the
			// bonus points depend on the round skipped to.
			if (AddonManager.KillBoostAmount > 0){
				levelTimer.Start(0.0f);
				timerStartBoost.Start(2f);
				state = GameModeWave.WaveModeState.BoostRoundBonus;
				switch (roundNo){
				case 3:
					AddonManager.KillBoostPoints = 45000;
					break;
				case 1:
					AddonManager.KillBoostPoints = 8000;
					break;
				default:
					AddonManager.KillBoostPoints = 0;
					break;
				}
				Globals.sp.scoreBehavior.AddPoints(AddonManager.KillBoostPoints, false);
			}

			// The round-over panel and the result sprites start hidden, so they only show up when
			// the summary tweens them in.
			Globals.sp.menuAdminBehavior.TransformPanelRoundOver.localScale = Vector3.zero;
			spritePerfect.transform.localScale = Vector3.zero;
			spritePass.transform.localScale = Vector3.zero;


			// The startup powerup is activated and consumed only once, at Init.
			if (Globals.sp.savegame.addonManager.selectionManager.IsSelected(Equipment.Type.StartupPowerup))
			{
				Globals.sp.zombieEmitterBehavior.ActivateBonusItem(); 
				Globals.sp.savegame.addonManager.ConsumeEquipment(Equipment.Type.StartupPowerup); 
			}

			hasUsedOneMoreRoundThisGame = false;
		}


		//---------------------------------------------------------------------------
		//--
		//---------------------------------------------------------------------------
		public override void CleanupForMenu()
		{
			// Leaving for the menu during a summary moves the round-over panel 2000 units
			// sideways, so it does not stay over the menu.
			if (state == GameModeWave.WaveModeState.RoundSummary)
			{
				Globals.sp.menuAdminBehavior.TransformPanelRoundOver.localPosition = new Vector3(2000, 0, Globals.sp.menuAdminBehavior.TransformPanelRoundOver.position.z);
			}

			spriteOneMoreRound.transform.localScale = Vector3.zero;

			base.CleanupForMenu();
		}


		//---------------------------------------------------------------------------
		//--
		//---------------------------------------------------------------------------
		public override void GetZombieSpeed(ZombieBehavior.ZombieType type, out int minTime, out int maxTime)
		{
			// These defaults apply to any type not listed; the fast type gets the shortest range
			// and fatso and spawn the longest.
			minTime = 12;
			maxTime = 21;
			switch (type)
			{
			case ZombieBehavior.ZombieType.normal:
				minTime = 8;
				maxTime = 14;
				break;
			case ZombieBehavior.ZombieType.fast:
				minTime = 5;
				maxTime = 10;
				break;
			case ZombieBehavior.ZombieType.fatso:
				minTime = 15;
				maxTime = 25;
				break;
			case ZombieBehavior.ZombieType.shield:
				minTime = 8;
				maxTime = 13;
				break;
			case ZombieBehavior.ZombieType.spawn:
				minTime = 15;
				maxTime = 25;
				break;
			}
		}


		//---------------------------------------------------------------------------
		//--
		//---------------------------------------------------------------------------
		public override int Update(bool skipLevelTimer = false)
		{
			// Passing true makes the base skip its own level timer, and a result of 1 ends this
			// frame's work. levelTimer is advanced below only while a round is being played, so
			// countdowns and summaries are not counted.
			if (base.Update(true) == 1)
			{
				return 1;
			}

			// Both timers are advanced before the switch, so every done and progress check below
			// sees this frame's value.
			timerStartBoost.Update();
			timerState.Update();

			if (state == GameModeWave.WaveModeState.DoRound)
			{
				levelTimer.Update();
			}
			
			switch (state)
			{
				case GameModeWave.WaveModeState.BoostRoundBonus:
				{
					// The kill counter counts up from 0 to KillBoostAmount over the 2-second boost
					// timer; with 30 at 50% progress it shows 15.
					if (timerStartBoost.done == false && timerStartBoost.IsRunning() == true)
					{
						Globals.sp.savegame.currentGameStats.numZombiesKilled = (int)(AddonManager.KillBoostAmount * timerStartBoost.GetProgress());
						Globals.sp.scoreBehaviorKills.UpdateKillCount();
					}
					else
					{
						// The counter is snapped to the exact boost amount, so rounding in the
						// animation cannot leave it short.
						Globals.sp.savegame.currentGameStats.numZombiesKilled = AddonManager.KillBoostAmount;
						Globals.sp.scoreBehaviorKills.UpdateKillCount();
						stateStep = 0;
						state = GameModeWave.WaveModeState.ModeStartMessage;
					}

					break;
				}
				case GameModeWave.WaveModeState.ModeStartMessage:
				{
					// The 2.4-second timer is started only once; the message scales in after a
					// 1-second delay and is dismissed when the timer completes.
					if (stateStep == 0)
					{
						if (timerState.IsRunning() == false)
						{
							timerState.Start(2.4f);
							labelLevelText1.text = "STOP ALL WAVES!";
							labelLevelText1.Commit();
							labelLevelText1Transform.localScale = new Vector3(0f, 0f, 0f);
							labelLevelText1Transform.localPosition = new Vector3(0f, 0f, labelLevelText1Transform.localPosition.z);
							lastTween = Go.to(labelLevelText1.transform, 1f, new TweenConfig().setDelay(1.0f).scale(Vector3.one, false).setEaseType(EaseType.BackOut));
						}
						if (timerState.IsRunning() && timerState.done)
						{
							lastTween = Go.to(labelLevelText1.transform, 0.7f, new TweenConfig().scale(0f, false).setEaseType(EaseType.BackIn));
							// The perfect round count is reset here, after any boost, at the start
							// of each wave game.
							Globals.sp.savegame.currentGameStats.numPerfectRounds = 0;
							timerState.Start(1f);
							stateStep = 1;
						}
					}
					else if (stateStep == 1)
					{
						if (timerState.IsRunning() && timerState.done)
						{
							state = GameModeWave.WaveModeState.ReadyNewRound;
							timerState.Stop();
							stateStep = 0;
						}
					}
					break;
				}
				case GameModeWave.WaveModeState.ReadyNewRound:
				{
					float timer = 0.25f;
					float wait = 0.7f;
					float delay = 0.3f;

					// The label shows roundNo + 1 because StartRound increments roundNo only after
					// this countdown. The countdown shows the label, then imageWaveStart2, then
					// imageWaveStart1, for 0.7 seconds each, with a count sound played after a
					// 0.3-second delay.
					if (stateStep == 0)
					{
						imageWaveStart3.transform.localScale = Vector3.zero;
						imageWaveStart2.transform.localScale = Vector3.zero;
						imageWaveStart1.transform.localScale = Vector3.zero;

						labelLevelText1.text = "ROUND " + (roundNo + 1);
						labelLevelText1.Commit();
						labelLevelText1Transform.localScale = new Vector3(0f, 0f, 0f);
						labelLevelText1Transform.localPosition = new Vector3(0f, 0f, labelLevelText1Transform.localPosition.z);
						lastTween = Go.to(labelLevelText1.transform, timer, new TweenConfig().scale(Vector3.one, false).setEaseType(EaseType.Linear));

						timer = 0.3f;

						timerState.Stop();
						timerState.Start(wait);

						Globals.sp.audioManager.PlayRoundStartCountDelay(delay);
						stateStep = 1;
					}
					else if (stateStep == 1)
					{
						if (timerState.done)
						{
							labelLevelText1.transform.localScale = Vector3.zero;

							lastTween = Go.to(imageWaveStart2.transform, timer, new TweenConfig().scale(Vector3.one, false).setEaseType(EaseType.Linear));

							timerState.Stop();
							timerState.Start(wait);

							Globals.sp.audioManager.PlayRoundStartCountDelay(delay);
							stateStep = 2;
						}
					}
					else if (stateStep == 2)
					{
						if (timerState.done)
						{
							imageWaveStart2.transform.localScale = Vector3.zero;

							lastTween = Go.to(imageWaveStart1.transform, timer, new TweenConfig().scale(Vector3.one, false).setEaseType(EaseType.Linear));

							timerState.Stop();
							timerState.Start(wait);

							// levelTimer starts here only in a game without a boost; a boosted
							// game already started it in Init.
							if (roundNo == 0)
							{
								levelTimer.Start(0.0f);
							}

							Globals.sp.audioManager.PlayRoundStartDelay(0.25f);
							stateStep = 3;
						}
					}
					else if (stateStep == 3)
					{
						// When the countdown ends, every countdown image and result sprite is
						// zeroed before the round begins.
						if (timerState.done)
						{
							spritePerfect.transform.localScale = Vector3.zero;
							spritePass.transform.localScale = Vector3.zero;

							imageWaveStart3.transform.localScale = Vector3.zero;
							imageWaveStart2.transform.localScale = Vector3.zero;
							imageWaveStart1.transform.localScale = Vector3.zero;

							state = GameModeWave.WaveModeState.StartRound;
							timerState.Stop();
							stateStep = 0;
						}
					}
					break;
				}
				case GameModeWave.WaveModeState.StartRound:   // Do start initialization of a round
				{
					roundNo++;
					roundKillCount = 0;
					float pushingTowardsGoal = 0f;
					// The active-zombie cap is 17 + 3 * roundNo, so round 4 gets 29. Round 1
					// overrides it to 10, and the check below lowers it to the emitter's pool size
					// minus 2.
					maxNumActiveZombies = 17 + roundNo * 3;

					switch (roundNo)
					{
						case 1:
							numZombiesInWave = GameModeWave.ZombieCountRound1;
							pushingTowardsGoal = 1.0f;
							newZombieFrequency = 0.35f;
							maxNumActiveZombies = 10;
							break;
						case 2:
							numZombiesInWave = GameModeWave.ZombieCountRound2;
							pushingTowardsGoal = 1.0f;
							newZombieFrequency = 0.45f;
							break;
						case 3:
							numZombiesInWave += 40;
							pushingTowardsGoal = 1.0f;
							newZombieFrequency = 0.55f;
							break;
						default:
							numZombiesInWave += 40;
							pushingTowardsGoal = 1.0f;
							newZombieFrequency = 0.35f;
							break;
					}

					// Every case sets the factor to 1.0, so the requirement equals the full wave
					// size.
					zombieKillReq = (int)(numZombiesInWave * pushingTowardsGoal);

					if (maxNumActiveZombies > zeb.numZombies - 2)
					{
						maxNumActiveZombies = zeb.numZombies - 2;
					}

					state = GameModeWave.WaveModeState.DoRound;
					stateStep = 0;
					timerState.Stop();
					counterZombies = 0;
                    // Track clicks are enabled and gameplay is unpaused for the round; the
                    // last-kill pause in step 6 sets gameplayPaused again.
                    allowClickOnTracks = true;
					gameplayPaused = false;
					break;
				}
				case GameModeWave.WaveModeState.DoRound:	// The round is going
				{
					if (stateStep == 0)
					{
						// Step 0 releases one zombie per frame while under both the cap and a
						// tenth of the wave. For a wave of 60 with a cap of 23, it stops at 6
						// active, then moves to the timed trickle.
						if ((zeb.numActiveZombies < maxNumActiveZombies) && (zeb.numActiveZombies < numZombiesInWave * GameModeWave.MinTimeToWaitBetweenZombies))
						{
							// Very first, empty the world by introducing some zombies fast
							ZombieBehavior zb = zeb.GetFreeZombie();
							if (zb != null)
							{
								zb.SetZombieReady(GetZombieType(0));
								counterZombies++;
							}
						}
						else	// End first empty world stage
						{
							stateStep = 1;
							// 6.28 is about 2π, so the cosine is about 1 and the first trickle
							// wait is about 2 seconds.
							frequencyCounter = 6.28f;
							timerState.Stop();
							timerState.Start(1.0f + Mathf.Cos(frequencyCounter));
						}
					}
					else if (stateStep == 1)
					{
						frequencyCounter += Time.deltaTime * newZombieFrequency;

						if (timerState.done)
						{
							// At most one zombie is released per timer expiry, and only while
							// under the cap; the end check below runs even if none was released.
							if (zeb.numActiveZombies < maxNumActiveZombies)
							{
								ZombieBehavior zb = zeb.GetFreeZombie();
								if (zb != null)
								{
									zb.SetZombieReady(GetZombieType(1));
									counterZombies++;
								}
							}

							// The trickle ends when few zombies are left and they fit in the
							// emitter pool. In round 1 that is at 7 or fewer. In later rounds it
							// is at 1.2 times the cap or fewer, so a cap of 23 switches at 27
							// left.
							int zombiesLeft = numZombiesInWave - counterZombies;
							bool waitUntilAllDead = false;
							if (roundNo == 1 && zombiesLeft <= 7 &&  zombiesLeft <= zeb.numZombies)
							{
								waitUntilAllDead = true;
							}
							else if (roundNo != 1 && zombiesLeft <= maxNumActiveZombies * 1.2f &&  zombiesLeft <= zeb.numZombies)
							{
								waitUntilAllDead = true;
							}

							if (waitUntilAllDead)
							{
								stateStep = 2;
								timerState.Stop();
								// Step 2 waits up to 15 seconds, or less if the field is cleared
								// first, before announcing the final wave.
								timerState.Start(15f);
							}
							else
							{
								// The interval is 1.7 * (1 + cos), which ranges from 0 to 3.4 and
								// is then clamped to 0.1–1.8. A cosine of 0 gives 1.7, and a
								// cosine of 1 gives 3.4, clamped to 1.8.
								float time = (1.0f + Mathf.Cos(frequencyCounter)) * 1.7f;
								if (time < GameModeWave.MinTimeToWaitBetweenZombies)
								{
									time = GameModeWave.MinTimeToWaitBetweenZombies;
								}
								if (time > GameModeWave.MaxTimeToWaitBetweenZombies)
								{
									time = GameModeWave.MaxTimeToWaitBetweenZombies;
								}
								timerState.Start(time);
								lastTimerLength = time;
							}
						}
					}
					else if (stateStep == 2)
					{
						if (timerState.done || zeb.numActiveZombies == 0)
						{
							timerState.Stop();
							stateStep = 3;
							timerState.Start(2f);
							Globals.sp.audioManager.PlayWaveStart();
							labelLevelText1.text = "FINAL WAVE!";
							labelLevelText1.Commit();
							labelLevelText1Transform.localPosition = new Vector3(0f, 0f, labelLevelText1Transform.localPosition.z);
							labelLevelText1Transform.localScale = new Vector3(0f, 0f, 0f);
							lastTween = Go.to(labelLevelText1.transform, 1f, new TweenConfig().scale(Vector3.one, false).setEaseType(EaseType.BackOut));
						}
					}
					else if (stateStep == 3)
					{
						if (timerState.done)
						{
							lastTween = Go.to(labelLevelText1.transform, 0.5f, new TweenConfig().scale(0f, false).setEaseType(EaseType.BackIn));
							timerState.Stop();
							stateStep = 4;
						}
					}
					else if (stateStep == 4)
					{
						// Step 4 only delays for one frame before the final release starts.
						stateStep = 5;
					}
					else if (stateStep == 5)
					{
						// Step 5 releases the rest of the wave at one zombie per frame, with no
						// cap check; GetZombieType(2) makes all of them fast.
						if (counterZombies < numZombiesInWave)
						{
							ZombieBehavior zb = zeb.GetFreeZombie();
							if (zb != null)
							{
								zb.SetZombieReady(GetZombieType(2));
								counterZombies++;
							}
						}
						else
						{
							// All zombies have been released
							stateStep = 6;
						}
					}
					else if (stateStep == 6)
					{
						// The round ends only when no zombies are active; gameplay is paused for
						// the 0.5-second gap before the cheer.
						if (zeb.numActiveZombies == 0)
						{
							// Pause - Then end the round. Last zombie was killed
							stateStep = 7;
							timerState.Start(0.5f);
							Globals.sp.audioManager.PlayLastZombieKilled();
							gameplayPaused = true;
						}
					}
					else if (stateStep == 7)
					{
						// Now end the round
						if (timerState.done)
						{
							Globals.sp.audioManager.PlayAudienceCheer();
							timerState.Stop();
							state = GameModeWave.WaveModeState.EndOfRound;
							stateStep = 0;
						}
					}
					break;
				}
				case GameModeWave.WaveModeState.EndOfRound:
				{
					// Step 6 already waited for an empty field, so this normally passes on the
					// first frame and starts a 0.53-second wait before the panel appears.
					if (zeb.numActiveZombies == 0)
					{
						state = GameModeWave.WaveModeState.RoundSummary;
						stateStep = 0;
						timerState.Start(0.53f);
						allowClickOnTracks = false;

						spriteBarFull.fillAmount = 0.0f;
						float areaWidth = spriteBarEmpty.sprite.outer.width - 2;
						float reqWidth = (float)zombieKillReq / (float)numZombiesInWave;
						reqWidth = areaWidth * reqWidth;
						labelRoundOverHeading.text = "ROUND " + roundNo + " OVER!";
					}
					break;
				}
				case GameModeWave.WaveModeState.RoundSummary:
				{
					if (stateStep == 0)
					{
						// The panel is activated, placed at the origin and tweened in from zero
						// scale, and the kill text starts at 0 before the count-up.
						if (timerState.done)
						{
							NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelRoundOver.gameObject, true);
							Globals.sp.menuAdminBehavior.TransformPanelRoundOver.localScale = Vector3.zero;
							Globals.sp.menuAdminBehavior.TransformPanelRoundOver.position = new Vector3(0, 0, Globals.sp.menuAdminBehavior.TransformPanelRoundOver.position.z);

							lastTween = Go.to(Globals.sp.menuAdminBehavior.TransformPanelRoundOver, 1f, new TweenConfig().scale(new Vector3(1f, 1f, 1f), false).setEaseType(EaseType.BackOut));
							spriteOneMoreRound.transform.localScale = Vector3.zero;

							timerState.Stop();
							timerState.Start(1.3f);
							stateStep = 1;
							spriteTextNumKills.text = "0 / " + numZombiesInWave.ToString("");

							Globals.sp.adminBehavior.StatsWaveModeRound(roundNo);
						}
					}
					else if (stateStep == 1)
					{
						// Color changes of widgets isnt shared between panels, need to manually tell them to redraw
						var panel = Globals.sp.menuAdminBehavior.TransformPanelRoundOver.GetComponent<UIPanel>();
						foreach (var widget in panel.widgets)
							widget.MarkAsChanged();

						if (timerState.done)
						{
							timerState.Stop();
							timerState.Start(1.4f);
							stateStep = 2;
							// Once the panel has settled, its local position is rounded to whole
							// units.
							Globals.sp.menuAdminBehavior.TransformPanelRoundOver.localPosition = NGUITools.Round(Globals.sp.menuAdminBehavior.TransformPanelRoundOver.localPosition);
						}
					}
					else if (stateStep == 2)
					{
						// Until the timer passes the real kill fraction, the bar follows timer
						// progress; after that it holds at the fraction. With 45 of 60 kills, the
						// bar rises to 0.75 and stops there.
						if (timerState.GetProgress() > 0 && (float)roundKillCount / (float)numZombiesInWave >= timerState.GetProgress())
						{
							spriteBarFull.fillAmount = timerState.GetProgress();
						}
						else
						{
							spriteBarFull.fillAmount = (float)roundKillCount / (float)numZombiesInWave;
						}

						if (timerState.done)
						{
							spriteTextNumKills.text = roundKillCount.ToString("") + " / " + numZombiesInWave.ToString("");

							timerState.Stop();
							timerState.Start(0.4f);

							// A round below the requirement plays the fail sound and waits 1.7
							// seconds in step 10 before game over. Otherwise the round passes, and
							// a zero requirement marks the extra round as used.
							if (roundKillCount < zombieKillReq)
							{
								Globals.sp.audioManager.PlayRoundFail();
								stateStep = 10;
								timerState.Stop();
								timerState.Start(1.7f);
							}
							else
							{
								if (zombieKillReq == 0)
								{
									hasUsedOneMoreRoundThisGame = true;
								}
								stateStep = 3;
								// Exactly the wave size in kills counts as perfect: the perfect
								// sprite grows to its captured prefab scale, and the perfect round
								// stat goes up.
								if (roundKillCount == numZombiesInWave)
								{
									lastTween = Go.to(spritePerfect.transform, 0.3f, new TweenConfig().setDelay(0.3f).scale(SizeSpritePerfect, false).setEaseType(EaseType.BackOut));
									Globals.sp.audioManager.PlayCompletedWave();
									Globals.sp.audioManager.PlayAudienceCheer();
									Globals.sp.savegame.currentGameStats.numPerfectRounds++;
								}
								else
								{
									lastTween = Go.to(spritePass.transform, 0.3f, new TweenConfig().setDelay(0.3f).scale(Vector3.one, false).setEaseType(EaseType.BackOut));
									Globals.sp.audioManager.PlayCompletedWave();
								}
							}
						}
						else
						{
							// The count text rises with timer progress but never above the real
							// kills. For a wave of 60 at 50% progress it would show 30, and it
							// stops updating once that value passes roundKillCount.
							int shownKillCount = (int)(numZombiesInWave * timerState.GetProgress());
							if (shownKillCount <= roundKillCount)
							{
								spriteTextNumKills.text = shownKillCount.ToString("") + " / " + numZombiesInWave.ToString("");
							}
						}
					}
					else if (stateStep == 3)
					{
						if (timerState.done)
						{
							// Payout uses the zero-based round index. A perfect round pays 5000 +
							// index * 1000. A non-perfect pass pays 500, 1000 or 1500 for indexes
							// 0 to 2, then (index - 1) * 1000, so roundNo 5 pays 3000. A failed
							// requirement pays 0.
							int scoreToAdd = 0;
							int round = (roundNo - 1);
							if (roundKillCount == numZombiesInWave)
							{
								scoreToAdd = PerfectRoundBonus + round * PerfectRoundBonusExtraPoints;
							}
							else
							{
								if (roundKillCount >= zombieKillReq)
								{
									if (round == 0)
									{
										scoreToAdd = PerfectRoundBonus / 10;
									}
									else if (round == 1)
									{
										scoreToAdd = PerfectRoundBonus / 5;
									}
									else if (round == 2)
									{
										scoreToAdd = (PerfectRoundBonus / 5) + (PerfectRoundBonus / 10);
									}
									else
									{
										scoreToAdd = (round - 1) * (PerfectRoundBonus / 5);
									}
								}
							}
							// Train 0's score adder is cleared before the bonus is added, then the
							// points fly from pointsFlyFromPos.
							Globals.sp.adminBehavior.GetTrain(0).scoreAdder.Clear(false);

							Globals.sp.adminBehavior.GetTrain(0).scoreAdder.AddScore(scoreToAdd);
							Globals.sp.adminBehavior.GetTrain(0).scoreAdder.StartFlying(Globals.sp.adminBehavior.GetTrain(0), false, pointsFlyFromPos, 0);
							
							timerState.Stop();
							timerState.Start(2f);
							stateStep = 4;
						}
					}
					else if (stateStep == 4)
					{
						if (timerState.done)
						{
							timerState.Stop();
							stateStep = 5;

							// After 2 seconds the panel shrinks away, and step 5 waits 0.8 seconds
							// for that tween to end.
							lastTween = Go.to(Globals.sp.menuAdminBehavior.TransformPanelRoundOver, 0.7f, new TweenConfig().scale(0f, false).setEaseType(EaseType.BackIn));
							timerState.Start(0.8f);
						}
					}
					else if (stateStep == 5)
					{
						if (timerState.done)
						{
							timerState.Stop();
							stateStep = 0;
							state = GameModeWave.WaveModeState.ReadyNewRound;

							// The panel is parked 900 units up and deactivated. Both result
							// sprites are set back to full scale, and ReadyNewRound zeroes them
							// again at the end of its countdown.
							Globals.sp.menuAdminBehavior.TransformPanelRoundOver.localPosition = new Vector3(0, 900, Globals.sp.menuAdminBehavior.TransformPanelRoundOver.position.z);
							NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelRoundOver.gameObject, false);
							spritePerfect.transform.localScale = Vector3.one;
							spritePass.transform.localScale = Vector3.one;
						}
					}
					else if (stateStep == 10)	// ROUND FAIL
					{
						if (timerState.done)
						{
							DoWaveModeGameOver();
						}
					}
					break;
				}
				case GameModeWave.WaveModeState.GameOverScreen:
				{
					if (stateStep == 0)
					{
						// The play screen is shown once. Step 1 waits 1.2 seconds, and from step 2
						// on Update leaves this state unchanged.
						Globals.sp.playScreenBehavior.Show(Globals.sp.gameMode, true, 0.0f);
						stateStep = 1;
						timerState.Start(1.2f);
					}
					if (stateStep == 1)
					{
						if (timerState.done)
						{
							timerState.Stop();
							stateStep = 2;
						}
					}
					else if (stateStep >= 2)
					{
						// Wait for user inputs; continue or give up
					}
					break;
				}
				default:
				{
					// Any state value outside the cases above is reported through the assert.
					kTools.sp.Assert("WaveMode.Update - Wrong game state: " + state.ToString());
					break;
				}
			}

			return 0;
		}



		//---------------------------------------------------------------------------
		//--
		//---------------------------------------------------------------------------
		private void DoWaveModeGameOver()
		{
			// Switches to the game over state and tweens the panel away. The tween callback
			// deactivates the panel when it finishes.
			timerState.Stop();
			stateStep = 0;
			state = GameModeWave.WaveModeState.GameOverScreen;

			lastTween = Go.to(Globals.sp.menuAdminBehavior.TransformPanelRoundOver, 0.5f, new TweenConfig().scale(0f, false).setEaseType(EaseType.Linear).onComplete(WaveRoundFailedFinished));

			// The game is marked finished with no zombie winner before the standard finishing
			// steps run.
			zombieWinner = null;
			isFinished = true;

			DoStandardFinishingInstructions();

			Globals.sp.adminBehavior.HideGUI();

			Globals.sp.savegame.allGameStats.numWaveGamesPlayed++;

			// Forces a full garbage collection during the game-over transition.
			System.GC.Collect();
		}


		//---------------------------------------------------------------------------
		//--
		//---------------------------------------------------------------------------
		public override void SetGameFinished(ZombieBehavior winner)
		{
			// When one-more-round is selected and unused, and a requirement is set, it shows the
			// sprite at 0.5 seconds and hides it at 2.7 seconds. It then sets stateStep to 3 in
			// the current state with a 1.2-second timer, consumes the equipment and zeroes the
			// requirement. While the requirement is zero, further calls do nothing and the base
			// finish is never reached.
			if ((Globals.sp.savegame.addonManager.selectionManager.IsSelected(Equipment.Type.OneMoreRound) && hasUsedOneMoreRoundThisGame == false) || zombieKillReq == 0)
			{
				if (zombieKillReq > 0)
				{
					Go.to(spriteOneMoreRound.transform, 0.7f, new TweenConfig().scale(Vector3.one, false).setEaseType(EaseType.SineOut).setDelay(0.5f));
					Go.to(spriteOneMoreRound.transform, 0.7f, new TweenConfig().scale(Vector3.zero, false).setEaseType(EaseType.SineOut).setDelay(2.7f));
					stateStep = 3;
					timerState.Stop();
					timerState.Start(1.2f);
					Globals.sp.savegame.addonManager.ConsumeEquipment(Equipment.Type.OneMoreRound);
					zombieKillReq = 0;
				}
			}
			else
			{
				base.SetGameFinished(winner);
			}
		}


		//---------------------------------------------------------------------------
		//--
		//---------------------------------------------------------------------------
		public override void RegisterKill()
		{
			// This is the only place the round's kill count rises; StartRound resets it.
			roundKillCount++;
		}


		//---------------------------------------------------------------------------
		//--
		//---------------------------------------------------------------------------
		public void WaveRoundFailedFinished(AbstractTween at)
		{
			// Called when the game-over panel tween completes, so the panel is deactivated only
			// after it has shrunk.
			NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelRoundOver.gameObject, false);
		}


		//---------------------------------------------------------------------------
		//--
		//---------------------------------------------------------------------------
		private ZombieBehavior.ZombieType GetZombieType(int section)
		{
			// Section 2, the final release, always gives a fast zombie, and section 1 gives one
			// after a long interval. The clamped maximum of 1.8 seconds counts as long.
			if (section == 2)
			{
				return (ZombieBehavior.ZombieType.fast);
			}

			if (section == 1)
			{
				if (lastTimerLength > 1.5f)
				{
					return (ZombieBehavior.ZombieType.fast);
				}
			}
			// Zombie type is drawn from a random roll that depends on roundNo. Rolls 1 and 2
			// mostly give a normal zombie, with an occasional fast or shield. Any other roll gives a
			// fast zombie.
			int rand = kTools.sp.Random(1, roundNo);
			// Rolls 1 and 2 mostly give a normal zombie, with an occasional fast or shield one;
			// any other roll falls through and gives a fast zombie.
			switch (rand)
			{
			case 1:
				return ((kTools.sp.Random(0, 3) == 0)? ZombieBehavior.ZombieType.fast : ZombieBehavior.ZombieType.normal);
			case 2:
				return ((kTools.sp.Random(0, 5) == 0)? ZombieBehavior.ZombieType.shield : ZombieBehavior.ZombieType.normal);
			}

			return (ZombieBehavior.ZombieType.fast);
		}


		//---------------------------------------------------------------------------
		//--
		//---------------------------------------------------------------------------
		public override bool IsPositionWithinGoalArea(Vector3 pos)
		{
			return (base.IsPositionWithinGoalArea(pos));
		}
	}
}
