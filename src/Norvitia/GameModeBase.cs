using System;
using System.Linq;
using UnityEngine;

namespace Norvitia
{
    public class GameModeBase
    {
        protected ZombieEmitterBehavior zeb;                //Zombie emitter behaviour
        protected GameObject[] tunnels;                     //Tunnels for zombies to crawl out of

        public Transform zombieGoal;                        //Game object that zombie's are targeting
        public kTimer levelTimer;      //Keeps track of the leveltimer - not shown in all game modes
        protected bool showClock;                       //Is the game clock shown for this mode?

        public enum ModeState {                         //Current mode state
            Running,                                    //0 - Game is running
            FinishedStep1,                              //1 - Game has finished
            FinishedStep2,                              //2 - Game has finished
            FinishedStep3,                              //3 - Game has finished
            FinishedStep4,                              //4 - Game has finished
            FinishedStep5,
            FinishedStep6,
            FinishedStep7,
        }
        public  ModeState modeState {get; set;}
        protected tk2dTextMesh labelLevelText1;             //Text giving player info when round starts - should be removed after a few seconds
        protected Transform labelLevelText1Transform;       //Transform of labelLevelText1

        public int gameProgress;                       //Start at 0, each zombie killed incremements this by 1
                                                       //Can also be used passively by gamemode (eg 10 seconds passsed)
                                                       //Used by gamemode to make game progressively harder

        public bool gameplayPaused; //for zombies etc

        protected ZombieBehavior zombieWinner;           //zombie that won round
        protected kTimer finishedTimer;            //Timer used when game is transitioning to finish

        public bool allowClickOnTracks {get; set;}

        public bool isFinished {get; set;}                  //Is game finished?

        public bool allowSignalDelay {get; set;}

        protected tk2dSprite imageWaveStart1, imageWaveStart2, imageWaveStart3;

        protected int stateStep;                       //Step being executed within state
        protected kTimer timerState;                  //Used to count down when game "coundowns" to start of game
        protected bool isShowingIntro;  //is gamemode delaying start of gameplay, showing starting images, so tutorials etc can be shown

        public enum EndExternalEvent {//External events that's not part of gamemode that game is waiting for
            Wait,                   //Waiting for the player's decision
            FinishedYes,            //Player decided to replay game
            FinishededNo,           //Player wants to go back to Home screen
            None,                   //Game end has been processed
        }

        [System.NonSerialized]
        public EndExternalEvent waitForExternalEvent = EndExternalEvent.None;

        protected Tween lastTween;                          //Last tween used by Gamemode
        private float bonusTimeLimit; //set in Init
        protected kTimer timerStartBoost;




        public float CutoffPoint = 300f;
        public float MaxDifficultyLimit = 1200f;
        public float MinDifficultyModifier = 0.5f;

        private kTimer bonusItemMinimumTimer = new kTimer();

        public GameModeBase()
        {
        }

        /// <summary>
        /// Resets round state on every Init; the goal object must exist in the scene under the name
        /// "Zombie Goal" or the lookup fails.
        /// </summary>
        private void  Clear()
        {
            finishedTimer = new kTimer();
            zombieWinner = null;

            allowClickOnTracks = true;
            waitForExternalEvent = EndExternalEvent.None;
            modeState = ModeState.Running;
            isFinished = false;
            allowSignalDelay = true;
            gameplayPaused = false;

            zombieGoal = GameObject.Find("Zombie Goal").transform;

            Globals.sp.menuAdminBehavior.TransformPanelRoundOver.localScale = Vector3.zero;
            if (lastTween != null)
            {
                lastTween.destroy();
            }
            // All three wave images are assigned together in Init, so checking the first is
            // enough.
            if (imageWaveStart1 != null) {
                imageWaveStart1.transform.localScale = Vector3.zero;
                imageWaveStart2.transform.localScale = Vector3.zero;
                imageWaveStart3.transform.localScale = Vector3.zero;
            }
        }
        public ZombieBehavior GetZombieWinner() { return zombieWinner; }

        public virtual int GetCurrentRound() { return 0; }

        //Allows a bonus item to appear?

        public bool AllowsBonusItem()
        {
            switch (Globals.sp.gameMode)
            {
                case Globals.GameMode.Normal: return true;
                case Globals.GameMode.Wave: return true;
                default: return false;
            }
        }

