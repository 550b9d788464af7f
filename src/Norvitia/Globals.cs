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
		/// None must stay 0: GameModeBase.Init skips equipment and upgrades for mode value 0.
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
		public GameMode gameMode = GameMode.None;

		public bool gamePaused;
		public bool hasStartedMenuMusic;

		private bool stoppedTime;
		private float timeScaleBeforePause = 1f;

		/// <summary>
		/// Pauses the game. pauseGameplay also holds the current mode's gameplay (zombies and the
		/// bonus timer); stopTime sets the time scale to 0, so scaled timers and tweens stand still.
		/// The current mode is told either way, which stops taps on the tracks.
		/// </summary>
		public void PauseGame(bool pauseGameplay, bool stopTime)
		{
			gamePaused = true;

			if (stopTime && !stoppedTime)
			{
				timeScaleBeforePause = Time.timeScale;
				Time.timeScale = 0f;
				stoppedTime = true;
			}

			if (currentGameMode != null)
			{
				currentGameMode.OnGamePaused();
				if (pauseGameplay)
				{
					currentGameMode.gameplayPaused = true;
				}
			}
		}

		/// <summary>
		/// Ends a pause: time runs again at the scale it had before, and the current mode is told.
		/// resumeGameplay also releases the mode's gameplay pause; false leaves it as it is.
		/// </summary>
		public void UnPauseGame(bool resumeGameplay)
		{
			gamePaused = false;

			if (stoppedTime)
			{
				Time.timeScale = timeScaleBeforePause;
				stoppedTime = false;
			}

			if (currentGameMode != null)
			{
				currentGameMode.OnGameUnPaused();
				if (resumeGameplay)
				{
					currentGameMode.gameplayPaused = false;
				}
			}
		}
	}
}
