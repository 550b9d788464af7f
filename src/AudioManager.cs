using UnityEngine;

/// <summary>
/// A plain stand-in for the game's music and sound effects: there is no audio device here, so the
/// calls play nothing.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public void ChangeVolume(float volume) { }

	// Music

	public void PlayMenuMusic() { }
	public void LevelStart() { }
	public void LevelGameplayStart() { }
	public void StopGameOverMusic() { }

	// Sound effects

	public void PlayWindowIn() { }
	public void PlayShopBuy() { }
	public void PlayFanfareLevelUp() { }

	public void PlayRoundStartCountDelay(float delay) { }
	public void PlayRoundStartDelay(float delay) { }
	public void PlayWaveStart() { }
	public void PlayLastZombieKilled() { }
	public void PlayCompletedWave() { }
	public void PlayRoundFail() { }

	public void PlayAudienceCheer() { }
	public void PlayAudienceReaction() { }
	public void PlayZombieWins() { }
	public void PlayCrossingPlayerWin() { }
	public void PlayBonusBoo() { }

	public void PlayTrainsCrash() { }
	public void PlayFireTrainDrive() { }

	public void PlayBonusDeath() { }
	public void PlayBonusFireTrain() { }
	public void PlayBonusMultiplier() { }
	public void PlayBonusSlowMotion() { }
}
