/*
 * Runs the standard game mode. Init sets up the rails, applies a selected kill boost and startup
 * powerup, and then starts either the first-run tutorial coroutine or the intro. Each frame,
 * Update lets the base class check for game over, then waits while the tutorial or the intro state
 * machine in DoIntro is still running. After that it tops up active zombies of each type to the
 * counts for the current stage and moves to the next stage as kills pass each threshold.
 * stateStep, timerState and isShowingIntro are shared by Init, the tutorial coroutine and DoIntro,
 * which pass control of the intro between them.
 */
using System.Collections;
using UnityEngine;
using Norvitia;

namespace Norvitia
{
	public class GameModeNormal : GameModeBase
	{
		private const int MaxGameProgress = 9;
		private bool isShowingMainTutorial=false;
		/// <summary>
		/// Kill counts per stage: once numZombiesKilled reaches levelProgressReq[gameProgress],
		/// Update moves to the next stage. For example, 7 kills end stage 0 and 20 end stage 1. The
		/// last entry is never read because the stage stops at MaxGameProgress.
		/// </summary>
		private int[] levelProgressReq = new int[]{ 7, 20,40,70,90,130,180,260,370,580 };
		/// <summary>
		/// Target number of active zombies of each type per stage, indexed by gameProgress. Each of
		/// the four arrays needs an entry for every stage from 0 to MaxGameProgress.
		/// </summary>
		private int[] levelReqNormal = new int[]{ 4, 7, 12,11, 8, 5, 6, 5, 5, 6 };
		private int[] levelReqFast = new int[]{ 0, 0, 1, 3, 7,12,16,16,16,17 };
		private int[] levelReqFatso = new int[]{ 0, 0, 0, 0, 1, 0, 1, 2, 2, 2 };
		private int[] levelReqShield = new int[]{ 0, 0, 0, 0, 0, 0, 0, 2, 2, 3 };

		public GameModeNormal()
		{

		}

		public override void Init(ZombieEmitterBehavior ze, bool isStartingNewMode)
		{
			base.Init(ze, isStartingNewMode);

			// With at least 250 kills recorded in this mode, the first stage ends after one kill
			// instead of 7. The array is an instance field, so the change lasts for this object.
			if (Globals.sp.savegame.allGameStats.zombieKillsInCurrentMode >= 250)
				levelProgressReq [0] = 1;

			gameProgress = 0;

			if (isStartingNewMode)
			{
				AddRails("Left (1)", new Vector3(0,65,10));
				AddRails("Left (2)", new Vector3(0,-120,10));
				AddRails("Up (1)", new Vector3(-179,-16,10));
				AddRails("Up (2)", new Vector3(179,-16,10));

				Globals.sp.adminBehavior.SetRails();
			}
			Globals.sp.audioManager.LevelStart();

			// KillBoost2 takes priority over KillBoost1 when both are selected, and only the
			// chosen one is consumed.
			if (Globals.sp.savegame.addonManager.selectionManager.IsSelected(Equipment.Type.KillBoost2))
			{
				AddonManager.KillBoostAmount = 500;
				Globals.sp.savegame.addonManager.ConsumeEquipment(Equipment.Type.KillBoost2);
			}
			else if (Globals.sp.savegame.addonManager.selectionManager.IsSelected(Equipment.Type.KillBoost1))
			{
				AddonManager.KillBoostAmount = 100;
				Globals.sp.savegame.addonManager.ConsumeEquipment(Equipment.Type.KillBoost1);
			}
			else
				AddonManager.KillBoostAmount = 0;

			if (AddonManager.KillBoostAmount > 0)
			{
				AddonManager.KillBoostPoints = AddonManager.KillBoostAmount*0;

				int level = Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.ScoreBonus);
				if (level == 3)
					AddonManager.KillBoostPoints = (int)(AddonManager.KillBoostPoints * 1.8f);
				else if (level == 2 || level == 1)
					AddonManager.KillBoostPoints = (int)(AddonManager.KillBoostPoints * 1.4f);

				AddonManager.KillBoostPoints /= 10;
				AddonManager.KillBoostPoints *= 10;

				Globals.sp.scoreBehavior.AddPoints(AddonManager.KillBoostPoints, true);

				// We don't use the usual StartBoost() so that we can slowly show zero-ing out the stats during the killboost
				stateStep = -1;
				// stateStep -1 makes DoIntro count the kill display up over these 2 seconds before
				// the boosted kills are registered.
				timerStartBoost.Start(2);
			}

