using UnityEngine;
using Norvitia;

/// <summary>
/// The game's start, held by the scene's first object so that its Awake runs before the other
/// behaviours' Awake (they read Globals.sp). Creates Globals.sp and fills it with the scene's
/// behaviours (found by type) and the plain managers; once the scene is up, counts the launch for
/// the promo message and brings up the title screen.
/// </summary>
public class GameStart : MonoBehaviour
{
	// Var in inspector: the in-game clock text
	public tk2dTextMesh gameClock;

	void Awake()
	{
		Globals.sp = new Globals();
		Globals.sp.audioManager = (AudioManager)FindObjectOfType(typeof(AudioManager));
		Globals.sp.modeSelectScreen = (ModeSelectScreen)FindObjectOfType(typeof(ModeSelectScreen));
		Globals.sp.sceneLogo = (SceneLogo)FindObjectOfType(typeof(SceneLogo));
		Globals.sp.scoreBehavior = (ScoreBehavior)FindObjectOfType(typeof(ScoreBehavior));
		Globals.sp.scoreBehaviorKills = (ScoreBehaviorKills)FindObjectOfType(typeof(ScoreBehaviorKills));
		Globals.sp.ingameButtonBehavior = (IngameButtonBehavior)FindObjectOfType(typeof(IngameButtonBehavior));
		Globals.sp.audienceBehavior = (AudienceBehavior)FindObjectOfType(typeof(AudienceBehavior));
		Globals.sp.adminBehavior = (AdminBehavior)FindObjectOfType(typeof(AdminBehavior));
		Globals.sp.zombieEmitterBehavior = (ZombieEmitterBehavior)FindObjectOfType(typeof(ZombieEmitterBehavior));
		Globals.sp.menuAdminBehavior = (MenuAdminBehavior)FindObjectOfType(typeof(MenuAdminBehavior));
		Globals.sp.playScreenBehavior = (PlayScreenBehavior)FindObjectOfType(typeof(PlayScreenBehavior));
		Globals.sp.tutorialBehaviour = (TutorialBehaviour)FindObjectOfType(typeof(TutorialBehaviour));
		Globals.sp.cameraMain = Camera.mainCamera;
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
