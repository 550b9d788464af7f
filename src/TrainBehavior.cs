/*
 * Runs one train on its rail: it picks the rail and direction from the object's name, drives to a
 * fixed destination and snaps back to its start. SetupTrain must run after Awake and before
 * NotifyStartTrain, because SetupRailConnection sets rails, type and start position, and
 * SetupTrainType then reads them. DriveTrain parks the collider far away while the train is idle
 * and moves the train home when a run ends. Update advances the move tween, launches the score
 * adder and keeps the rail burning in fire mode. Hits on this trigger with collision enabled crash
 * both trains, and after a delay both reset. The static speed and ComboCountBonusItem are shared
 * by every train.
 */
using Norvitia;
using UnityEngine;
using System;

    public class TrainBehavior : MonoBehaviour
    {
        public enum TrainState
        {
             idle,
             driving,
             chrashed
        }

        public enum TrainType
        {
             horizontal,
             vertical
        }

        /// <summary>
        /// Compared with == in HitZombie, so cheering starts once per run, on the 4th hit.
        /// </summary>
        private const int ComboCountCheer = 4;
        /// <summary>
        /// Compared with &gt;= in HitZombie, so each hit from the 8th on can spawn a bonus item.
        /// Clear and SetupTrain set it back to 8 for every train at once.
        /// </summary>
        public static int ComboCountBonusItem = 8;

        /// <summary>
        /// Horizontal trains end this far in x from their start position.
        /// </summary>
        private const float HorizontalDriveLength = 2150f;
        /// <summary>
        /// Vertical trains end this far below the negative original screen height.
        /// </summary>
        private const float VerticalDriveLengthPastScreen = 400;
        public const float RegularSpeed = 2.0f;

        /// <summary>
        /// Read only when a run starts, in FsmCallTrainStarted, so a change takes effect from each
        /// train's next start.
        /// </summary>
        public static float speed = RegularSpeed;

        // Vars in inspector
        public tk2dAnimatedSprite AnimTrainSmoke = null;

        /// <summary>
        /// Hits in the current run. Cleared when the train stops, crashes, is set up or is cleared.
        /// </summary>
        private int comboCount = 0;

        [NonSerialized]
        public ScoreAdderBehavior scoreAdder = null;

        // Drive
        private DriveTrain driveTrain = null;        

        /// <summary>
        /// True only between DriveTrain.Start and ResetTrainPosition, so trains parked at their
        /// start ignore overlaps.
        /// </summary>
        private bool enableTrainTrainCollision = false;

        /// <summary>
        /// Delays DoTrainTrainCrash: 1.2 s for the train whose trigger fired and 1 s for the train
        /// it notifies.
        /// </summary>
        private kTimer crashTimer = null;
        private bool isOnFire = false;
        /// <summary>
        /// initFireTrain asks for fire on the next start. deInitFireTrain asks to put the fire out
        /// once the train is idle. playFireEffect holds back the drive sound for one run.
        /// </summary>
        private bool initFireTrain = false;
        private bool deInitFireTrain = false;
        private bool playFireEffect = false;

        private tk2dAnimatedSprite animVerticalTrain;
        private tk2dAnimatedSprite animHorizontalTrain;
        private int animIdEngineHorizontal;
        private int animIdEngineHorizontalFire;
        private int animIdEngineVertical;
        private int animIdEngineVerticalFire;

        // Train components
        [NonSerialized]
        public kTween ktween = null;
        [NonSerialized]
        public TrainType type;
        [NonSerialized]
        public TrainState state;
        [NonSerialized]
        public GameObject rails;
        [NonSerialized]
        public RailBehavior railBehavior;
        [NonSerialized]
        public Transform trans;

        // Fading out
        private Tween TweenFadingOut = null;

        // ---------------------------------------------------------------
        //                           Methods:
        // ---------------------------------------------------------------

        private void Awake()
        {
            // Cached first: ktween.Init takes it, and DriveTrain.SetVariables later reads
            // train.trans.
            trans = transform;

            ktween = new kTween();
            ktween.Init(trans);
            driveTrain = new DriveTrain(this);
            crashTimer = new kTimer();

            // Set up animations
            animHorizontalTrain = trans.FindChild("Horizontal").transform.FindChild("Engine Left").gameObject.GetComponent<tk2dAnimatedSprite>();
            animVerticalTrain = trans.FindChild("Vertical").transform.FindChild("Engine Up").gameObject.GetComponent<tk2dAnimatedSprite>();
            animIdEngineHorizontal = animHorizontalTrain.GetClipIdByName("Train Engine Horizontal");
            animIdEngineHorizontalFire = animHorizontalTrain.GetClipIdByName("Train Engine Horizontal Fire");
            animIdEngineVertical = animVerticalTrain.GetClipIdByName("Train Engine Vertical");
            animIdEngineVerticalFire = animVerticalTrain.GetClipIdByName("Train Engine Vertical Fire");

            // The smoke is shown only by FsmCallTrainCrashed and hidden again by DoTrainTrainCrash
            // or RestartGame.
            AnimTrainSmoke.gameObject.active = false;
        }

        /// <summary>
        /// Needs SetupTrain to have run first, because ResetTrainPosition uses the collider and
        /// rail that SetVariables stored.
        /// </summary>
        public void Clear()
        {
            comboCount = 0;
            ktween.Stop();
            crashTimer.Stop();
            driveTrain.ResetTrainPosition();
            scoreAdder.Clear(true);
            ComboCountBonusItem = 8;
            // ResetTrainPosition has just set state to idle through FsmCallTrainStopped, so a
            // burning train loses its fire graphics right away instead of later.
            DeInitFireTrain();
            isOnFire = false;
            initFireTrain = false;
            playFireEffect = false;
        }

        /// <summary>
        /// Only the horizontal tween is stored, and while it is set, Update and OnTriggerEnter do
        /// nothing. All three tweens call FadeOutComplete when they finish.
        /// </summary>
        public void FadeOutAndClear()
        {
            // Fade out the train
            TweenFadingOut = Go.to(animHorizontalTrain, 0.5f, new TweenConfig().colorProp("color", new Color(1, 1, 1, 0)).onComplete(FadeOutComplete));
            Go.to(animVerticalTrain, 0.5f, new TweenConfig().colorProp("color", new Color(1, 1, 1, 0)).onComplete(FadeOutComplete));
            Go.to(AnimTrainSmoke, 0.5f, new TweenConfig().colorProp("color", new Color(1, 1, 1, 0)).onComplete(FadeOutComplete));
        }

        public void FadeOutComplete(AbstractTween at)
        {
            TweenFadingOut = null;
            Destroy(trans.gameObject);
        }

        public void RestartGame()
        {
            AnimTrainSmoke.gameObject.active = false;
        }

        private void Update()
        {
            // A fading train is frozen: no crash timer, no movement, no scoring.
            if (TweenFadingOut != null)
            {
                return;
            }

            // Crash timer            
            if (crashTimer.IsRunning())
            {
                crashTimer.Update();

                if (crashTimer.done)
                {
                    DoTrainTrainCrash();
                    crashTimer.Stop();
                }
            }

            // Driving
            ktween.Update();
            // Reaching the destination sends the train home. ResetTrainPosition also sets state to
            // idle and notifies the rail.
            if (ktween.IsFinished())
            {
                driveTrain.ResetTrainPosition();
            }

            if (ktween.GetPercent() > 0)
            {
                // Check if score has passed by train
                if (ktween.GetPercent() >= 60 && scoreAdder.state == ScoreAdderBehavior.ScoreAdderState.idle)
                {
                    scoreAdder.StartFlying(this);
                }

                // Fire train
                if (isOnFire)
                {
                    // The fire sound plays once per run, at 3 on the tween's percent scale.
                    // FsmCallTrainStarted re-arms it.
                    if (playFireEffect && ktween.GetPercent() >= 3.0f)
                    {
                        Globals.sp.audioManager.PlayFireTrainDrive();
                        playFireEffect = false;
                    }

                    // Called every frame while a burning train is moving.
                    railBehavior.StartFire();
                }
            }
        }

        public void SetupTrain()
        {
            animHorizontalTrain.color = Color.white;
            animVerticalTrain.color = Color.white;
            AnimTrainSmoke.color = Color.white;
            state = TrainState.idle;
            comboCount = 0;
            // Set position on z-axis
            trans.position = new Vector3(trans.position.x, trans.position.y, 1);
            SetupRailConnection();
            SetupTrainType();
            scoreAdder = Globals.sp.scoreBehavior.GetFreeScoreAdder();
            ComboCountBonusItem = 8;
            isOnFire = false;
            deInitFireTrain = false;
            playFireEffect = false;
        }

        // Calculates direction and type; uses name to establish connection
        public void SetupRailConnection()
        {
            // The object's name picks the rail and the direction. For example, "Train Left (2)"
            // starts 1025 beyond the left screen edge, 267 below its rail.
            switch (base.name)
            {
                case "Train Left (1)":
                    rails = GameObject.Find("Rail Left (1)");
                    type = TrainType.horizontal;
                    trans.position = new Vector3(-NorvitiaPlatform.ScreenEdgeX - 1025, rails.transform.position.y - 267, 1);
                    break;

                case "Train Left (2)":
                    rails = GameObject.Find("Rail Left (2)");
                    type = TrainType.horizontal;
                    trans.position = new Vector3(-NorvitiaPlatform.ScreenEdgeX - 1025, rails.transform.position.y - 267, 1);
                    break;

                case "Train Left (3)":
                    rails = GameObject.Find("Rail Left (3)");
                    type = TrainType.horizontal;
                    trans.position = new Vector3(-NorvitiaPlatform.ScreenEdgeX - 1025, rails.transform.position.y - 267, 1);
                    break;
                case "Train Up (1)":
                    rails = GameObject.Find("Rail Up (1)");
                    type = TrainType.vertical;
                    trans.position = new Vector3(rails.transform.position.x - 525, rails.transform.position.y + 550, 1);
                    break;

                case "Train Up (2)":
                    rails = GameObject.Find("Rail Up (2)");
                    type = TrainType.vertical;
                    trans.position = new Vector3(rails.transform.position.x - 525, rails.transform.position.y + 550, 1);
                    break;

                default:
                    // For an unknown name, rails keeps its previous value, so the null check and
                    // GetComponent below depend on that value.
                    kTools.sp.Assert("TrainBehavior.Start(): Invalid train name. Use correct name or update switch(name) in Start()");
                    break;
            }

            // Find local adjustment
            AdjustPosition.AdjustPositionOn(this.gameObject.transform);

            if (rails == null)
            {
                kTools.sp.Assert("TrainBehavior.Start(): Rails was not set for '" + base.name + "'. Update code in Start(), or add correct rails to scene.");
            }

            railBehavior = rails.GetComponent<RailBehavior>();
        }

        public void SetupTrainType()
        {
            // Activates only the child that matches type and deactivates the other one. The
            // collider comes from the active child.
            GameObject go = null;
            switch (type)
            {
                case TrainType.horizontal:
                    go = trans.FindChild("Horizontal").gameObject;
                    go.SetActiveRecursively(true);

                    if (go == null)
                    {
                        Debug.Log("activeDirection null");
                    }

                    // A horizontal run keeps y and ends 2150 to the right. A start x of -E-1025
                    // gives a destination x of -E+1125.
                    driveTrain.SetVariables(go.transform.FindChild("Collider Left").gameObject, rails.GetComponent<RailBehavior>(), new Vector3(trans.position.x + HorizontalDriveLength, gameObject.transform.position.y, 1));
                    trans.FindChild("Vertical").gameObject.SetActiveRecursively(false);
                    animHorizontalTrain.Play(animIdEngineHorizontal);
                    AnimTrainSmoke.gameObject.transform.localPosition = new Vector3(937, 403, -2);
                    break;

                case TrainType.vertical:
                    go = trans.FindChild("Vertical").gameObject;
                    go.SetActiveRecursively(true);

                    // A vertical run keeps x and ends 400 below the negative original screen
                    // height.
                    driveTrain.SetVariables(go.transform.FindChild("Collider Up").gameObject, rails.GetComponent<RailBehavior>(), new Vector3(gameObject.transform.position.x, -Globals.sp.currentPlatform.OriginalScreenHeight - VerticalDriveLengthPastScreen, 1));
                    trans.FindChild("Horizontal").gameObject.SetActiveRecursively(false);
                    animVerticalTrain.Play(animIdEngineVertical);
                    AnimTrainSmoke.gameObject.transform.localPosition = new Vector3(524, -10, -2);
                    break;
            }
        }

        /// <summary>
        /// Only records the request; the fire is applied at the next FsmCallTrainStarted. It also
        /// cancels a pending switch-off.
        /// </summary>
        public void InitFireTrain()
        {
            initFireTrain = true;
            deInitFireTrain = false;
        }

        /// <summary>
        /// Stop comes before Play so that the fire clip replaces the running engine clip.
        /// </summary>
        private void TurnOnFireTrain(bool initFireRail = true)
        {
            isOnFire = true;

            switch (type)
            {
                case TrainType.horizontal:
                    animHorizontalTrain.Stop();
                    animHorizontalTrain.Play(animIdEngineHorizontalFire);
                    break;

                case TrainType.vertical:
                    animVerticalTrain.Stop();
                    animVerticalTrain.Play(animIdEngineVerticalFire);
                    break;
            }

            if (initFireRail)
            {
                railBehavior.InitFireTrain();
            }
        }

        /// <summary>
        /// Putting out the fire is deferred while the train drives or is crashed.
        /// FsmCallTrainStopped finishes it once deInitFireTrain is set.
        /// </summary>
        public void DeInitFireTrain()
        {
            initFireTrain = false;

            if (!isOnFire)
            {
                return;
            }

            if (state == TrainState.idle)
            {
                DeActivateFireGraphics();
            }
            else
            {
                deInitFireTrain = true;
            }
        }

        /// <summary>
        /// Restores the normal engine clip and tells the rail the fire is over.
        /// </summary>
        private void DeActivateFireGraphics()
        {
            switch (type)
            {
                case TrainType.horizontal:
                    animHorizontalTrain.Stop();
                    animHorizontalTrain.Play(animIdEngineHorizontal);
                    break;

                case TrainType.vertical:
                    animVerticalTrain.Stop();
                    animVerticalTrain.Play(animIdEngineVertical);
                    break;
            }

            deInitFireTrain = false;
            isOnFire = false;
            railBehavior.DeInitFireTrain();
        }

        /// <summary>
        /// Example: on the 4th hit the audience cheers. On the 8th hit a bonus item is possible if
        /// none exists and the game mode agrees, and the audience reaction plays. The score added
        /// and the returned value both grow with comboCount.
        /// </summary>
        public int HitZombie()
        {
            comboCount++;

            if (comboCount == ComboCountCheer)
            {
                Globals.sp.audienceBehavior.StartCheering();
            }

            if (comboCount >= ComboCountBonusItem && !Globals.sp.zombieEmitterBehavior.hasExistingBonusItem && (Globals.sp.currentGameMode.ShouldGetBonusItemNow(comboCount)))
            {
                Globals.sp.zombieEmitterBehavior.ActivateBonusItem();
            }

            if (comboCount == 8)
            {
                Globals.sp.audioManager.PlayAudienceReaction();
            }

            scoreAdder.AddZombieScore(comboCount);

            return comboCount;
        }

        /// <summary>
        /// Handles the other train in a collision. It passes null, so the crash is not sent back to
        /// the train that reported it.
        /// </summary>
        public void NotifyCrash()
        {
            crashTimer.Start(1);            
            FsmCallTrainCrashed(null);
        }

        // ------------------------
        // FSM state changes
        // ------------------------

        public void FsmCallTrainStarted()
        {
            if (initFireTrain)
            {
                TurnOnFireTrain();
            }

            state = TrainState.driving;

            // Sets the destination that SetupTrainType computed, at the current shared speed.
            ktween.StartMoveTo(driveTrain.destination, speed);

            if (isOnFire)
            {
                playFireEffect = true;
            }
        }

        public void FsmCallTrainStopped()
        {
            // Runs before comboCount is cleared below, so the finished run's combo is the one
            // counted.
            if (Globals.sp.gameMode == Globals.GameMode.Slaughter && comboCount >= 25)
            {
                Globals.sp.savegame.currentGameStats.numBigCombos++;
            }

            Globals.sp.savegame.currentGameStats.CountCombo(comboCount);

            state = TrainState.idle;
            comboCount = 0;

            if (deInitFireTrain)
            {
                DeActivateFireGraphics();
            }
        }

        public void FsmCallTrainCrashed(GameObject go)
        {
            // The smoke fade-in starts only on the first crash call, so repeated calls don't
            // restart it.
            if (state != TrainState.chrashed)
            {
                AnimTrainSmoke.color = new Color(1, 1, 1, 0);
                Go.to(AnimTrainSmoke, 0.25f, new TweenConfig().colorProp("color", Color.white));
                AnimTrainSmoke.Play();
                AnimTrainSmoke.gameObject.active = true;
            }

            state = TrainState.chrashed;
            comboCount = 0;
            // The train stays where it crashed until the crash timer calls DoTrainTrainCrash.
            ktween.Stop();

            if (go != null)
            {
                go.GetComponent<TrainBehavior>().NotifyCrash();
            }
        }

        // ***********************
        // Collision detection
        // ***********************

        public void SetAllowTrainTrainCollision(bool enable)
        {
            enableTrainTrainCollision = enable;
        }

        private void OnTriggerEnter(Collider c)
        {
            if (TweenFadingOut != null)
            {
                return;
            }

            // Counts only while collision is enabled, and only against colliders on layer 9.
            if (enableTrainTrainCollision && c.gameObject.layer == 9)
            {
                Globals.sp.savegame.allGameStats.numTrainCrashes++;

                Globals.sp.audioManager.PlayTrainsCrash();
                crashTimer.Start(1.2f);
                // The root of the other collider is taken as the other train and is notified
                // through NotifyCrash.
                FsmCallTrainCrashed(c.transform.root.gameObject);
            }
        }

        /// <summary>
        /// ResetTrainPosition sets the state back from crashed to idle.
        /// </summary>
        public void DoTrainTrainCrash()
        {
            scoreAdder.ResetScore();
            driveTrain.ResetTrainPosition();
            AnimTrainSmoke.gameObject.active = false;
            AnimTrainSmoke.Stop();
        }

        public void NotifyStartTrain()
        {
            driveTrain.Start();
        }

        public GameObject GetColliderObject()
        {
            return driveTrain.collider;
        }
    }

    /// <summary>
    /// Holds a train's start position, destination and collider, and switches the train between
    /// parked and driving.
    /// </summary>
    public class DriveTrain
    {
        private TrainBehavior train;
        private Vector3 originalColliderPosition;
        private RailBehavior rail;
        private Transform colliderTransform;

        public Vector3 startPosition;

        public DriveTrain(TrainBehavior t)
        {
            train = t;
        }

        // Gets & sets
        public GameObject collider { get; set; }
        public Vector3 destination { get; set; }

        // Methods
        public void SetVariables(GameObject coll, RailBehavior r, Vector3 dest)
        {
            destination = dest;
            collider = coll;
            colliderTransform = collider.transform;
            originalColliderPosition = colliderTransform.position;
            // Parks the collider at (2000, -2000) so an idle train has no collider in play; Start
            // restores it.
            colliderTransform.position = new Vector3(2000, -2000, originalColliderPosition.z);
            // Taken after SetupRailConnection and AdjustPositionOn, so the train returns to the
            // adjusted start.
            startPosition = train.trans.position;
            rail = r;
        }

        public void Start()
        {
            // Collision is enabled and the run started before the collider returns to place.
            train.SetAllowTrainTrainCollision(true);
            train.FsmCallTrainStarted();
            colliderTransform.position = originalColliderPosition;
        }

        public void ResetTrainPosition()
        {
            train.gameObject.transform.position = startPosition;
            train.SetAllowTrainTrainCollision(false);
            train.FsmCallTrainStopped();
            colliderTransform.position = new Vector3(2000, -2000, originalColliderPosition.z);

            // The rail gets the reset notice and then the ready notice, in that order.
            rail.NotifyTrainReset();
            rail.NotifyTrainIsReady();
        }
    }
