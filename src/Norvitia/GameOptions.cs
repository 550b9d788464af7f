/*
 * Each field's initializer is its default. The constructor reads every key under the "o." prefix
 * and falls back to the field's current value, so an absent key keeps that default. Save writes
 * the same keys and flushes PlayerPrefs. A new field needs a matching read and write under one
 * key. Booleans are stored as ints through the two private helpers.
 */
using UnityEngine;

namespace Norvitia
{
	/// <summary>
	/// The player's settings and progress flags, and the coin balance. Loaded from PlayerPrefs when
	/// created; Save writes them back.
	/// </summary>
	public class GameOptions
	{
		/// <summary>
		/// Coins.
		/// </summary>
		public int pengs;

		public float musicVolume = 1f;
		private float soundVolume = 1f;

		/// <summary>
		/// 0 red, 1 green, 2 none.
		/// </summary>
		public int bloodType;
		public bool showBloodSplats = true;
		/// <summary>
		/// True until the first frame-rate probe has set showBloodSplats, or the player has set it.
		/// </summary>
		public bool allowAutoGfxChange = true;

		public bool firstLaunch = true;
		public bool showAskRate = true;
		public int askRateCount;
		public bool visitedShop;

		public bool shownMainTutorial;
		public bool shownTutorialRails;
		public bool shownTutorialPowerup;
		public bool shownTutorialDied;

		public GameOptions()
		{
			// Field initializers run before this body, so each read's fallback is the declared
			// default, e.g. musicVolume 1 on a first launch.
			pengs = PlayerPrefs.GetInt("o.pengs", pengs);
			musicVolume = PlayerPrefs.GetFloat("o.musicVolume", musicVolume);
			soundVolume = PlayerPrefs.GetFloat("o.soundVolume", soundVolume);
			bloodType = PlayerPrefs.GetInt("o.bloodType", bloodType);
			showBloodSplats = GetBool("o.showBloodSplats", showBloodSplats);
			allowAutoGfxChange = GetBool("o.allowAutoGfxChange", allowAutoGfxChange);
			firstLaunch = GetBool("o.firstLaunch", firstLaunch);
			showAskRate = GetBool("o.showAskRate", showAskRate);
			askRateCount = PlayerPrefs.GetInt("o.askRateCount", askRateCount);
			visitedShop = GetBool("o.visitedShop", visitedShop);
			shownMainTutorial = GetBool("o.shownMainTutorial", shownMainTutorial);
			shownTutorialRails = GetBool("o.shownTutorialRails", shownTutorialRails);
			shownTutorialPowerup = GetBool("o.shownTutorialPowerup", shownTutorialPowerup);
			shownTutorialDied = GetBool("o.shownTutorialDied", shownTutorialDied);
		}

		/// <summary>
		/// Volume of the sound effects, 0..1.
		/// </summary>
		public float GetSoundVolume()
		{
			return soundVolume;
		}

		public void SetSoundVolume(float volume)
		{
			// The value is stored as given. It reaches PlayerPrefs only on the next Save.
			soundVolume = volume;
		}

		public void Save()
		{
			PlayerPrefs.SetInt("o.pengs", pengs);
			PlayerPrefs.SetFloat("o.musicVolume", musicVolume);
			PlayerPrefs.SetFloat("o.soundVolume", soundVolume);
			PlayerPrefs.SetInt("o.bloodType", bloodType);
			SetBool("o.showBloodSplats", showBloodSplats);
			SetBool("o.allowAutoGfxChange", allowAutoGfxChange);
			SetBool("o.firstLaunch", firstLaunch);
			SetBool("o.showAskRate", showAskRate);
			PlayerPrefs.SetInt("o.askRateCount", askRateCount);
			SetBool("o.visitedShop", visitedShop);
			SetBool("o.shownMainTutorial", shownMainTutorial);
			SetBool("o.shownTutorialRails", shownTutorialRails);
			SetBool("o.shownTutorialPowerup", shownTutorialPowerup);
			SetBool("o.shownTutorialDied", shownTutorialDied);
			// This flushes every pending PlayerPrefs write, not only these keys. NorvitiaSave.Save
			// calls this last, so its own keys are flushed here too.
			PlayerPrefs.Save();
		}

		private static bool GetBool(string key, bool defaultValue)
		{
			// Any nonzero stored int reads as true, e.g. 2 gives true.
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
		}

		private static void SetBool(string key, bool value)
		{
			// Always writes 1 or 0, which GetBool reads back as true or false.
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}
	}
}