			AddonManager.KillBoostPoints = 0;

			if (Globals.sp.savegame.addonManager.selectionManager.IsSelected(Equipment.Type.StartupPowerup))
			{
				Globals.sp.zombieEmitterBehavior.ActivateBonusItem();
				Globals.sp.savegame.addonManager.ConsumeEquipment(Equipment.Type.StartupPowerup);
			}

			isShowingIntro = true;
			// On the first run the intro is held back. The tutorial coroutine, started on
			// adminBehavior, hands control back to the intro when it ends.
			if (!Globals.sp.options.shownMainTutorial)
			{
				isShowingIntro=false;
				isShowingMainTutorial=true;
				Globals.sp.tutorialBehaviour.WAIT_RAILROAD_TIME+=14;
				Globals.sp.adminBehavior.StartCoroutine(DoMainTutorial());
			}
		}

		IEnumerator DoMainTutorial()
		{
			yield return new WaitForSeconds(1f); 

			// Pulses the goal between normal size and 1.2 times its size with no end. The tween is
			// kept so it can be destroyed once the captions finish.
			lastTween = Go.to(zombieGoal,0.5f,
				new TweenConfig()
				.scale(Vector3.one * 1.2f, false)
				.setEaseType(EaseType.SineInOut)
				.setIterations(-1,LoopType.PingPong));
			yield return new WaitForSeconds(2.300f);

			labelLevelText1.text = "ZOMBIES WALK TOWARDS THE PRIZE";
			labelLevelText1.Commit();
			labelLevelText1Transform.localScale = Vector3.zero;
			labelLevelText1Transform.localPosition = new Vector3(0,64,labelLevelText1Transform.localPosition.z);
			Go.to(labelLevelText1Transform,0.3f,new TweenConfig().scale(Vector3.one, false).setEaseType(EaseType.SineOut));
			yield return new WaitForSeconds(6f);

			Go.to(labelLevelText1Transform, 0.3f, new TweenConfig().scale(Vector3.zero, false).setEaseType(EaseType.SineIn));
			yield return new WaitForSeconds(0.5f);
			labelLevelText1.text = "STOP THEM!";
			labelLevelText1.Commit();
			labelLevelText1Transform.localScale = Vector3.zero;
			labelLevelText1Transform.localPosition = new Vector3(0,-122,labelLevelText1Transform.localPosition.z);
			Go.to(labelLevelText1Transform,0.3f,new TweenConfig().scale(Vector3.one, false).setEaseType(EaseType.SineOut));
			yield return new WaitForSeconds(4);

			Go.to(labelLevelText1Transform,0.3f,new TweenConfig().scale(Vector3.zero, false).setEaseType(EaseType.SineIn));

			lastTween.destroy();
			zombieGoal.localScale = Vector3.one;

			yield return new WaitForSeconds(0.3f);
			isShowingMainTutorial = false;

			isShowingIntro = true;
			labelLevelText1.text = string.Empty;
			labelLevelText1.Commit();
			// Because the 0.01-second timer is already running when DoIntro reaches step 0, the
			// KILL ALL caption is not set up, and the intro moves to step 1 once the timer
			// expires.
			stateStep = 0;
			timerState.Start(0.01f);
			Globals.sp.options.shownMainTutorial = true;
			yield return null;
		}

