/*
 * Shows three one-time tutorial hints: tap the rails, tap the power-up, and smash zombies after
 * dying. Each hint is skipped once its flag in Globals.sp.options is saved as true. The rails hint
 * waits in a coroutine and appears only if the player has not tapped the rails by then. A tap
 * counts as completion only after the coroutine has opened the window a second later. The power-up
 * hint pauses the game, dims the screen and hides five objects until a bonus-item tap finishes it.
 * The died hint is polled: repeated calls to ActivateTutorialDied advance its timer until it ends.
 */
using Norvitia;
using UnityEngine;
using System.Collections;
using System;

    public class TutorialBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Seconds before the rails hint can appear.
        /// </summary>
        public float WAIT_RAILROAD_TIME = 5;

        public tk2dTextMesh LabelTutorialRailroad;

        public tk2dTextMesh LabelTutorialPowerup;        
        public tk2dTextMesh LabelTutorialDied;
        public tk2dTextMesh LabelTutorialPowerup2;

        /// <summary>
        /// Shrunk to zero scale during the power-up tutorial; restored only when it ends with a
        /// bonus-item tap.
        /// </summary>
        public GameObject PowerupHide1;
        public GameObject PowerupHide2;
        public GameObject PowerupHide3;
        public GameObject PowerupHide4;
        public GameObject PowerupHide5;

        /// <summary>
        /// Cleared when the hint coroutine starts and read after its wait.
        /// </summary>
        private bool tappedRailroad;

        private kTimer TimerTutorialDied;
        private bool showingTutorialDied;

        private Tween tweenRailroadScale;        
        private Tween tweenPowerupScale;

        private Tween tweenRailroadColor;
        private Tween tweenDiedColorIn;
        private Tween tweenDiedColorOut;

        private TweenChain tweenChainDied;

        /// <summary>
        /// Also set by the coroutine one second after the hint check.
        /// </summary>
        private bool shownTapRailsMessage = false; // Haven't shown tap rails message

        public Transform blackBackground = null;
        [NonSerialized]
        public bool powerupTutorialActive = false;

        public void Start()
        {
            if (blackBackground == null)
            {
                Debug.Log("Could not find tutorial: Black Background");
            }
            else
            {
                blackBackground.gameObject.active = false;
            }

            if (Globals.sp.options.shownTutorialRails)
            {
                shownTapRailsMessage = true;
            }
        }

        public void Update()
        {
            // Commit runs every frame while a tween reference is held, so tweened colors reach the
            // mesh.
            if (tweenRailroadColor != null)
            {
                LabelTutorialRailroad.Commit();
            }

            if (tweenDiedColorIn != null)
            {
                LabelTutorialDied.Commit();
            }

            if (tweenDiedColorOut != null)
            {
                LabelTutorialDied.Commit();
            }

            if (tweenRailroadColor != null)
            {
                LabelTutorialPowerup2.Commit();
            }
        }

        public void ClickedRailroad()
        {
            // A tap during the hint coroutine's wait keeps the hint from showing; only a tap after
            // that wait, or in a later session, saves the rails tutorial as done.
            tappedRailroad = true;
            if (!shownTapRailsMessage)
            {
                return;
            }

            // The hint is hidden two seconds after the completing tap.
            Invoke("DisableTutorialRailroad", 2.0f);
            Globals.sp.options.shownTutorialRails = true;
            Globals.sp.options.Save();
        }

        /// <summary>
        /// Each call starts a new coroutine and clears any earlier tap.
        /// </summary>
        public void ActivateTutorialRailroad()
        {            
            if (!Globals.sp.options.shownTutorialRails)
            {
                tappedRailroad = false;                
                StartCoroutine(ThreadTutorialRailroad());
            }
        }

        public void ActivateTutorialPowerup()
        {
            if (!Globals.sp.options.shownTutorialPowerup)
            {
                powerupTutorialActive = true;
                // The iTween calls below pass ignoretimescale, so these animations run
                // independently of Time.timeScale.
                Globals.sp.PauseGame(false, true);

                if (blackBackground != null)
                {
                    blackBackground.gameObject.active = true;
                    // Moves the background to the origin. DisableTutorialPowerup moves it back to
                    // x 2000.
                    blackBackground.localPosition = new Vector3(0, 0, blackBackground.localPosition.z);
                }

                PowerupHide1.transform.localScale = Vector3.zero;
                PowerupHide2.transform.localScale = Vector3.zero;
                PowerupHide3.transform.localScale = Vector3.zero;
                PowerupHide4.transform.localScale = Vector3.zero;
                PowerupHide5.transform.localScale = Vector3.zero;

                LabelTutorialPowerup.text = "TAP POWER-UP!";
                LabelTutorialPowerup.Commit();
                LabelTutorialPowerup.gameObject.active = true;
                LabelTutorialPowerup.transform.localPosition = new Vector3(0, 0, LabelTutorialPowerup.transform.localPosition.z);
                iTween.ScaleTo(LabelTutorialPowerup.gameObject, iTween.Hash("scale", Vector3.one * 1.16f, "time", 0.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutSine, "ignoretimescale", true));

                LabelTutorialPowerup2.transform.localScale = Vector3.zero;
                LabelTutorialPowerup2.text = "YOU GOT A POWER-UP!\n\nPOWER-UPS APPEAR IN THE TOP RIGHT CORNER.";
                LabelTutorialPowerup2.Commit();
                LabelTutorialPowerup2.gameObject.active = true;
                LabelTutorialPowerup2.transform.localPosition = new Vector3(0, 0, LabelTutorialPowerup2.transform.localPosition.z);
                iTween.ScaleTo(LabelTutorialPowerup2.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.4f, "easetype", iTween.EaseType.easeOutSine, "ignoretimescale", true));
            }
        }

        /// <summary>
        /// Polled repeatedly. The first call starts a 6.5 s timer and returns true, and later calls
        /// return true while the timer runs. The call that finds the timer done hides the label,
        /// saves the flag and returns false. After that, every call returns false.
        /// </summary>
        public bool ActivateTutorialDied()
        {
            if (!Globals.sp.options.shownTutorialDied)
            {
                if (showingTutorialDied) // Currently showing died tutorial?
                {
                    if (TimerTutorialDied != null) // timer running
                    {
                        // The timer advances only through these calls, so it ends only if polling
                        // continues.
                        TimerTutorialDied.Update();

                        if (TimerTutorialDied.done) // timer end
                        {
                            LabelTutorialDied.gameObject.active = false;
                            showingTutorialDied = false;
                            TimerTutorialDied = null;
                            Globals.sp.options.shownTutorialDied = true;
                            Globals.sp.options.Save();

                            // Each tween is completed, then destroyed, then cleared so that Update
                            // stops committing.
                            if (tweenChainDied != null)
                            {
                                tweenChainDied.complete();
                                tweenChainDied.destroy();
                                tweenChainDied = null;
                            }

                            if (tweenDiedColorIn != null)
                            {
                                tweenDiedColorIn.complete();
                                tweenDiedColorIn.destroy();
                                tweenDiedColorIn = null;
                            }

                            if (tweenDiedColorOut != null)
                            {
                                tweenDiedColorOut.complete();
                                tweenDiedColorOut.destroy();
                                tweenDiedColorOut = null;
                            }
                        }
                    }
                }
                else // we need to show it
                {
                    TimerTutorialDied = new kTimer();
                    TimerTutorialDied.Start(6.5f);
                    showingTutorialDied = true;

                    LabelTutorialDied.text = "SMASH ZOMBIES BEFORE\nTHEY GET THE PRIZE!";
                    // Starts as transparent yellow so the first tween can fade it in.
                    LabelTutorialDied.color = new Color(1, 1, 0, 0);
                    LabelTutorialDied.Commit();
                    LabelTutorialDied.gameObject.active = true;

                    tweenChainDied = new TweenChain();
                    tweenDiedColorIn = new Tween(LabelTutorialDied, 0.25f, new TweenConfig().colorProp("color", Color.yellow));
                    // Twelve 0.5 s ping-pong iterations take 6 s. Adding the 0.25 s fade-in and
                    // 0.25 s fade-out gives 6.5 s, the timer length.
                    Tween tweenDiedScale = new Tween(LabelTutorialDied.gameObject.transform, 0.5f, new TweenConfig().scale(Vector3.one * 1.1f).setEaseType(EaseType.SineInOut).setIterations(12, LoopType.PingPong));
                    tweenDiedColorOut = new Tween(LabelTutorialDied, 0.25f, new TweenConfig().colorProp("color", new Color(1, 1, 0, 0)));
                    tweenChainDied.append(tweenDiedColorIn);
                    tweenChainDied.append(tweenDiedScale);
                    tweenChainDied.append(tweenDiedColorOut);
                    tweenChainDied.play();
                }

                return showingTutorialDied;
            }

            return false;
        }

        /// <summary>
        /// Always unpauses and hides the hint. Only a bonus-item tap restores the hidden objects
        /// and saves the tutorial as shown.
        /// </summary>
        public void DisableTutorialPowerup(bool clickedBonusItem)
        {
            Globals.sp.UnPauseGame(false);
            powerupTutorialActive = false;
            LabelTutorialPowerup2.transform.localScale = Vector3.zero;
            LabelTutorialPowerup2.text = string.Empty;
            LabelTutorialPowerup2.Commit();
            LabelTutorialPowerup2.gameObject.active = false;

            if (blackBackground != null)
            {
                blackBackground.localPosition = new Vector3(2000, 0, blackBackground.localPosition.z);
                blackBackground.gameObject.active = false;
            }

            LabelTutorialPowerup.gameObject.active = false;            

            if (tweenPowerupScale != null)
            {
                tweenPowerupScale.complete();
                tweenPowerupScale.destroy();
                tweenPowerupScale = null;
            }

            if (clickedBonusItem)
            {
                PowerupHide1.transform.localScale = Vector3.one;
                PowerupHide2.transform.localScale = Vector3.one;
                PowerupHide3.transform.localScale = Vector3.one;
                PowerupHide4.transform.localScale = Vector3.one;
                PowerupHide5.transform.localScale = Vector3.one;

                Globals.sp.options.shownTutorialPowerup = true;
                Globals.sp.options.Save();
            }
        }

        public void DisableTutorialRailroad()
        {
            LabelTutorialRailroad.gameObject.active = false;

            if (tweenRailroadScale != null)
            {
                tweenRailroadScale.complete();
                tweenRailroadScale.destroy();
                tweenRailroadScale = null;
            }
        }

        /// <summary>
        /// After the wait, shows the hint unless the rails were tapped. The scale pulse repeats
        /// without end (-1 iterations) until DisableTutorialRailroad stops it.
        /// </summary>
        IEnumerator ThreadTutorialRailroad()
        {
            yield return new WaitForSeconds(WAIT_RAILROAD_TIME);

            if (!tappedRailroad)
            {
                LabelTutorialRailroad.color = new Color(1, 1, 0, 0);
                LabelTutorialRailroad.text = "TAP RAILS!";
                LabelTutorialRailroad.Commit();
                LabelTutorialRailroad.gameObject.active = true;
                tweenRailroadColor = Go.to(LabelTutorialRailroad, 0.25f, new TweenConfig().colorProp("color", Color.yellow));
                tweenRailroadScale = Go.to(LabelTutorialRailroad.gameObject.transform, 1, new TweenConfig().scale(Vector3.one * 1.2f).setEaseType(EaseType.SineInOut).setIterations(-1, LoopType.PingPong));
            }

            yield return new WaitForSeconds(1);
            // From here on, a tap in ClickedRailroad saves the rails tutorial as done.
            shownTapRailsMessage = true;
        }

        /// <summary>
        /// Hides every hint without saving any flag. Clearing showingTutorialDied makes the next
        /// ActivateTutorialDied call start the died hint again.
        /// </summary>
        public void Reset()
        {
            LabelTutorialDied.gameObject.active = false;
            if (tweenChainDied != null)
            {
                tweenChainDied.destroy();
                tweenChainDied = null;
            }
            DisableTutorialPowerup(false);
            DisableTutorialRailroad();
            showingTutorialDied = false;
        }
    }
