/*
 * Runs a collectible power-up. Activate places it at a random spot, picks one of four effects and
 * registers it as the ready item. Pressing "Use Power-Up" then moves it through states that Update
 * checks each frame. Using it ends whatever bonus is running, applies the new effect, and shows a
 * popping label plus a separate indicator object for timed effects. A kTimer ends fire train and
 * slow motion after their limits and blinks the indicator in the last six seconds. The static
 * currentlyActive field is shared by all instances, so a new item rerolls instead of offering the
 * effect already running.
 */
using System;
using UnityEngine;
using Norvitia;




public class BonusItemBehavior : MonoBehaviour
{
    private enum BonusType
    {
        None,
        MassDeath,
        FireTrain,
        ScoreBonus,
        SlowMotion,
    }

    /// <summary>
    /// Normal path: Idle, then WaitingForClick after Activate, then Clicked after UseBonusItem,
    /// then StartShowLabel once a labelled effect is applied, and Idle again when the label shrinks
    /// away; mass death returns straight to Idle.
    /// </summary>
    public enum BonusState
    {
        Idle,
        WaitingForClick,
        Clicked,
        StartShowLabel,
        IsShowingLabel,
        HideLabel,
    }

    [NonSerialized]
    public const float FireTime = 2f;

    public BonusState state;
    tk2dAnimatedSprite animBonus;
    Transform trans;

    /// <summary>
    /// Static, so every bonus item sees the same running effect; the Process methods set it, and
    /// EndCurrentBonusMode and mass death reset it to None.
    /// </summary>
    static BonusType currentlyActive = BonusType.None;
    BonusType type = BonusType.MassDeath;

	/// <summary>
	/// When set, mass death in Normal mode also reports each zombie it kills through
	/// RegisterZombieKill.
	/// </summary>
	public static bool doubleMassDeathKillsActive = false;

    int animIdMassDeath;
    int animIdFireTrain;
    int animIdMultiplier;
    int animIdSlowMotion;

    private kTimer bonusTimer;
    /// <summary>
    /// Factor on the mass-death combo score; while it is 0, the points passed to AddPoints come out
    /// as 0.
    /// </summary>
    public static int MassDeathPoints = 0;
    public static float FireTrainTimeLimit = 20f;
    public static float SlowMotionTimeLimit = 30f;

    /// <summary>
    /// Screen spot for the indicator of the running effect; Start replaces its x with ScreenEdgeX
    /// minus 50 so it tracks the screen width, and the hide position parks the indicator far
    /// off-screen.
    /// </summary>
    Vector3 currentlyActivePositionShow = new Vector3(435f, 275f, -8f);
    Vector3 currentlyActivePositionHide = new Vector3(2000f, 2000f, -8f);

    tk2dTextMesh labelLevelBonus;

    private Tween tweenBonusText;
    
    /// <summary>
    /// Indicator object that shows the running effect; Update and the Process methods move it
    /// directly, so it must be assigned before an item is used.
    /// </summary>
    [NonSerialized]
    public BonusItemBehavior currentlyActiveRef = null;

    [NonSerialized]
    public float bonusItemWidth = 80f;
    [NonSerialized]
    public float bonusItemHeight = 90f;
    [NonSerialized]
    public float timeActive = 0f;

    private Tween tweenStartupScale;
    
	void Start ()
	{
        trans = transform;
        state = BonusState.Idle;
        animBonus = gameObject.GetComponent<tk2dAnimatedSprite>();
        bonusTimer = new kTimer();

        // The label is shared through the emitter and starts at zero scale, so it stays invisible
        // until a Process method tweens it up.
        labelLevelBonus = Globals.sp.zombieEmitterBehavior.LabelLevelTextBonus;
        labelLevelBonus.transform.localScale = Vector3.zero;

        animIdMassDeath = animBonus.GetClipIdByName("Bonus Mass Death");
        animIdFireTrain = animBonus.GetClipIdByName("Bonus Fire Train");
        animIdMultiplier = animBonus.GetClipIdByName("Bonus Multiplier");
        animIdSlowMotion = animBonus.GetClipIdByName("Bonus Slow Motion");      

        // Centres the label in x and y and keeps its existing z.
        labelLevelBonus.transform.localPosition = new Vector3(0, 0, labelLevelBonus.transform.localPosition.z);

        labelLevelBonus.transform.localScale = Vector3.zero;

        currentlyActivePositionShow = new Vector3(NorvitiaPlatform.ScreenEdgeX - 50f, 275f, -8f);
	}	