		/// <summary>
		/// Advances the intro by one step per call and returns true while Update should hold back
		/// spawning. Step -1 is the kill boost count-up, step 0 shows the caption for 2.2 s, step 1
		/// shrinks it over 1 s, steps 2 to 4 show the three countdown images 0.7 s apart, and step
		/// 5 clears the last image.
		/// </summary>
		private bool DoIntro()
		{
			timerState.Update();
			timerStartBoost.Update();
			float timeForEachWave = 0.3f;
			float delayBeforeNextWave = 0.7f;
			float delaySound = 0.3f;

			if (stateStep == -1)
			{
				if (!timerStartBoost.done && timerStartBoost.IsRunning())
				{
					// Shows the count rising with timer progress; for example, a boost of 500
					// reads 250 halfway through.
					Globals.sp.savegame.currentGameStats.numZombiesKilled = (int)(AddonManager.KillBoostAmount * timerStartBoost.GetProgress());
					Globals.sp.scoreBehaviorKills.UpdateKillCount();
				}
				else
				{
					// The displayed count is zeroed, then each boosted kill is passed through
					// RegisterZombieKill one at a time rather than being set directly.
					Globals.sp.savegame.currentGameStats.numZombiesKilled = 0;
					stateStep = 0;

					for (int i = 0; i < AddonManager.KillBoostAmount; i++)
						Globals.sp.adminBehavior.RegisterZombieKill(null, AdminBehavior.ZombieKillType.KillBoost, ZombieBehavior.ZombieType.none);

					Globals.sp.scoreBehaviorKills.UpdateKillCount();
				}
			}
			else if (stateStep == 0)
			{
				if (!timerState.IsRunning())
				{
					timerState.Start(2.2f);
					labelLevelText1.text = "KILL ALL\nZOMBIES!";
					labelLevelText1.Commit();
					labelLevelText1Transform.localScale = Vector3.zero;
					labelLevelText1Transform.localPosition = new Vector3(0,0,labelLevelText1Transform.localPosition.z);
					lastTween = Go.to(labelLevelText1Transform, 1f,
						new TweenConfig()
						.setDelay(1f)
						.scale(Vector3.one, false)
						.setEaseType(EaseType.BackOut)
						);
				}

				if (timerState.IsRunning() && timerState.done)
				{
					lastTween = Go.to(labelLevelText1Transform, 0.7f,
						new TweenConfig()
						.scale(0f, false)
						.setEaseType(EaseType.BackIn)
						);
					Globals.sp.savegame.currentGameStats.numPerfectRounds = 0;

					timerState.Start(1f);
					stateStep = 1;
				}
			}
			else if (stateStep == 1)
			{
				if (timerState.IsRunning() && timerState.done)
				{
					timerState.Stop();
					stateStep = 2;
				}
			}

			// This is not chained with else, so the end of step 1 and the first countdown image
			// happen in the same call.
			if (stateStep == 2)
			{
				imageWaveStart3.transform.localScale = Vector3.zero;
				imageWaveStart2.transform.localScale = Vector3.zero;
				imageWaveStart1.transform.localScale = Vector3.zero;
				lastTween = Go.to(imageWaveStart3.transform, timeForEachWave, new TweenConfig().scale(Vector3.one, false).setEaseType(EaseType.Linear));
				timerState.Stop();
				timerState.Start(delayBeforeNextWave);
				Globals.sp.audioManager.PlayRoundStartCountDelay(delaySound);
				stateStep = 3;
			}
			else if (stateStep == 3)
			{
				if (timerState.done)
				{
					imageWaveStart3.transform.localScale = Vector3.zero;
					lastTween = Go.to(imageWaveStart2.transform, timeForEachWave, new TweenConfig().scale(Vector3.one, false).setEaseType(EaseType.Linear));
					timerState.Stop();
					timerState.Start(delayBeforeNextWave);
					Globals.sp.audioManager.PlayRoundStartCountDelay(delaySound);
					stateStep = 4;
				}
			}
			else if (stateStep == 4)
			{
				if (timerState.done)
				{
					imageWaveStart2.transform.localScale = Vector3.zero;
					lastTween = Go.to(imageWaveStart1.transform, timeForEachWave, new TweenConfig().scale(Vector3.one, false).setEaseType(EaseType.Linear));
					timerState.Stop();
					timerState.Start(delayBeforeNextWave);
					Globals.sp.audioManager.PlayRoundStartDelay(0.25f);
					Globals.sp.audioManager.LevelGameplayStart();
					// The level timer starts as the last countdown image appears.
					levelTimer.Start(0);
					stateStep = 5;
				}
			}
			else if (stateStep == 5)
			{
				if (timerState.done)
				{
					imageWaveStart3.transform.localScale = Vector3.zero;
					imageWaveStart2.transform.localScale = Vector3.zero;
					imageWaveStart1.transform.localScale = Vector3.zero;
					isShowingIntro = false;

					timerState.Stop();
					stateStep = 0;
					return false;
				}
			}

			// From step 5 on, Update already spawns zombies while the last countdown image is
			// still shown.
			if (stateStep >= 5)
				return false;

			return true;
		}