        public virtual void CleanupForMenu()
        {
            if (lastTween != null)
            {
                lastTween.destroy(); lastTween = null;
            }
            // The goal is moved off screen so it does not show behind the menus.
            zombieGoal.transform.position = new Vector3(0, -800);   //Put zombie goal off-screen
            imageWaveStart3.transform.localScale = Vector3.zero;    //Turn off all start waves images
            imageWaveStart2.transform.localScale = Vector3.zero;
            imageWaveStart1.transform.localScale = Vector3.zero;

            stateStep = 0;
            timerState.Stop();
            isShowingIntro = false;
            labelLevelText1.text = "";                              //Turn off intro text
            labelLevelText1.Commit();
            labelLevelText1Transform.localScale = Vector3.zero;

            DisableEquipmentBonus(Equipment.Type.ZBomb);
        }

        public void DisableEquipmentBonus(Equipment.Type type)
        {
            switch (type)
            {
                case Equipment.Type.ZBomb:
                    Globals.sp.adminBehavior.prefabEquipForcefield2.SetActiveRecursively(false);
                    break;
            }
        }

        //Get minimum and maximum time in seconds that a zombie is travelling away from the center
        public virtual void GetZombieSpeed( ZombieBehavior.ZombieType type, out int minTime, out int maxTime )
        {
            // These defaults cover any type not listed in the switch.
            minTime = 12;
            maxTime = 21;

            switch( type )
            {
                case ZombieBehavior.ZombieType.normal:
                    minTime = 12;
                    maxTime = 21;
                    break;
                case ZombieBehavior.ZombieType.fast:
                    minTime = 6;
                    maxTime = 12;
                    break;
                case ZombieBehavior.ZombieType.fatso:
                    minTime = 12;
                    maxTime = 21;
                    break;
                case ZombieBehavior.ZombieType.shield:
                    minTime = 11;
                    maxTime = 18;
                    break;
                case ZombieBehavior.ZombieType.spawn:
                    minTime = 12;
                    maxTime = 21;
                    break;
            }
        }

        public virtual void RegisterKill()
        {
        }

        protected void DoStandardFinishingInstructions()
        {
            Globals.sp.ingameButtonBehavior.HidePauseButton();
            allowClickOnTracks = false;
            Globals.sp.zombieEmitterBehavior.DoFinishedStep1();
            Globals.sp.audienceBehavior.StopCheering();
        }

        public void StartBonusItemLimitTimer()
        {
            // bonusTimeLimit is only assigned in Init for modes other than Crossing, Slaughter and
            // None, so in those modes it keeps whatever value it last had.
            bonusItemMinimumTimer.Start(bonusTimeLimit);
        }

        public bool ShouldGetBonusItemNow(int comboCount)
        {
            // A timer that was never started does not block bonus items; a running timer blocks
            // them until it reports done.
            if (bonusItemMinimumTimer.IsRunning())
            {
                if (!bonusItemMinimumTimer.done) return false;
            }

            int tmpProgress = gameProgress;
            
            // Checked before the floor below, so this extra random skip only applies in Wave mode
            // once the progress value is above 2.
            if (tmpProgress > 2 && Globals.sp.gameMode == Globals.GameMode.Wave && kTools.sp.Random(0,3) == 0)
            {
                return false; //random skip for wave gamemode, in an attempt to make bonusitems more rare
            }

            // The floor keeps the random range above zero at the start of a round, so the first
            // kills still have a real chance of giving a bonus.
            if (tmpProgress < 2) tmpProgress = 2;


            // Example: gameProgress 0 or 1 is raised to 2 and gives a range of 10, while
            // gameProgress 20 gives 100; a higher combo count widens the winning window, and a
            // combo count at or above the range always gives a bonus.
            tmpProgress = (int)(tmpProgress * 5.0f );

            bool isBonus = kTools.sp.Random(0, tmpProgress) <= comboCount;

            return isBonus;
        }
        