	public void Clear ()
	{
        Deactivate();

        // Stops the endless pulse started in Activate, which would otherwise keep scaling the
        // hidden item.
        if (tweenStartupScale != null) {
            tweenStartupScale.destroy();
            tweenStartupScale = null;
        }

        bonusTimer.Stop();

        labelLevelBonus.text = string.Empty;
        labelLevelBonus.Commit();
        labelLevelBonus.transform.localScale = Vector3.zero;

        if (currentlyActiveRef != null) {
            currentlyActiveRef.trans.position = currentlyActivePositionHide;
        }
	}

    public void DeactivateOnGameFinished() {
		
		// Fades the sprite's alpha to 0 over half a second; FadeOutComplete then clears the item
		// and restores full white, so the next Activate shows it opaque again.
		Go.to(animBonus, 0.5f, new TweenConfig()
			.colorProp("color", new Color(1f, 1f, 1f, 0f), false)
			.onComplete(FadeOutComplete)
		);
    }

	public void FadeOutComplete(AbstractTween at)
	{
		Clear();
		
		Go.to (animBonus, 0.05f, new TweenConfig()
			.colorProp("color", Color.white, false)
		);
	}

    public void Activate()
    {
        // The item is skipped only while both conditions hold: a player with 1 arcade game and 150
        // kills gets none, but 250 kills or a second game lets it through.
        if (Globals.sp.savegame.allGameStats.numArcadeGamesPlayed < 2 &&
            Globals.sp.savegame.currentGameStats.numZombiesKilled < 200) {
            return;
        }

        Globals.sp.tutorialBehaviour.ActivateTutorialPowerup();

        trans.position = Globals.sp.zombieEmitterBehavior.GetRandomBonusLocation();
        state = BonusState.WaitingForClick;
        trans.localScale = Vector3.one;
        // Pulses the scale between 1 and 1.2 forever (-1 iterations, ping-pong) until the item is
        // used or cleared.
        tweenStartupScale = Go.to(trans, 0.5313f, new TweenConfig()
            .scale(new Vector3(1.2f, 1.2f, 1.2f), false)
            .setEaseType(EaseType.SineInOut)
            .setIterations(-1, LoopType.PingPong)
        );

        labelLevelBonus.text = string.Empty;
        labelLevelBonus.Commit();
        labelLevelBonus.transform.localScale = Vector3.zero;

        // A break inside a case leaves only the switch; tryAgain then makes the do-while roll
        // again, so the effect already running gets rerolled.
        bool tryAgain;
        do {
            tryAgain = false;

            int rnd;
            // Until the power-up tutorial has been shown, the roll is forced to the fire train.
            if (!Globals.sp.options.shownTutorialPowerup) {
                rnd = 1;
            } else {
                // kTools.Random includes both bounds, so each of the four cases can come up.
                rnd = kTools.sp.Random(0, 3);
            }

            switch (rnd) {
                case 0:
                    type = BonusType.MassDeath;
                    animBonus.Play(animIdMassDeath);
                    // Mass death starts the item limit timer as soon as it appears; the other
                    // types start it in Update once they are used.
                    Globals.sp.currentGameMode.StartBonusItemLimitTimer();
                    break;

                case 1:

                if (currentlyActive == BonusType.FireTrain) {
                    tryAgain = true;
                    break;
                }

                    type = BonusType.FireTrain;
                    animBonus.Play(animIdFireTrain);
                    break;
                
                case 2:

                if (currentlyActive == BonusType.ScoreBonus) {
                    tryAgain = true;
                    break;
                }

                    type = BonusType.ScoreBonus;
                    animBonus.Play(animIdMultiplier);
                    break;
                
                case 3:

                if (currentlyActive == BonusType.SlowMotion) {
                    tryAgain = true;
                    break;
                }

                    type = BonusType.SlowMotion;
                    animBonus.Play(animIdSlowMotion);
                    break;
            }
        } while (tryAgain);

        // The admin holds the item that is waiting to be used; UseBonusItem clears this reference
        // again.
        Globals.sp.adminBehavior.ReadyBonusItem = this;
    }