		public override int Update (bool skipLevelTimer=false)
		{
			// A full game over from the base class is passed straight up; every other path returns
			// 0.
			if (base.Update(false) == (int)Enums.GameOverType.full)
				return (int)Enums.GameOverType.full;

			if (isShowingMainTutorial)
				return 0;

			if (isShowingIntro)
				if (DoIntro())
					return 0;

			ZombieBehavior.ZombieType type = ZombieBehavior.ZombieType.none;

			// At most one zombie is readied per call, checking normal, fast, shield and fatso in
			// that order. For example, at stage 0 only normal zombies are topped up, to 4. If no
			// free zombie is available, the slot is tried again on the next call.
			if (zeb.numActiveZombiesNormal < levelReqNormal[gameProgress])
				type = ZombieBehavior.ZombieType.normal;
			else if (zeb.numActiveZombiesFast < levelReqFast[gameProgress])
				type = ZombieBehavior.ZombieType.fast;
			else if (zeb.numActiveZombiesShield < levelReqShield[gameProgress])
				type = ZombieBehavior.ZombieType.shield;
			else if (zeb.numActiveZombiesFatso < levelReqFatso[gameProgress])
				type = ZombieBehavior.ZombieType.fatso;

			if (type != ZombieBehavior.ZombieType.none)
			{
				ZombieBehavior zombie = zeb.GetFreeZombie();

				if (zombie != null)
					zombie.SetZombieReady(type);
			}

			if (gameProgress < MaxGameProgress)
			{
				// The stage advances by at most one step per call, even if the kill count has
				// passed several thresholds.
				if (Globals.sp.savegame.currentGameStats.numZombiesKilled >= levelProgressReq[gameProgress])
				{
					gameProgress++;

					// After the step, stages below 4 use a combo count of 4 for the bonus item and
					// later stages use 8.
					if (gameProgress < 4)
						TrainBehavior.ComboCountBonusItem = 4;
					else
						TrainBehavior.ComboCountBonusItem = 8;
				}
			}

			return 0;
		}

		public override void SetupZombieStartingPosition (ZombieBehavior zombie)
		{
			// Spawn-type zombies keep the direction and position they already have; all other
			// zombies get a random direction.
			if (zombie.type != ZombieBehavior.ZombieType.spawn)
				zombie.direction = kTools.sp.Random(0, 3);

			// Before 50 kills, directions 0 and 1 are remapped to 2 and 3, so early zombies start
			// only in the two cases with the wide x range.
			if (Globals.sp.savegame.currentGameStats.numZombiesKilled < 50)
			{
				if (zombie.direction == 0)
					zombie.direction = 2;
				if (zombie.direction == 1)
					zombie.direction = 3;
			}

			switch (zombie.direction)
			{
			// Cases 0 and 1 place the zombie in a narrow x band near -460 or 470, with y between
			// -290 and 210. Cases 2 and 3 spread x from -440 to 440 in a narrow y band at 190 to
			// 220 or -300 to -280. z is 2 in every case.
			case 0:
				if (zombie.type != ZombieBehavior.ZombieType.spawn)
					zombie.trans.position = new Vector3(kTools.sp.Random(-470, -450), kTools.sp.Random(-290, 210), 2);
				break;

			case 1:
				if (zombie.type != ZombieBehavior.ZombieType.spawn)
					zombie.trans.position = new Vector3(kTools.sp.Random(460, 480), kTools.sp.Random(-290, 210), 2);
				break;

			case 2:
				if (zombie.type != ZombieBehavior.ZombieType.spawn)
					zombie.trans.position = new Vector3(kTools.sp.Random(-440, 440), kTools.sp.Random(190, 220), 2);
				break;

			case 3:
				if (zombie.type != ZombieBehavior.ZombieType.spawn)
					zombie.trans.position = new Vector3(kTools.sp.Random(-440, 440), kTools.sp.Random(-300, -280), 2);
				break;
			}
		}

		/// <summary>
		/// This mode keeps the base goal-area test unchanged.
		/// </summary>
		public override bool IsPositionWithinGoalArea(Vector3 pos)
		{
			return base.IsPositionWithinGoalArea(pos);
		}
	}
}
