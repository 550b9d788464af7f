/*
 * Drives the front-end menus. Each menu panel is a Transform parked at positionHidden and slid to
 * positionShown by tweens. When a tween completes, ShowPanelFinished or ClosePanelFinished works
 * out which panel moved, then either notifies that panel's behaviour or deactivates the panel left
 * underneath it. Button handlers pair a ClosePanel of the current panel with a ShowPanel of the
 * next, and several of them ignore clicks while the last close tween is still running. Each frame,
 * Update maps Escape and Q to whichever panel sits exactly at the shown position, and while the
 * game state is Start it averages the frame rate during the mode-select slide and watches for a
 * mode choice. Awake must run before any of this, because it computes positionHidden and parks the
 * panels there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Norvitia;

public class MenuAdminBehavior : MonoBehaviour {
    /// <summary>
    /// Threshold for the average frame rate. If the average measured during the mode-select slide
    /// is below this, Update turns blood splats off; otherwise it turns them on.
    /// </summary>
    const float FRAMERATE_LIMIT_AUTOSET_BLOODSPLATS = 40;
	public Transform TransformPanelTitleScreen = null;
	public Transform TransformPanelSelectMode = null;
	public Transform TransformPanelPlayScreen = null;
	public Transform TransformPanelGame = null;
	public Transform TransformPanelPaused = null;
	public Transform TransformPanelRoundOver = null;
	public Transform TransformPanelCredits = null;
	public Transform TransformPanelOptions = null;
	public Transform TransformPanelAchievementList = null;
	public Transform TransformPanelAchievement = null;
	public Transform TransformPanelHelp = null;
    public Transform TransformPanelStoreCoins = null;
    public Transform TransformPanelStoreItems = null;
    public Transform TransformPanelItemsSelect = null;
    public Transform TransformPanelFps = null;
	public Transform TransformPanelGoals = null;
    public OptionsBehaviour TheOptionsBehaviour = null;
    public HelpBehaviour TheHelpBehaviour = null;
	public GameObject ButtonGamePause = null;
    public UILabel LabelButtonMoreGames = null;
	public UIRoot TheUiRoot = null;
    public UISprite spriteBarEmpty = null;
    public UIFilledSprite spriteBarFull = null;
    public UILabel spriteTextNumKills = null;
    public UILabel spriteTextTips = null;
    public tk2dSprite spriteOneMoreRound = null;
    public UISprite spritePerfect = null;
    public UISprite spritePass = null;
    public UILabel labelRoundOverHeading = null;
    
    // FPS
	public FpsLabel TheFpsLabel = null;

    /// <summary>
    /// Computed in SetupDisplay rather than serialized, so an inspector value can never override
    /// it. It is the off-screen spot where hidden panels wait, and the start point of every
    /// ShowPanel slide.
    /// </summary>
    [System.NonSerialized]
	public Vector3 positionHidden = Vector3.zero;
	
    /// <summary>
    /// Stays at zero. UpdateKeys relies on this, because it treats a panel whose local x and y are
    /// exactly 0 as the panel currently on screen.
    /// </summary>
    [System.NonSerialized]
    public Vector3 positionShown = Vector3.zero;
    
	/// <summary>
	/// Receives the back, play and help clicks that UpdateKeys forwards from the keyboard.
	/// </summary>
	public ButtonManagerBehavior TheButtonManagerBehavior;
    /// <summary>
    /// Set true by StartSelectMode and false when the select-mode panel finishes sliding in. While
    /// it is true, Update adds one frame-rate sample per frame.
    /// </summary>
    private bool recordFps = false;
    /// <summary>
    /// While recording, this holds a running sum, not an average; Update divides it by
    /// fpsFramecount once, after recording stops.
    /// </summary>
    private float averageFps = 0;
    /// <summary>
    /// Number of samples added to averageFps. Update treats a value above zero after recording as
    /// the signal to compute the result, then resets it to zero.
    /// </summary>
    private float fpsFramecount = 0;
	
    // Menu Zombies
    public List<ZombieMainMenuBehaviour> ListMainMenuZombies = new List<ZombieMainMenuBehaviour>();
    /// <summary>
    /// Guards ShowMainMenuZombies and HideMainMenuZombies so that a repeated call does not call
    /// Show or Hide on every zombie again.
    /// </summary>
    public bool showingMainMenuZombies = true;

    /// <summary>
    /// Latch in Update. It makes the hand-over from mode select to the play screen run once per
    /// selection, even though the selection stays readable for several frames.
    /// </summary>
    bool hasStartedHidingBackButton = false;
    /// <summary>
    /// Only the most recent show tween is kept, and StartSelectMode passes it on to the mode-select
    /// screen.
    /// </summary>
    public Tween PanelCurrentShowTween = null;
    /// <summary>
    /// Only the most recent close tween is kept. The click guards compare its target and running
    /// state to ignore input while that panel is still sliding out.
    /// </summary>
    public Tween PanelCurrentCloseTween = null;
    public UITiledSprite SpriteFadeOut;
    public UISprite TitleScreenBackgroundTop1;
    public GameObject GoButtonPlay;



	// =============== UNITY FUNCS ==============
	void Awake () {
        // Runs first because positionHidden and the NGUI height must be set before the popup
        // positions and panel parking below can use them.
        SetupDisplay();

        // Gives the achievement popup a shown spot 70 units below the top edge and a hidden spot
        // 50 above it. For example, a height of 768 gives shown y 314 and hidden y 434, at the
        // achievement panel's own z.
        Globals.sp.achievementManager.SetPopupLocation(new Vector3(0, GetNGUIHeight() / 2 - 70, Globals.sp.menuAdminBehavior.TransformPanelAchievement.localPosition.z), new Vector3(0, GetNGUIHeight() / 2 + 50, Globals.sp.menuAdminBehavior.TransformPanelAchievement.localPosition.z));

        // Parks the listed panels at positionHidden but keeps each panel's own z, so their draw
        // depth is not changed.
        TransformPanelTitleScreen.localPosition = kTools.sp.GetVector3WithCustomZ(positionHidden, TransformPanelTitleScreen.localPosition.z);
        TransformPanelSelectMode.localPosition = kTools.sp.GetVector3WithCustomZ(positionHidden, TransformPanelSelectMode.localPosition.z);
        TransformPanelPlayScreen.localPosition = kTools.sp.GetVector3WithCustomZ(positionHidden, TransformPanelPlayScreen.localPosition.z);
        TransformPanelPaused.localPosition = kTools.sp.GetVector3WithCustomZ(positionHidden, TransformPanelPaused.localPosition.z);
        TransformPanelRoundOver.localPosition = kTools.sp.GetVector3WithCustomZ(positionHidden, TransformPanelRoundOver.localPosition.z);
        TransformPanelCredits.localPosition = kTools.sp.GetVector3WithCustomZ(positionHidden, TransformPanelCredits.localPosition.z);
        TransformPanelOptions.localPosition = kTools.sp.GetVector3WithCustomZ(positionHidden, TransformPanelOptions.localPosition.z);
        TransformPanelAchievementList.localPosition = kTools.sp.GetVector3WithCustomZ(positionHidden, TransformPanelAchievementList.localPosition.z);
        TransformPanelHelp.localPosition = kTools.sp.GetVector3WithCustomZ(positionHidden, TransformPanelHelp.localPosition.z);
        TransformPanelStoreCoins.localPosition = kTools.sp.GetVector3WithCustomZ(positionHidden, TransformPanelStoreCoins.localPosition.z);
        TransformPanelStoreItems.localPosition = kTools.sp.GetVector3WithCustomZ(positionHidden, TransformPanelStoreItems.localPosition.z);
        TransformPanelItemsSelect.localPosition = kTools.sp.GetVector3WithCustomZ(positionHidden, TransformPanelItemsSelect.localPosition.z);
        TransformPanelGoals.localPosition = kTools.sp.GetVector3WithCustomZ(positionHidden, TransformPanelGoals.localPosition.z);

        // Scaled to zero so the sprite is invisible until something else scales it up.
        if (spriteOneMoreRound != null)
        {
            spriteOneMoreRound.transform.localScale = Vector3.zero;
        }

         // FPS
        Destroy(TransformPanelFps.gameObject);

        // On these three platform types the button reads EXIT, which matches ClickMoreGames
        // quitting the application on the same three types.
        if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.PC || NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.MacAppStore || NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Ouya)
        {
            LabelButtonMoreGames.text = "EXIT";
        }

        // Sizes the title background sprite to its source pixel size.
        TitleScreenBackgroundTop1.MakePixelPerfect();

        // On this platform type, tells OuyaBehaviour the title screen is active; the same state is
        // restored in ClickedBack.
        if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Ouya)
        {
            OuyaBehaviour.State = OuyaBehaviour.STATE.TITLESCREEN;
        }
    }

    /// <summary>
    /// Returns the UI height used for layout. With automatic sizing it is the screen height, for
    /// example 720 on a 1280x720 screen; otherwise it is manualHeight, for example 768. Mathf.Max
    /// keeps the result at 2 or more, even if the source is 0.
    /// </summary>
    public float GetNGUIHeight()
    {
        return Mathf.Max(2, TheUiRoot.automatic ? Screen.height : TheUiRoot.manualHeight);
    }


    /// <summary>
    /// Does nothing if the zombies are already marked as showing; otherwise it sets the flag and
    /// calls Show on every zombie in the list.
    /// </summary>
    public void ShowMainMenuZombies()
    {
        if (!showingMainMenuZombies)
        {
            showingMainMenuZombies = true;
            foreach (ZombieMainMenuBehaviour zombie in ListMainMenuZombies)
            {
                zombie.Show();
            }
        }
    }

    /// <summary>
    /// Mirror of ShowMainMenuZombies: it hides every listed zombie only when they are marked as
    /// showing.
    /// </summary>
    public void HideMainMenuZombies()
    {
        if (showingMainMenuZombies)
        {
            showingMainMenuZombies = false;
            foreach (ZombieMainMenuBehaviour zombie in ListMainMenuZombies)
            {
                zombie.Hide();
            }
        }
    }




    /// <summary>
    /// Chooses the UIRoot sizing mode and then derives positionHidden from the resulting height. It
    /// must run before anything reads positionHidden.
    /// </summary>
    private void SetupDisplay()
    {
        if (kTools.sp.UsePixelPerfectOnNgui())
        {
            TheUiRoot.automatic = true;
        }
        else if ((float)UnityEngine.Screen.height / UnityEngine.Screen.width == 0.75f)
        {
            // Only an exact 0.75 height-to-width ratio, such as 768 over 1024, sets a manual
            // height of 768. Other ratios keep whatever manualHeight the UIRoot already has.
            TheUiRoot.manualHeight = 768;
        }

        // The hidden spot is 50 units past the full UI height. With a height of 768, panels park
        // at y 818, twice as far out as the popup's hidden spot at 434.
        positionHidden = new Vector3(0, GetNGUIHeight() + 50, 0);
    }

    /// <summary>
    /// Slides a panel to toPosition's x and y while keeping its own z. By default it takes one
    /// second and eases out. It stores the tween and routes completion to ShowPanelFinished.
    /// </summary>
    public void ShowPanel(Transform panel, Vector3 toPosition, float delay = 0, float duration = 1.0f, EaseType easeType = EaseType.SineOut)
    {
        PanelCurrentShowTween = Go.to(panel, duration, new TweenConfig().localPosition(new Vector3(toPosition.x, toPosition.y, panel.localPosition.z), false).setDelay(delay).setEaseType(easeType).onComplete(ShowPanelFinished));
    }

    /// <summary>
    /// Completion handler for ShowPanel. It finds the moved panel by comparing the tween target
    /// with each panel field; the first match wins.
    /// </summary>
    public void ShowPanelFinished(AbstractTween at)
    {
        Tween t = at as Tween;
        Transform toObj = t.target as Transform;
        // When mode select finishes arriving, frame-rate recording stops. On its next Start-state
        // frame, Update turns the collected sum into an average.
        if (toObj == TransformPanelSelectMode)
        {
            recordFps = false;

            Globals.sp.modeSelectScreen.StartModeAnimFinished();
        }
        else if (toObj == TransformPanelPlayScreen)
        {
            Globals.sp.playScreenBehavior.OnShowFinished();
        }
        else if (toObj == TransformPanelTitleScreen)
        {
            MainMenuShowFinished();
        }
        else if (toObj == TransformPanelStoreItems)
        {
            // A panel that slides in over the play screen deactivates the play screen, unless its
            // shouldShow flag was set. In that case the flag is consumed by resetting it to false,
            // and the play screen stays active for that one time.
            if (!Globals.sp.playScreenBehavior.shouldShow)
            {
                NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.gameObject, false);
            }
            else
            {
                Globals.sp.playScreenBehavior.shouldShow = false;
            }
        }
        else if (toObj == TransformPanelStoreCoins)
        {
            // The coins store sits on top of the items store, which sits on top of the play
            // screen. Each layer below is deactivated or has its flag consumed in the same way.
            if (!Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.shouldShow)
            {
                NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelStoreItems.gameObject, false);
            }
            else
            {
                Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.shouldShow = false;
            }
            if (!Globals.sp.playScreenBehavior.shouldShow)
            {
                NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.gameObject, false);
            }
            else
            {
                Globals.sp.playScreenBehavior.shouldShow = false;
            }
        }
        else if (toObj == TransformPanelItemsSelect)
        {
            if (!Globals.sp.playScreenBehavior.shouldShow)
            {
                NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.gameObject, false);
            }
            else
            {
                Globals.sp.playScreenBehavior.shouldShow = false;
            }
        }
        else if (toObj == TransformPanelAchievementList)
        {
            if (!Globals.sp.playScreenBehavior.shouldShow)
            {
                NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.gameObject, false);
            }
            else
            {
                Globals.sp.playScreenBehavior.shouldShow = false;
            }
        }
        else if (toObj == TransformPanelCredits)
        {
            // Credits opens over Options. Options is deactivated unless its shouldShow flag was
            // set, in which case the flag is cleared.
            if (!Globals.sp.menuAdminBehavior.TheOptionsBehaviour.shouldShow)
            {
                NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelOptions.gameObject, false);
            }
            else
            {
                Globals.sp.menuAdminBehavior.TheOptionsBehaviour.shouldShow = false;
            }
        }
        else if (toObj == TransformPanelGoals)
        {
            // Unlike the other store-related branches, Goals only clears the flag and never
            // deactivates the play screen.
            if (Globals.sp.playScreenBehavior.shouldShow)
            {
                Globals.sp.playScreenBehavior.shouldShow = false;
            }
        }
    }


    /// <summary>
    /// Slides a panel away while keeping its z. By default it takes half a second and eases in. It
    /// stores the tween in PanelCurrentCloseTween, which the click guards check, and routes
    /// completion to ClosePanelFinished.
    /// </summary>
    public void ClosePanel(Transform panel, Vector3 toPosition, float delay = 0, float duration = 0.5f, EaseType easeType = EaseType.SineIn)
    {
        PanelCurrentCloseTween = Go.to(panel, duration, new TweenConfig().localPosition(new Vector3(toPosition.x, toPosition.y, panel.localPosition.z), false).setDelay(delay).setEaseType(easeType).onComplete(ClosePanelFinished));
    }

    /// <summary>
    /// Completion handler for ClosePanel. Some panels hand the finish to their own behaviour; the
    /// rest are simply deactivated once they are off screen.
    /// </summary>
    public void ClosePanelFinished(AbstractTween at)
    {
        Tween t = at as Tween;
        Transform toObj = t.target as Transform;
        if (toObj == TransformPanelSelectMode)
        {
            Globals.sp.modeSelectScreen.Reset();
        }
        else if (toObj == TransformPanelPlayScreen)
        {
            Globals.sp.playScreenBehavior.OnHideFinished();
        }
        else if (toObj == TransformPanelOptions)
        {
            Globals.sp.menuAdminBehavior.TheOptionsBehaviour.OnHideFinished();
        }
        else if (toObj == TransformPanelCredits)
        {
            NGUITools.SetActive(TransformPanelCredits.gameObject, false);
        }
        else if (toObj == TransformPanelAchievementList)
        {
            Globals.sp.playScreenBehavior.TheAchievementListBehaviour.OnHideFinished();
        }
        else if (toObj == TransformPanelTitleScreen)
        {
            NGUITools.SetActive(TransformPanelTitleScreen.gameObject, false);
        }
        else if (toObj == TransformPanelPaused)
        {
            NGUITools.SetActive(TransformPanelPaused.gameObject, false);
        }
        else if (toObj == TransformPanelHelp)
        {
            NGUITools.SetActive(TransformPanelHelp.gameObject, false);
        }
        else if (toObj == TransformPanelStoreItems)
        {
            NGUITools.SetActive(TransformPanelStoreItems.gameObject, false);
        }
        else if (toObj == TransformPanelStoreCoins)
        {
            NGUITools.SetActive(TransformPanelStoreCoins.gameObject, false);
        }
        else if (toObj == TransformPanelItemsSelect)
        {
            NGUITools.SetActive(TransformPanelItemsSelect.gameObject, false);
        }
        else if (toObj == TransformPanelGoals)
        {
            Globals.sp.playScreenBehavior.TheGoalsBehaviour.OnHideFinished();
        }
    }

    /// <summary>
    /// Called when the title screen finishes sliding in; it does nothing.
    /// </summary>
    private void MainMenuShowFinished()
    {
    }


    /// <summary>
    /// Clears the game mode to None before showing the title panel, with an optional delay before
    /// the slide starts.
    /// </summary>
    public void StartMainMenu(float delay = 0)
	{
        Globals.sp.gameMode = Globals.GameMode.None;
		
		ShowMainMenu(delay);		
	}

    /// <summary>
    /// Activates the title panel before sliding it in, so it is visible during the motion.
    /// </summary>
    void ShowMainMenu(float delay)
    {
        NGUITools.SetActive(TransformPanelTitleScreen.gameObject, true);
        ShowPanel(TransformPanelTitleScreen, positionShown, delay);
        Globals.sp.audioManager.PlayWindowIn();

        // The flag makes the menu music start once only; later returns to the title screen do not
        // restart it.
        if (!Globals.sp.hasStartedMenuMusic)
        {
            Globals.sp.hasStartedMenuMusic = true;
            Globals.sp.audioManager.PlayMenuMusic();
        }
    }


    /// <summary>
    /// Ignores the request while the title panel is still sliding out, so repeated clicks cannot
    /// start a second transition.
    /// </summary>
    void StartSelectMode()
    {
        if (Globals.sp.menuAdminBehavior.PanelCurrentCloseTween != null && Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.state == TweenState.Running && (Transform)Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.target == Globals.sp.menuAdminBehavior.TransformPanelTitleScreen)
        {
            // Sliding Title Menu out
            return;
        }

        // Activated before ShowPanel so the panel is visible as it moves in from positionHidden.
        NGUITools.SetActive(TransformPanelSelectMode.gameObject, true);
        ClosePanel(TransformPanelTitleScreen, positionHidden, 0f, 0.5f, EaseType.SineIn);
        ShowPanel(TransformPanelSelectMode, positionShown, 0, 1f, EaseType.SineOut);
        // Must follow ShowPanel, because PanelCurrentShowTween only refers to the select-mode
        // tween after that call.
        Globals.sp.modeSelectScreen.SetShowHideTween(PanelCurrentShowTween);
        Globals.sp.audioManager.PlayWindowIn();
        // Starts frame-rate sampling for the duration of the one-second slide-in.
        // ShowPanelFinished stops it.
        recordFps = true;

        Globals.sp.modeSelectScreen.Activate();

        if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Ouya)
        {
            OuyaBehaviour.State = OuyaBehaviour.STATE.SELECT_MODE;
        }
    }


    /// <summary>
    /// Deactivates the mode-select screen, then slides its panel out. ClosePanelFinished calls
    /// Reset on the screen when the slide ends.
    /// </summary>
    void HideSelectMode()
    {
        Globals.sp.modeSelectScreen.DeActivate();
        ClosePanel(TransformPanelSelectMode, positionHidden, 0f, 0.5f, EaseType.SineIn);
    }

	
	/// <summary>
	/// Key handling runs every frame. The frame-rate and mode-selection logic below only runs while
	/// the game state is Start.
	/// </summary>
	void Update () {	
        UpdateKeys();

		if (Globals.sp.adminBehavior.gameState != AdminBehavior.GameState.Start)
		{
			return;
		}

        // Samples are taken only while automatic graphics change is allowed. The flag is cleared
        // after one decision, so this logic runs once.
        if (Globals.sp.options.allowAutoGfxChange)
        {
            if (recordFps)
            {
                averageFps += TheFpsLabel.theFrameRate;
                fpsFramecount += 1;
            }
            else if (fpsFramecount > 0)
            {
                // Averages the collected samples. For example, 60 samples summing to 2100 give 35,
                // which is below 40, so blood splats are turned off.
                averageFps = averageFps / fpsFramecount;
                if (averageFps < FRAMERATE_LIMIT_AUTOSET_BLOODSPLATS)
                {
                    Globals.sp.options.showBloodSplats = false;
                    Debug.Log("Low FPS. Disabling Blood Effects");
                }
                else
                {
                    Globals.sp.options.showBloodSplats = true;
                }
                Globals.sp.options.allowAutoGfxChange = false;
                fpsFramecount = 0;
            }
        }

        // A value above -1 means the mode-select screen holds a selection.
        if (Globals.sp.modeSelectScreen.CheckLastSelection(false) > -1)
        {
            // The latch makes this block run once per selection: it hides mode select and shows
            // the play screen for the selected index after a 0.4-second delay.
            if (!hasStartedHidingBackButton)
            {
                hasStartedHidingBackButton = true;
                HideSelectMode();
                 Globals.sp.playScreenBehavior.Show(Globals.sp.modeSelectScreen.CheckLastSelection(false), 0.4f);
                 Globals.sp.playScreenBehavior.InitForShowing();
                 Globals.sp.modeSelectScreen.DeActivate();
            }
            // Once the screen reports that the selection has finished, CheckLastSelection is
            // called with true and the latch is cleared, so a later selection can trigger the
            // hand-over again.
            if (Globals.sp.modeSelectScreen.CheckFinishedSelected(true))
            {
                Globals.sp.modeSelectScreen.CheckLastSelection(true);
                hasStartedHidingBackButton = false;
            }
        }
    }


    /// <summary>
    /// Coroutine that tears down the named scene objects, unloads unused assets, forces a garbage
    /// collection, fades the screen to white over one second and then quits.
    /// </summary>
    IEnumerator QuitGame()
    {
        GameObject go = GameObject.Find("Zombies");
        DestroyImmediate(go);

        go = GameObject.Find("Zombie Dyings");
        DestroyImmediate(go);

        go = GameObject.Find("Audio Manager");
        DestroyImmediate(go);

        go = GameObject.Find("Blood Splats");
        DestroyImmediate(go);

        // Runs after the DestroyImmediate calls, so that assets only those objects used count as
        // unused.
        Resources.UnloadUnusedAssets();

        System.GC.Collect();

        // Starts fully transparent and activates the sprite before tweening its color to opaque
        // white.
        SpriteFadeOut.color = new Color(1, 1, 1, 0);
        SpriteFadeOut.gameObject.active = true;
        Go.to(SpriteFadeOut, 1f, new TweenConfig().colorProp("color", Color.white, false));
        // The one-second wait matches the fade duration, so the application quits once the fade
        // has finished.
        yield return new WaitForSeconds(1f);
        Application.Quit();
    }


    /// <summary>
    /// A panel counts as on screen when it is active and its local x and y are exactly 0, which is
    /// positionShown. The branches are checked in order and only the first match acts.
    /// </summary>
    void UpdateKeys()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (TransformPanelTitleScreen.localPosition.x == 0 && TransformPanelTitleScreen.localPosition.y == 0 && TransformPanelTitleScreen.gameObject.active)
            {
                // EXIT ALERT
                StartCoroutine(QuitGame());
            }
            else if (TransformPanelSelectMode.localPosition.x == 0 && TransformPanelSelectMode.localPosition.y == 0 && TransformPanelSelectMode.gameObject.active)
            {
                TheButtonManagerBehavior.ClickBack();
            }
            else if (TransformPanelPlayScreen.localPosition.x == 0 && TransformPanelPlayScreen.localPosition.y == 0 && TransformPanelPlayScreen.gameObject.active && !TransformPanelStoreItems.gameObject.active && !TransformPanelStoreCoins.gameObject.active && !TransformPanelItemsSelect.gameObject.active && !TransformPanelAchievementList.gameObject.active && !TransformPanelGoals.gameObject.active)
            {
                // The play screen handles Escape only when none of the panels that open over it is
                // active; otherwise the branch for that panel further down handles the key.
                Globals.sp.playScreenBehavior.ButtonClickExitToMenu();
            }
            else if (TransformPanelOptions.localPosition.x == 0 && TransformPanelOptions.localPosition.y == 0 && TransformPanelOptions.gameObject.active && !TransformPanelCredits.gameObject.active)
            {
                // Options is skipped while Credits is active, because Credits opens over Options
                // and Options can stay active underneath it.
                TheOptionsBehaviour.ClickedBack();
            }
            else if (TransformPanelCredits.localPosition.x == 0 && TransformPanelCredits.localPosition.y == 0 && TransformPanelCredits.gameObject.active)
            {
                TheButtonManagerBehavior.ClickCreditsBack();
            }
            else if (TransformPanelStoreItems.localPosition.x == 0 && TransformPanelStoreItems.localPosition.y == 0 && TransformPanelStoreItems.gameObject.active)
            {
                Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.ButtonClickBack();
            }
            else if (TransformPanelStoreCoins.localPosition.x == 0 && TransformPanelStoreCoins.localPosition.y == 0 && TransformPanelStoreCoins.gameObject.active)
            {
                Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.ButtonClickBack();
            }
            else if (TransformPanelItemsSelect.localPosition.x == 0 && TransformPanelItemsSelect.localPosition.y == 0 && TransformPanelItemsSelect.gameObject.active)
            {
                Globals.sp.playScreenBehavior.TheItemsSelectBehaviour.ButtonClickBack();
            }
            else if (TransformPanelAchievementList.localPosition.x == 0 && TransformPanelAchievementList.localPosition.y == 0 && TransformPanelAchievementList.gameObject.active)
            {
                Globals.sp.playScreenBehavior.TheAchievementListBehaviour.ButtonBack();
            }
            else if (TransformPanelGoals.localPosition.x == 0 && TransformPanelGoals.localPosition.y == 0 && TransformPanelGoals.gameObject.active)
            {
                Globals.sp.playScreenBehavior.TheGoalsBehaviour.ButtonBack();
            }
            else if (TransformPanelHelp.localPosition.x == 0 && TransformPanelHelp.localPosition.y == 0 && TransformPanelHelp.gameObject.active)
            {
                TheButtonManagerBehavior.ClickHelpBack();
            }
            else if (Globals.sp.adminBehavior.gameState == AdminBehavior.GameState.Gameplay)
            {
                // If no menu panel is on screen and a round is being played, Escape pauses the
                // game instead.
                Globals.sp.ingameButtonBehavior.ButtonClickPause();
            }
        }

        // Q acts as a forward key: play on the title screen, back on mode select, and start the
        // game on the play screen.
        if (Input.GetKeyUp(KeyCode.Q))
        {
            if (TransformPanelTitleScreen.localPosition.x == 0 && TransformPanelTitleScreen.localPosition.y == 0 && TransformPanelTitleScreen.gameObject.active)
            {
                TheButtonManagerBehavior.ClickPlay();
            }
            else if (TransformPanelSelectMode.localPosition.x == 0 && TransformPanelSelectMode.localPosition.y == 0 && TransformPanelSelectMode.gameObject.active)
            {
                TheButtonManagerBehavior.ClickBack();
            }
            else if (TransformPanelPlayScreen.localPosition.x == 0 && TransformPanelPlayScreen.localPosition.y == 0 && TransformPanelPlayScreen.gameObject.active && !TransformPanelStoreItems.gameObject.active && !TransformPanelStoreCoins.gameObject.active && !TransformPanelItemsSelect.gameObject.active && !TransformPanelAchievementList.gameObject.active)
            {
                Globals.sp.playScreenBehavior.ButtonClickPlayGame();
            }
        }
    }

    /// <summary>
    /// Only id 3 does anything: it activates the mode-select screen. Ids 0 and 2, and any other id,
    /// are ignored.
    /// </summary>
    public void OniTweenObjectShowComplete(int id)
    {
        switch (id)
        {
            case 0: break; // Title card big
            case 2: break; // Title card small
            case 3: Globals.sp.modeSelectScreen.Activate(); break; // Title Card Moving in
        }
    }

    /// <summary>
    /// Every id reaches an empty case or no case at all, so this callback has no effect.
    /// </summary>
    public void OniTweenObjectHideComplete(int id)
    {
        switch (id)
        {
            case 0: break; // Title card big
            case 3: break; // Title Card Moving in
        }
    }

    /// <summary>
    /// Left empty, so pausing and resuming the application does nothing here.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
    }

    /// <summary>
    /// The Play button delegates to StartSelectMode, which also owns the guard against clicks
    /// during the title slide-out.
    /// </summary>
    public void ClickedPlay()
    {
        StartSelectMode();
    }

    /// <summary>
    /// Ignores the click while the select panel is still sliding out. Otherwise it hides mode
    /// select, brings back the title screen and clears the Update latch, so the next selection can
    /// trigger again.
    /// </summary>
    public void ClickedBack()
    {
        if (Globals.sp.menuAdminBehavior.PanelCurrentCloseTween != null && Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.state == TweenState.Running && (Transform)Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.target == Globals.sp.menuAdminBehavior.TransformPanelSelectMode)
        {
            // Sliding Select Menu out
            return;
        }

        HideSelectMode();
        ShowMainMenu(0);
        hasStartedHidingBackButton = false;

        if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Ouya)
        {
            OuyaBehaviour.State = OuyaBehaviour.STATE.TITLESCREEN;
        }        
    }

    /// <summary>
    /// Ignores the click while the title panel is sliding out. The Options panel is re-parked at
    /// positionHidden before showing, so it always slides in from the same spot.
    /// </summary>
    public void ClickedOptions()
    {
        if (Globals.sp.menuAdminBehavior.PanelCurrentCloseTween != null && Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.state == TweenState.Running && (Transform)Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.target == Globals.sp.menuAdminBehavior.TransformPanelTitleScreen)
        {
            // Sliding Title Menu out
            return;
        }
        TransformPanelOptions.localPosition = kTools.sp.GetVector3WithCustomZ(positionHidden, TransformPanelOptions.localPosition.z);
        NGUITools.SetActive(TransformPanelOptions.gameObject, true);
        TheOptionsBehaviour.Show();
        // Default durations apply here: half a second to close the title panel and one second to
        // show Options.
        ClosePanel(TransformPanelTitleScreen, positionHidden);
        ShowPanel(TransformPanelOptions, positionShown);
        Globals.sp.audioManager.PlayWindowIn();
    }

    /// <summary>
    /// Same guard and re-park pattern as ClickedOptions, applied to the Help panel. Help's own Show
    /// is called after the slide has started.
    /// </summary>
    public void ClickedHelp()
    {
        if (Globals.sp.menuAdminBehavior.PanelCurrentCloseTween != null && Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.state == TweenState.Running && (Transform)Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.target == Globals.sp.menuAdminBehavior.TransformPanelTitleScreen)
        {
            // Sliding Title Menu out
            return;
        }

        TransformPanelHelp.localPosition = kTools.sp.GetVector3WithCustomZ(positionHidden, TransformPanelHelp.localPosition.z);
        NGUITools.SetActive(TransformPanelHelp.gameObject, true);
        ClosePanel(TransformPanelTitleScreen, positionHidden, 0f, 0.5f, EaseType.SineIn);
        ShowPanel(TransformPanelHelp, positionShown, 0.0f, 1);
        Globals.sp.audioManager.PlayWindowIn();
        TheHelpBehaviour.Show();
    }

    /// <summary>
    /// Ignores the click while Credits is still sliding out. Otherwise it reactivates Options
    /// underneath, hides its message box and slides Credits away; ClosePanelFinished then
    /// deactivates Credits.
    /// </summary>
    public void ClickCreditsBack()
    {
        if (Globals.sp.menuAdminBehavior.PanelCurrentCloseTween != null && Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.state == TweenState.Running && (Transform)Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.target == Globals.sp.menuAdminBehavior.TransformPanelCredits)
        {
            // Sliding Credits
            return;
        }
        // Options' shouldShow flag is read and cleared by the Credits branch of ShowPanelFinished.
        Globals.sp.menuAdminBehavior.TheOptionsBehaviour.shouldShow = true;
        NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelOptions.gameObject, true);
        Globals.sp.menuAdminBehavior.TheOptionsBehaviour.HideMessageBox();
        Globals.sp.menuAdminBehavior.ClosePanel(Globals.sp.menuAdminBehavior.TransformPanelCredits, Globals.sp.menuAdminBehavior.positionHidden, 0.0f, 0.5f, EaseType.SineIn);
        Globals.sp.audioManager.PlayWindowIn();                    
    }

    /// <summary>
    /// Ignores the click while Help is sliding out; otherwise it slides Help away and returns to
    /// the title screen through StartMainMenu.
    /// </summary>
    public void ClickHelpBack()
    {
        if (PanelCurrentCloseTween != null && PanelCurrentCloseTween.state == TweenState.Running && (Transform)PanelCurrentCloseTween.target == TransformPanelHelp)
        {
            // Sliding Help
            return;
        }

        ClosePanel(TransformPanelHelp, positionHidden, 0f, 0.5f, EaseType.SineIn);
        StartMainMenu(0f);
    }


    /// <summary>
    /// Opens an external web page, and logs a tap event only on the GooglePlay platform type.
    /// </summary>
    public void ClickFacebookLink()
    {
        Application.OpenURL("http://social.example/game-page");
        if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.GooglePlay)
        {
            FlurryAndroid.logEvent("Tapped - Facebook");
        }
    }

    /// <summary>
    /// Checks platform types in order and acts on the first match. Three types quit the
    /// application; on the others, a missing network connection only shows an alert, and otherwise
    /// the platform's own more-games screen is opened.
    /// </summary>
    public void ClickMoreGames()
    {
        if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.PC || NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.MacAppStore || NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Ouya)
        {
            Application.Quit();
        }
        else if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            EtceteraAndroid.showAlert("Internet unavailable.", string.Empty, "OK");
        }
        else if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.GooglePlay || NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Amazon)
        {
            // Chartboost
            ChartBoostAndroid.showMoreApps();
        }		
        else if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Samsung)
        {
			Application.OpenURL("samsungapps://SellerDetail/SELLER_ID");
        }
        else if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Nook)
        {
            // Gets the current Android activity through the Unity player class and passes it to a
            // Java object's constructor. The using blocks dispose each Java wrapper after use.
            AndroidJavaObject activity;
            using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            }

            using (AndroidJavaObject dataObject = new AndroidJavaObject("com.toystudio.moregames.MoreGames", activity))
            {
                dataObject.Call("showMoreGamesPage");
            }
        }


        // This runs after the chain above, so on GooglePlay the tap is logged even when only the
        // offline alert was shown.
        if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.GooglePlay)
        {
            FlurryAndroid.logEvent("Tapped - More Games");
        }
    }
}