    /// <summary>
    /// Plays the running effect's animation on this object; if this is a mass-death item and
    /// nothing or mass death is running, it stops and hides it instead.
    /// </summary>
    void PlayAnimCurrentlyActive()
    {
        if (type == BonusType.MassDeath) {
            if (currentlyActive == BonusType.MassDeath || currentlyActive == BonusType.None) {
                animBonus.Stop();
                trans.position = currentlyActivePositionHide;
            }
        }

        switch (currentlyActive) {
            case BonusType.FireTrain:
                animBonus.Play(animIdFireTrain);
                break;
            case BonusType.MassDeath:
                animBonus.Stop();
                trans.position = currentlyActivePositionHide;
                break;
            case BonusType.ScoreBonus:
                animBonus.Play(animIdMultiplier);
                break;
            case BonusType.SlowMotion:
                animBonus.Play(animIdSlowMotion);
                break;
        }
    }

    void Deactivate()
    {
        // Parks the item 500 units right of the screen edge, at screen height, out of view, and
        // returns it to Idle.
        trans.position = new Vector3(NorvitiaPlatform.ScreenEdgeX + 500f, Screen.height);
        state = BonusState.Idle;
    }

    void Update()
    {
        // The Clicked block below runs in this same frame, so a press is applied at once.
        if (state == BonusState.WaitingForClick) {                        
            if (Input.GetButtonDown("Use Power-Up")) {                
                UseBonusItem();
            }
		}

        if (state == BonusState.Clicked) {
            if (!Globals.sp.options.shownTutorialPowerup) {
                Globals.sp.tutorialBehaviour.DisableTutorialPowerup(true);
            } 

            // In wave mode, using an item before the round set as the no-bonus achievement target
            // clears that achievement's tracking flag.
            if ( Globals.sp.gameMode == Globals.GameMode.Wave && 
                 Globals.sp.currentGameMode.GetCurrentRound() < Globals.sp.achievementRegistry.ACH_WAVE_NOBONUS.target) {
                
                Globals.sp.savegame.currentGameStats.neverUsedBonus = false;
            }

            if (tweenStartupScale != null) {
                tweenStartupScale.destroy();
                tweenStartupScale = null;
            }

            // Ends any effect still running before the new one is applied, so effects do not
            // stack.
            EndCurrentBonusMode();

            currentlyActiveRef.trans.position = currentlyActivePositionHide;


            Globals.sp.savegame.allGameStats.numBonusItemsUsed++;
            Globals.sp.savegame.currentGameStats.numBonusItemsUsed++;

            switch (type) {
                case BonusType.MassDeath:
                    ProcessZombieMassDeath();
                    break;
                case BonusType.FireTrain:
                    ProcessFireTrain();
                    break;
                case BonusType.ScoreBonus:
                    ProcessScoreBonus();
                    break;
                case BonusType.SlowMotion:
                    ProcessSlowMotion();
                    break;
            }

            if (type != BonusType.MassDeath) {
                Globals.sp.currentGameMode.StartBonusItemLimitTimer();
            }
        }


        // Waits for the label's pop-in tween to finish, then shrinks the label to zero after a
        // one-second hold.
        if (state == BonusState.StartShowLabel) {
            if (tweenBonusText.state == TweenState.Complete || 
                tweenBonusText.state == TweenState.Destroyed) {

                Go.to(labelLevelBonus.transform, 1.0f, new TweenConfig()
                    .scale(0f, false)
                    .setEaseType(EaseType.BackIn)
                    .setDelay(1f)
                );

                state = BonusState.Idle;
            }
        }

        // The timer advances only while gameplay is unpaused, so a pause freezes the time left.
        if (!Globals.sp.currentGameMode.gameplayPaused) {
            bonusTimer.Update();    
        }          

        if (bonusTimer.IsRunning()) {
            if (bonusTimer.done) {

                EndCurrentBonusMode();

                bonusTimer.Stop();
                currentlyActiveRef.trans.position = currentlyActivePositionHide;
                
            } else {                             
                // Doubling turns the seconds left into half-second slots: 4.3 s gives slot 8
                // (show) and 4.7 s gives 9 (hide). The indicator therefore blinks every half
                // second over the last six seconds and is shown in the final slot.
                float timeRemaining = bonusTimer.GetLength() - bonusTimer.GetSeconds();

                timeRemaining *= 2f;

                if (timeRemaining < 12) {                
                    switch ((int)timeRemaining) {
                        case 11: currentlyActiveRef.trans.position = currentlyActivePositionHide; break;
                        case 10: currentlyActiveRef.trans.position = currentlyActivePositionShow; break;
                        case  9: currentlyActiveRef.trans.position = currentlyActivePositionHide; break;
                        case  8: currentlyActiveRef.trans.position = currentlyActivePositionShow; break;
                        case  7: currentlyActiveRef.trans.position = currentlyActivePositionHide; break;
                        case  6: currentlyActiveRef.trans.position = currentlyActivePositionShow; break;
                        case  5: currentlyActiveRef.trans.position = currentlyActivePositionHide; break;
                        case  4: currentlyActiveRef.trans.position = currentlyActivePositionShow; break;
                        case  3: currentlyActiveRef.trans.position = currentlyActivePositionHide; break;
                        case  2: currentlyActiveRef.trans.position = currentlyActivePositionShow; break;
                        case  1: currentlyActiveRef.trans.position = currentlyActivePositionHide; break;
                        case  0: currentlyActiveRef.trans.position = currentlyActivePositionShow; break;
                    }
                }           
            }
        }


	}

