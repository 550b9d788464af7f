using UnityEngine;
using Norvitia;

/// <summary>
/// The game's start, held by the scene's first object so that its Awake runs before the other
/// behaviours' Awake (they read Globals.sp). Creates Globals.sp and fills it with the scene's
/// behaviours and the plain managers; once the scene is up, counts the launch for the promo
/// message and brings up the title screen.
/// </summary>
public class GameStart : MonoBehaviour
{
	// Vars in inspector: the scene's behaviours that Globals holds
	public AudioManager audioManager;
	public ModeSelectScreen modeSelectScreen;
	public SceneLogo sceneLogo;
	public ScoreBehavior scoreBehavior;
	public ScoreBehaviorKills scoreBehaviorKills;
	public IngameButtonBehavior ingameButtonBehavior;
	public AudienceBehavior audienceBehavior;
	public AdminBehavior adminBehavior;
	public ZombieEmitterBehavior zombieEmitterBehavior;
	public MenuAdminBehavior menuAdminBehavior;
	public PlayScreenBehavior playScreenBehavior;
	public TutorialBehaviour tutorialBehaviour;
	public Camera cameraMain;
	public tk2dTextMesh gameClock;

	void Awake()
	{
		Globals.sp = new Globals();
		Globals.sp.audioManager = audioManager;
		Globals.sp.modeSelectScreen = modeSelectScreen;
		Globals.sp.sceneLogo = sceneLogo;
		Globals.sp.scoreBehavior = scoreBehavior;
		Globals.sp.scoreBehaviorKills = scoreBehaviorKills;
		Globals.sp.ingameButtonBehavior = ingameButtonBehavior;
		Globals.sp.audienceBehavior = audienceBehavior;
		Globals.sp.adminBehavior = adminBehavior;
		Globals.sp.zombieEmitterBehavior = zombieEmitterBehavior;
		Globals.sp.menuAdminBehavior = menuAdminBehavior;
		Globals.sp.playScreenBehavior = playScreenBehavior;
		Globals.sp.tutorialBehaviour = tutorialBehaviour;
		Globals.sp.cameraMain = cameraMain;
		Globals.sp.gameClock = gameClock;

		// Options and save (with the player's level and goals) are loaded from PlayerPrefs.
		Globals.sp.options = new GameOptions();
		Globals.sp.savegame = new NorvitiaSave();

		// The pop-up needs the menu's achievement panel; the list screen needs each entry's tracker.
		Globals.sp.achievementRegistry = new AchievementRegistry();
		Globals.sp.achievementManager = new AchievementManager(Globals.sp.savegame);
		Globals.sp.achievementManager.db.notifier.Setup();
		Globals.sp.achievementManager.SetupAchs();

		// The platform reads the options and the scene logo's platform prefabs, then the camera.
		Globals.sp.currentPlatform = new NorvitiaPlatform();
		Globals.sp.currentPlatform.Init2();
		Globals.sp.currentPlatform.Init3();

		Globals.sp.gameModeNormal = new GameModeNormal();
		Globals.sp.gameModeWave = new GameModeWave();
	}

	void Start()
	{
		NorvitiaNetwork.Instance.CheckForNewMessage();
		Globals.sp.menuAdminBehavior.StartMainMenu();
	}
}