        public virtual void Init(ZombieEmitterBehavior ze, bool isStartingNewMode)
        {
            Clear();
            Globals.sp.audienceBehavior.StopCheering();

            float y = -42f; // this had to be decreased by 24px in new multi-res version
            // The z value is derived from y so the goal sorts in depth relative to other sprites;
            // with y = -42 the numerator is -18, divided by half the platform's original screen height.
            zombieGoal.position = new Vector3(0, y, 2f + ((y + 24) / Globals.sp.currentPlatform.OriginalScreenHeight2));
            // Adjusted after the position is set, and before zombieDestination is read below, so
            // zombies target the adjusted position.
            AdjustPosition.AdjustPositionOn(zombieGoal);

            zeb = ze;
            // Zombies aim 48 units above the goal object; IsPositionWithinGoalArea measures
            // against this point, not against the goal itself.
            zeb.zombieDestination = zombieGoal.position + new Vector3(0, 48f, 0); //This is where zombies walk towards

            // These objects are created only when a new mode starts; a restart within the same
            // mode reuses them, so Init must have run once with true before any call with false.
            if (isStartingNewMode)
            {
                levelTimer = new kTimer();
                labelLevelText1 = Globals.sp.zombieEmitterBehavior.LabelLevelText;
                labelLevelText1Transform = labelLevelText1.transform;
                labelLevelText1Transform.localPosition = new Vector3(-2000f, -2000f, labelLevelText1Transform.localPosition.z); //Put off screen
                
                imageWaveStart1 = Globals.sp.zombieEmitterBehavior.SpriteWave1;
                imageWaveStart2 = Globals.sp.zombieEmitterBehavior.SpriteWave2;
                imageWaveStart3 = Globals.sp.zombieEmitterBehavior.SpriteWave3;

                //make sure the state timers are not started
                timerState = new kTimer();

                timerStartBoost = new kTimer();
            }

            // Runs on every Init, so a countdown left over from the previous round never carries
            // into the new one.
            timerState.Stop();
            stateStep = 0;
            showClock = true;  //Default to showing clock

            //Zombie behavior properties. will be adjusted by custom behaviors
            CutoffPoint = 300f;
            MaxDifficultyLimit = 1200f;
            MinDifficultyModifier = 0.5f;


            gameplayPaused = false;
            levelTimer.Stop();


            // Equipment and upgrades are ignored in Crossing, Slaughter and None; those
            // modes keep the forcefield state and the static values from the previous game.
            if (Globals.sp.gameMode != Globals.GameMode.Crossing &&
                Globals.sp.gameMode != Globals.GameMode.Slaughter &&
                Globals.sp.gameMode != Globals.GameMode.None)
            {
                //handle equipment

                if (Globals.sp.savegame.addonManager.selectionManager.IsSelected(Equipment.Type.ZBomb))
                {

                    Globals.sp.adminBehavior.prefabEquipForcefield2.SetActiveRecursively(true);
                    Globals.sp.savegame.currentGameStats.equipForceField2Active = 1;
                }
                else
                {
                    Globals.sp.savegame.currentGameStats.equipForceField2Active = 0;
                }

                //Handle the KillsBonus250 here
                if (Globals.sp.savegame.addonManager.selectionManager.IsSelected(Equipment.Type.KillsBonus250))
                {
                    AddonManager.KillsBonus250Active = true;
                    // Consumed at round start, so each round that begins with this item selected
                    // uses one up, win or lose.
                    Globals.sp.savegame.addonManager.ConsumeEquipment(Equipment.Type.KillsBonus250);
                }
                else
                {
                    AddonManager.KillsBonus250Active = false;
                }
            }

            // Reset here so Crossing and Slaughter never keep a faster train speed left by an
            // earlier mode.
            TrainBehavior.speed = 2f;

            if (Globals.sp.gameMode != Globals.GameMode.Crossing && 
                Globals.sp.gameMode != Globals.GameMode.Slaughter &&
                Globals.sp.gameMode != Globals.GameMode.None)
            {
                //get the time limit for bonus items here,
                //this is depending on upgradeMoreBonusItems
                bonusTimeLimit = 16f;
                // Higher upgrade levels give a shorter wait between bonus items: 16, 11, 7 and 5
                // seconds for levels 0 to 3.
                if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.MoreBonutItems) == 3)
                {
                    bonusTimeLimit = 5f;
                }
                else if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.MoreBonutItems) == 2)
                {
                    bonusTimeLimit = 7f;
                }
                else if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.MoreBonutItems) == 1)
                {
                    bonusTimeLimit = 11f;
                }


                BonusItemBehavior.SlowMotionTimeLimit = 14f;
                if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.SlowMotion) == 3)
                {
                    BonusItemBehavior.SlowMotionTimeLimit = 28f;
                }
                else if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.SlowMotion) == 2)
                {
                    BonusItemBehavior.SlowMotionTimeLimit = 24f;
                }
                else if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.SlowMotion) == 1)
                {
                    BonusItemBehavior.SlowMotionTimeLimit = 19f;
                }

                BonusItemBehavior.FireTrainTimeLimit = 12f;
                if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.FireTrain) == 3)
                {
                    BonusItemBehavior.FireTrainTimeLimit = 26f;
                }
                else if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.FireTrain) == 2)
                {
                    BonusItemBehavior.FireTrainTimeLimit = 23f;
                }
                else if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.FireTrain) == 1)
                {
                    BonusItemBehavior.FireTrainTimeLimit = 18f;
                }

                // Both values are reset before the checks, so a level with no match leaves mass
                // death with 0 points and no doubling.
                BonusItemBehavior.MassDeathPoints = 0;
                BonusItemBehavior.doubleMassDeathKillsActive = false;
                if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.MassDeath) == 3)
                {
                    BonusItemBehavior.MassDeathPoints = 2;
                    BonusItemBehavior.doubleMassDeathKillsActive = true;
                }
                else if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.MassDeath) == 2)
                {
                    BonusItemBehavior.MassDeathPoints = 1;
                    BonusItemBehavior.doubleMassDeathKillsActive = true;
                }
                else if (Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.MassDeath) == 1)
                {
                    BonusItemBehavior.MassDeathPoints = 1;
                }

                TrainBehavior.speed = 2f;
                if (Globals.sp.savegame.addonManager.selectionManager.IsSelected(Equipment.Type.FasterTrains))
                {
                    // Lower values are faster here, so the speed value works as a travel time
                    // rather than a rate.
                    TrainBehavior.speed = 1.5f;
                    Globals.sp.savegame.addonManager.ConsumeEquipment(Equipment.Type.FasterTrains);
                }
            }
        }

        public virtual void SetGameFinished(ZombieBehavior winner)
        {
            zombieWinner = winner;
            modeState = ModeState.FinishedStep1;
            isFinished = true;
            levelTimer.Pause();
            Globals.sp.tutorialBehaviour.DisableTutorialPowerup(false);
            Globals.sp.tutorialBehaviour.DisableTutorialRailroad();
        }

        public void OnGamePaused()
        {
            allowClickOnTracks = false;
        }

        public void OnGameUnPaused()
        {
            allowClickOnTracks = true;
        }

        //Returning non-zero signals that game should be suspended (eg if it's doing spesial animations)
        //Typically isn't doing anything if it's running
        public virtual int Update(bool skipLevelTimer = false)
        {
            // Callers pass true when a mode handles its own level timer, so it is not advanced
            // twice in one frame.
            if( !skipLevelTimer ) levelTimer.Update();
            
            // Updated on every frame, even during the end sequence, so the minimum gap between
            // bonus items keeps running.
            bonusItemMinimumTimer.Update();
            

            if (showClock)
            {
                // Only Slaughter and Crossing show the whole part of the clock; Crossing also sets
                // the last clock flag.
                bool showWholePart = (Globals.sp.gameMode == Globals.GameMode.Slaughter || Globals.sp.gameMode == Globals.GameMode.Crossing);
                Globals.sp.gameClock.text = levelTimer.GetClockString(showWholePart, false, false, false, Globals.sp.gameMode == Globals.GameMode.Crossing); 
                Globals.sp.gameClock.Commit();
            }
   
            switch (modeState)
            {
                case ModeState.Running:
                    return 0;
                // Each step runs once and then advances, so the finishing instructions and sounds
                // play only one time per round end.
                case ModeState.FinishedStep1:  //Last Zombie killed
                    DoStandardFinishingInstructions();
                    if(Globals.sp.gameMode == Globals.GameMode.Crossing) {
                        if(zombieWinner == null) {
                            Globals.sp.audioManager.PlayCrossingPlayerWin();
                        } else
                        {
                            Globals.sp.audioManager.PlayZombieWins();
                        }
                    } else
                    {
                        Globals.sp.audioManager.PlayZombieWins();
                    }
                    modeState = ModeState.FinishedStep2;
                    // zombieWinner is null when the round ended without a zombie reaching the
                    // goal, as in a Crossing win.
                    if (zombieWinner != null) zombieWinner.StartAnimWin();  //If Zombie reaches goal and got bonus, play animations and let player know they lost
                    finishedTimer.Start(1.0f);
                    return 1; //Not done - transistion to round finished screen

                case ModeState.FinishedStep2:
                    finishedTimer.Update();
                    if (finishedTimer.done)
                    {
                        Globals.sp.zombieEmitterBehavior.DoFinishedStep2(false);
                        finishedTimer.Start(1.0f);
                        modeState = ModeState.FinishedStep3;

                        Globals.sp.audioManager.PlayBonusBoo();
                    }
                    return 1;
                case ModeState.FinishedStep3:
                    finishedTimer.Update();
                    if (finishedTimer.done)
                    {
                        Globals.sp.ingameButtonBehavior.DoRoundOverProcessing();
                        finishedTimer.Stop();
                        modeState = ModeState.FinishedStep4;
                
                    }
                    return 1;
                case ModeState.FinishedStep4:
                    // The round-over screen sets Wait while the player chooses; the sequence stays
                    // here until it is changed to another value.
                    if (waitForExternalEvent != EndExternalEvent.Wait)
                    {
                        if (waitForExternalEvent == EndExternalEvent.FinishededNo)
                        {
                            // Going home clears the board first and waits 3 seconds so the death
                            // animations can finish; a replay only waits 1 second.
                            KillAllZombies(false);
                            finishedTimer.Start(3.0f); //wait until zombies are gone
                        }
                        else
                        {
                            finishedTimer.Start(1.0f);
                            System.GC.Collect();
                        }
                        
                        modeState = ModeState.FinishedStep5;
                    }

                    return 1;
                case ModeState.FinishedStep5:
                    // Stays on this step while the tutorial for dying is still active, so the play
                    // screen never opens over it.
                    if (!Globals.sp.tutorialBehaviour.ActivateTutorialDied()) {
                        modeState = ModeState.FinishedStep6;
                    }
                    return 1;
                case ModeState.FinishedStep6:
                    if (waitForExternalEvent != EndExternalEvent.Wait) { // if we really are finished
                        finishedTimer.Update();
                        if (finishedTimer.done)
                        {
                            ShowPlayScreen();
                            modeState = ModeState.FinishedStep7;
                            finishedTimer.Stop();
                        }
                    }

                    return 1;
                // Final step: it keeps returning 1 until Init or Clear sets the state back to
                // Running.
                case ModeState.FinishedStep7:
                    return 1;
            }
            return 0;
        }

        protected void ShowPlayScreen()
        {
            Globals.sp.playScreenBehavior.Show(Globals.sp.gameMode, true, 0f);
        }

        public void KillAllZombies( bool isMassFOrcefieldDeath = false )
        {
            foreach (ZombieBehavior z in Globals.sp.zombieEmitterBehavior.zombies)
            {
                // Dead zombies are skipped so no zombie can die twice.
                if( z.state != ZombieBehavior.ZombieState.Dead )
                {
                    if( isMassFOrcefieldDeath ) z.DeathByForcefield();
                    else z.DeathByPrize();
                }
            }
        }

        //Which direction is fatso special police zombie pushed?
        public virtual void GetFatsoSpawnDirection(ref bool horz, ref float pushDirX, ref float pushDirY, TrainBehavior trainBehavior, Transform trans)
        {
            if (trainBehavior.railBehavior.isHorizontal)
            { //Fatso Zombie is pushed up or down, in opposite directions than train
                if (trainBehavior.rails.transform.position.y > trans.position.y)
                {
                    pushDirY = -1;
                }
                else
                {
                    pushDirY = 1;
                }
                horz = true;
            }
            else
            { //Fatso Zombie is pushed left and right, in opposite directions than train
                if (trainBehavior.rails.transform.position.x > trans.position.x)
                {
                    pushDirX = -1;
                }
                else
                {
                    pushDirX = 1;
                }
                horz = false;
            }

            //Change direction if it lands inside goal area
            if (Globals.sp.currentGameMode.IsPositionWithinGoalArea(trans.position))
            {
                if (horz)
                {
                    pushDirY = pushDirY * -1;
                }
                else
                {
                    pushDirX = pushDirX * -1;
                }
            }
        }

        public virtual void SetupZombieStartingPosition(ZombieBehavior zombie)
        {
            // Spawn zombies keep the direction and position they were given when created; only
            // other types get a random side here.
            if (zombie.type != ZombieBehavior.ZombieType.spawn) zombie.direction = kTools.sp.Random(0, 3);
            
            // Directions 0 and 1 place zombies beyond the left and right edges, 2 and 3 near the
            // top and bottom.
            switch (zombie.direction)
            {
                case 0:
                    if (zombie.type != ZombieBehavior.ZombieType.spawn) zombie.trans.position = new Vector3(kTools.sp.Random(-470, -450), kTools.sp.Random(-290, 210), 2f);
                    break;
                case 1:
                    if (zombie.type != ZombieBehavior.ZombieType.spawn) zombie.trans.position = new Vector3(kTools.sp.Random(460, 480), kTools.sp.Random(-290, 210), 2f);
                    break;
                case 2:
                    if (zombie.type != ZombieBehavior.ZombieType.spawn) zombie.trans.position = new Vector3(kTools.sp.Random(-440, 440), kTools.sp.Random(190, 220), 2f);
                    break;
                case 3:
                    if (zombie.type != ZombieBehavior.ZombieType.spawn) zombie.trans.position = new Vector3(kTools.sp.Random(-440, 440), kTools.sp.Random(-300, -280), 2f);
                    break;
            }
        }

        public virtual bool IsPositionWithinGoalArea(Vector3 pos)
        {
            // Crossing and Slaughter test only the y band, so a zombie at any x within 20 units of
            // the target height counts as inside.
            if (Globals.sp.gameMode == Globals.GameMode.Crossing || Globals.sp.gameMode == Globals.GameMode.Slaughter)
            {
                if (pos.y > zeb.zombieDestination.y - 20 && pos.y < zeb.zombieDestination.y + 20) return true;
            }
            else
            {
                if (pos.x > zeb.zombieDestination.x - 20 && pos.x < zeb.zombieDestination.x + 20) if (pos.y > zeb.zombieDestination.y - 20 && pos.y < zeb.zombieDestination.y + 20) return true;
            }

            return false;
        }

        //Add rails and spawn a number of zombies. Name is UP,LEFT,DOWN,RIGHT
        protected void AddRails(string name, Vector3 pos)
        {
            GameObject go;
            
            bool isLeft = false;
            
            // Only names containing "Left" use the left prefab, which has a second rail sprite
            // that is faded in below.
            if (name.Contains("Left"))
            {
                go = UnityEngine.Object.Instantiate(zeb.standardRailPrefabLeft) as GameObject;
                isLeft = true;
            }
            else
            {
                go = UnityEngine.Object.Instantiate(zeb.standardRailPrefabUp) as GameObject;
            }

            go.name = "Rail " + name;
            go.transform.position = pos;
            GameObject train = UnityEngine.Object.Instantiate(zeb.standardTrain) as GameObject;

            train.name = "Train " + name;
            TrainBehavior trainBehavior = train.GetComponent<TrainBehavior>();
            trainBehavior.SetupTrain();

            RailBehavior railBehavior = go.GetComponent<RailBehavior>();
            railBehavior.SetupRail();

            tk2dSprite texture = go.transform.FindChild("Rail").GetComponent<tk2dSprite>();
            // Rails start fully transparent and fade to white over half a second.
            texture.color = new Color(1, 1, 1, 0.0f);

            Go.to(texture, 0.5f, new TweenConfig().colorProp("color", Color.white));

            if (isLeft)
            {
                tk2dSprite texture2 = go.transform.FindChild("Rail2").GetComponent<tk2dSprite>();
                texture2.color = new Color(1, 1, 1, 0.0f);

                Go.to(texture2, 0.5f, new TweenConfig().colorProp("color", Color.white));
            }

            if (Globals.sp.gameMode == Globals.GameMode.Crossing) {
                // In Crossing the collider is made 100 units taller than the prefab.
                go.GetComponent<BoxCollider>().size = go.GetComponent<BoxCollider>().size + new Vector3(0, 100f, 0);
            }
        }
    }
}