    public void PlayAnim(int animId)
    {
        animBonus.Play(animId);
    }

    void ProcessFireTrain()     {
        // Switches every rail's train to fire mode; EndCurrentBonusMode switches them all back.
        foreach (RailBehavior rail in Globals.sp.adminBehavior.railBehaviors) {
            rail.trainBehavior.InitFireTrain();
        }        

        currentlyActive = BonusType.FireTrain;        
        // Starts the countdown (FireTrainTimeLimit, 20 s by default) that Update watches for the
        // end and the blink.
        bonusTimer.Start(FireTrainTimeLimit);            
        
        labelLevelBonus.text = "FIRE TRAIN!";
        labelLevelBonus.Commit();
        labelLevelBonus.transform.localScale = Vector3.zero;

        tweenBonusText = Go.to(labelLevelBonus.transform, 1f, new TweenConfig()
            .scale(Vector3.one, false)
            .setEaseType(EaseType.BackOut)
        ); 

        Globals.sp.audioManager.PlayBonusFireTrain();        
        currentlyActiveRef.PlayAnim(animIdFireTrain);                            
        currentlyActiveRef.trans.position = currentlyActivePositionShow;        

        // Deactivate sets Idle, so the state change must come after it, or the label would never
        // shrink away.
        Deactivate();

        state = BonusState.StartShowLabel;
    }


    void ProcessScoreBonus()
    {        
        // The score bonus has no countdown. Stopping the timer ends any earlier blink, and the
        // multiplier lasts until EndCurrentBonusMode runs, as on the next use.
        bonusTimer.Stop();

        ScoreAdderBehavior.InitBonusMultiplier();
        currentlyActive = BonusType.ScoreBonus;

        Globals.sp.audioManager.PlayBonusMultiplier();

        // Picks the text from the multiplier: 4 gives 4X SCORE!, 3 gives 3X SCORE!, and anything
        // up to 2.5 gives DOUBLE SCORE!.
        if (ScoreAdderBehavior.multiplier > 3.5f) {
            labelLevelBonus.text = "4X SCORE!";
        } else if (ScoreAdderBehavior.multiplier > 2.5f) {
            labelLevelBonus.text = "3X SCORE!";
        } else {
            labelLevelBonus.text = "DOUBLE SCORE!";
        }

        labelLevelBonus.Commit();
        labelLevelBonus.transform.localScale = Vector3.zero;

        tweenBonusText = Go.to(labelLevelBonus.transform, 1f, new TweenConfig()
            .scale(Vector3.one, false)
            .setEaseType(EaseType.BackOut)
        ); 

        Deactivate();

        currentlyActiveRef.PlayAnim(animIdMultiplier);                        
        currentlyActiveRef.trans.position = currentlyActivePositionShow;

        state = BonusState.StartShowLabel;
    }


