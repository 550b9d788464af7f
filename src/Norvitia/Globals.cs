using UnityEngine;

namespace Norvitia
{
	/// <summary>
	/// The single entry point to the game's shared state. The start class creates Globals.sp and
	/// fills in the scene's behaviours and the plain managers before the menu starts.
	/// </summary>
	public class Globals
	{
		public static Globals sp;

		/// <summary>
		/// Scale for 2D Toolkit sprites on the "2x" asset platform: those sprites carry twice the
		/// pixels, so half scale keeps their size in the 960 x 640 world.
		/// </summary>
		public static Vector3 HD_SCALE = new Vector3(0.5f, 0.5f, 1f);

		/// <summary>
		/// GameModeBase.Init skips equipment and upgrades for None, as for Crossing and Slaughter.
		/// </summary>
		public enum GameMode
		{
			None,
			Normal,
			Wave,
			Crossing,
			Slaughter,
		}

		public GameOptions options;
		public NorvitiaSave savegame;
		public AchievementRegistry achievementRegistry;
		public AchievementManager achievementManager;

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

		public NorvitiaPlatform currentPlatform;
		public Camera cameraMain;
		public tk2dTextMesh gameClock;

		/// <summary>
		/// The two playable modes; AdminBehavior picks currentGameMode from gameMode when a round
		/// starts.
		/// </summary>
		public GameModeBase gameModeNormal;
		public GameModeBase gameModeWave;
		public GameModeBase currentGameMode;
		public GameMode gameMode;

		public bool gamePaused;
		public bool hasStartedMenuMusic;

		/// <summary>
		/// Pauses the game: time stands still and the current mode stops taps on the tracks. The
		/// callers always pass (false, true).
		/// </summary>
		public void PauseGame(bool pauseGameplay, bool stopTime)
		{
			gamePaused = true;
			Time.timeScale = 0f;
			currentGameMode.OnGamePaused();
		}

		public void UnPauseGame(bool resumeGameplay)
		{
			gamePaused = false;
			Time.timeScale = 1f;
			currentGameMode.OnGameUnPaused();
		}
	}
}
