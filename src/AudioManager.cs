using System;
using UnityEngine;
using Norvitia;

/// <summary>
/// The game's music and sound effects. There is no audio device, so nothing is heard: the manager
/// keeps which music track runs and at which volume, and the last sound effect with the volume it
/// plays at. Music volume follows the options slider; effects use the options' sound volume.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public const string MusicNone = "";
	public const string MusicMenu = "Menu";
	public const string MusicLevel = "Level";
	public const string MusicGameplay = "Gameplay";
	public const string MusicGameOver = "Game Over";

	[NonSerialized]
	public string currentMusic = MusicNone;
	[NonSerialized]
	public float musicVolume = 1f;

	[NonSerialized]
	public string lastSound = string.Empty;
	[NonSerialized]
	public float lastSoundVolume = 1f;
	/// <summary>
	/// Seconds the last sound waits before it starts (the round start counts are timed to the
	/// countdown images).
	/// </summary>
	[NonSerialized]
	public float lastSoundDelay = 0f;

	void Start()
	{
		musicVolume = Globals.sp.options.musicVolume;
	}

	/// <summary>
	/// Music volume, 0..1, while the options slider moves; the options keep the value when they
	/// close.
	/// </summary>
	public void ChangeVolume(float volume)
	{
		musicVolume = volume;
	}

	private void PlayMusic(string music)
	{
		currentMusic = music;
	}

	private void PlaySound(string sound, float delay = 0f)
	{
		lastSound = sound;
		lastSoundDelay = delay;
		lastSoundVolume = Globals.sp.options.GetSoundVolume();
	}

	// Music

	public void PlayMenuMusic()
	{
		PlayMusic(MusicMenu);
	}

	/// <summary>
	/// A round begins: the level music starts with the intro.
	/// </summary>
	public void LevelStart()
	{
		PlayMusic(MusicLevel);
	}

	/// <summary>
	/// The countdown ends and zombies start coming.
	/// </summary>
	public void LevelGameplayStart()
	{
		PlayMusic(MusicGameplay);
	}

	public void PlayGameOverMusic()
	{
		PlayMusic(MusicGameOver);
	}

	public void StopGameOverMusic()
	{
		if (currentMusic == MusicGameOver)
		{
			PlayMusic(MusicNone);
		}
	}

	// Sound effects

	public void PlayWindowIn() { PlaySound("Window In"); }
	public void PlayShopBuy() { PlaySound("Shop Buy"); }
	public void PlayFanfareLevelUp() { PlaySound("Fanfare Level Up"); }

	public void PlayRoundStartCountDelay(float delay) { PlaySound("Round Start Count", delay); }
	public void PlayRoundStartDelay(float delay) { PlaySound("Round Start", delay); }
	public void PlayWaveStart() { PlaySound("Wave Start"); }
	public void PlayLastZombieKilled() { PlaySound("Last Zombie Killed"); }
	public void PlayCompletedWave() { PlaySound("Completed Wave"); }
	public void PlayRoundFail() { PlaySound("Round Fail"); }

	public void PlayAudienceCheer() { PlaySound("Audience Cheer"); }
	public void PlayAudienceReaction() { PlaySound("Audience Reaction"); }
	public void PlayZombieWins() { PlaySound("Zombie Wins"); }
	public void PlayCrossingPlayerWin() { PlaySound("Crossing Player Win"); }
	public void PlayBonusBoo() { PlaySound("Bonus Boo"); }

	public void PlayTrainsCrash() { PlaySound("Trains Crash"); }
	public void PlayFireTrainDrive() { PlaySound("Fire Train Drive"); }

	public void PlayBonusDeath() { PlaySound("Bonus Death"); }
	public void PlayBonusFireTrain() { PlaySound("Bonus Fire Train"); }
	public void PlayBonusMultiplier() { PlaySound("Bonus Multiplier"); }
	public void PlayBonusSlowMotion() { PlaySound("Bonus Slow Motion"); }
}