    void ProcessSlowMotion()
    {                
        ZombieBehavior.InitSlowMotion();

        currentlyActive = BonusType.SlowMotion;
        bonusTimer.Start(SlowMotionTimeLimit);            

        Globals.sp.audioManager.PlayBonusSlowMotion();

        labelLevelBonus.text = "SLOW MOTION!";
        labelLevelBonus.Commit();
        labelLevelBonus.transform.localScale = Vector3.zero;

        tweenBonusText = Go.to(labelLevelBonus.transform, 1f, new TweenConfig()
            .scale(Vector3.one, false)
            .setEaseType(EaseType.BackOut)
        ); 

        Deactivate();

        currentlyActiveRef.PlayAnim(animIdSlowMotion);                        
        currentlyActiveRef.trans.position = currentlyActivePositionShow;        

        state = BonusState.StartShowLabel;
    }


    void ProcessZombieMassDeath()
    {
        bonusTimer.Stop();

        int score = 0;
        int numKilled = 0;


        // Kills every zombie not already dead or won. Each kill is worth 10 times its place in the
        // count, so three kills give 10 + 20 + 30 = 60 before the MassDeathPoints factor.
        for (int i = 0; i < Globals.sp.zombieEmitterBehavior.zombies.Length; i++) {
            if ( Globals.sp.zombieEmitterBehavior.zombies[i].state != ZombieBehavior.ZombieState.Dead &&
                 Globals.sp.zombieEmitterBehavior.zombies[i].state != ZombieBehavior.ZombieState.won) {
                
                Globals.sp.zombieEmitterBehavior.zombies[i].DeathByItem();

                numKilled++;

                score += 10 * numKilled;

                if (doubleMassDeathKillsActive && Globals.sp.gameMode == Globals.GameMode.Normal) { 
                	Globals.sp.adminBehavior.RegisterZombieKill(null, 
                		AdminBehavior.ZombieKillType.MassDeath, 
                		Globals.sp.zombieEmitterBehavior.zombies[i].type);
                }            
            }
        }
      
        if (score > 0) {
            Globals.sp.scoreBehavior.AddPoints(score * MassDeathPoints, false);
        }

        Globals.sp.audioManager.PlayBonusDeath();
        // Mass death is instant, so no effect remains running and no label is shown.
        currentlyActive = BonusType.None;

        labelLevelBonus.text = string.Empty;
        labelLevelBonus.Commit();
        labelLevelBonus.transform.localScale = Vector3.zero;

        Deactivate();

        // Shakes the main camera's position for one second as feedback.
        Go.to(UnityEngine.Camera.mainCamera.transform, 1f, new TweenConfig()
            .shake(new Vector3(10f, 7f, 0f), ShakeType.Position, 1, false)
            .setEaseType(EaseType.SineOut)
        );
    }

    /// <summary>
    /// Undoes all three lasting effects whichever one is running, so it can be called when nothing
    /// is active.
    /// </summary>
    public static void EndCurrentBonusMode ()
    {
        ScoreAdderBehavior.DeInitBonusMultiplier();

        foreach (RailBehavior rail in Globals.sp.adminBehavior.railBehaviors) {
            rail.trainBehavior.DeInitFireTrain();
        }

        ZombieBehavior.DeInitSlowMotion();

        currentlyActive = BonusType.None;
    }

    /// <summary>
    /// Only flags the item as used; Update's Clicked block applies the effect.
    /// </summary>
    public void UseBonusItem()
    {
        state = BonusState.Clicked;
        Globals.sp.adminBehavior.ReadyBonusItem = null;
    }
}
