/*
 * Drives the options panel. Show copies the stored volume, blood-splat and blood-type settings
 * into the sliders and checkboxes, and Save writes them back and persists them. Back and Credits
 * save first, then hand the panel transition to the shared menu admin, ignoring taps while a
 * matching tween is still running. The showingMessageBox flag is set by the reset-stats prompt and
 * cleared by its Yes and No buttons, and it blocks the other buttons while the prompt is up. Awake
 * removes controls some platforms lack, so the blood-type code accepts a null red-blood checkbox.
 */
using Norvitia;
using UnityEngine;

public class OptionsBehaviour : MonoBehaviour
{
	public UICheckbox CheckboxGreenBlood;
	public UICheckbox CheckboxRedBlood;
	public UICheckbox CheckboxNoneBlood;
	public UICheckbox CheckboxBloodSplat;
	public UISlider SliderMusic;
	public UISlider SliderSound;
	public UILabel LabelCredits;
	public UILabel LabelMessageBox;
	public GameObject PanelMessageBox;
	public GameObject GoButtonRateReview;
	public GameObject GoButtonResetStats;
	public GameObject GoButtonResetStatsNo;
	public bool shouldShow;
	public bool showingMessageBox;

	void Awake()
	{
		// PC and Mac App Store builds drop the rate/review button.
		if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.PC || NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.MacAppStore)
		{
			Destroy(GoButtonRateReview);
		}
		if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Nook)
		{
			Destroy(GoButtonRateReview);
			Destroy(CheckboxRedBlood.gameObject);
			// Nulling the field makes Show and Save skip this checkbox instead of touching a
			// destroyed object.
			CheckboxRedBlood = null;
		}
	}

	public void Show()
	{
		HideMessageBox();
		SliderSound.sliderValue = Globals.sp.options.GetSoundVolume();
		SliderMusic.sliderValue = Globals.sp.options.musicVolume;
		CheckboxBloodSplat.isChecked = Globals.sp.options.showBloodSplats;
		// bloodType 0 is red, 1 green and 2 none; only the matching checkbox is set, and any other
		// value leaves all three untouched.
		switch (Globals.sp.options.bloodType)
		{
			case 0:
				if (CheckboxRedBlood != null)
				{
					CheckboxRedBlood.isChecked = true;
				}
				break;
			case 1:
				if (CheckboxGreenBlood != null)
				{
					CheckboxGreenBlood.isChecked = true;
				}
				break;
			case 2:
				if (CheckboxNoneBlood != null)
				{
					CheckboxNoneBlood.isChecked = true;
				}
				break;
		}
	}

	public void HideMessageBox()
	{
		NGUITools.SetActive(PanelMessageBox, false);
	}

	public void Save()
	{
		// Compare before the assignment below overwrites showBloodSplats; changing it by hand
		// clears allowAutoGfxChange.
		if (CheckboxBloodSplat.isChecked != Globals.sp.options.showBloodSplats)
		{
			Globals.sp.options.allowAutoGfxChange = false;
		}
		Globals.sp.options.musicVolume = SliderMusic.sliderValue;
		Globals.sp.options.SetSoundVolume(SliderSound.sliderValue);
		Globals.sp.options.showBloodSplats      = CheckboxBloodSplat.isChecked;
		// The first checked box wins in the order red, green, none; if none is checked, bloodType
		// keeps its previous value.
		if (CheckboxRedBlood != null && CheckboxRedBlood.isChecked)
		{
			Globals.sp.options.bloodType	    = 0;
		}
		else if (CheckboxGreenBlood != null && CheckboxGreenBlood.isChecked)
		{
			Globals.sp.options.bloodType	    = 1;
		}
		else if (CheckboxNoneBlood != null && CheckboxNoneBlood.isChecked)
		{
			Globals.sp.options.bloodType	    = 2;
		}
		Globals.sp.options.Save();
	}

	public void ClickedBack()
	{
		if (showingMessageBox) return;

		// Ignore the tap while the options panel's close tween is still running, so a double tap
		// does not save and close twice.
		if (Globals.sp.menuAdminBehavior.PanelCurrentCloseTween != null
			&& Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.state == TweenState.Running
			&& Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.target == Globals.sp.menuAdminBehavior.TransformPanelOptions)
		{
			return;
		}
		Save();
		Globals.sp.menuAdminBehavior.ClosePanel(Globals.sp.menuAdminBehavior.TransformPanelOptions, Globals.sp.menuAdminBehavior.positionHidden, 0.0f, 0.5f, EaseType.QuadInOut);
		Globals.sp.menuAdminBehavior.StartMainMenu();
	}

	public void ClickedCredits()
	{
		if (showingMessageBox) return;

		// Likewise ignore the tap while the credits panel's show tween is running.
		if (Globals.sp.menuAdminBehavior.PanelCurrentShowTween != null
			&& Globals.sp.menuAdminBehavior.PanelCurrentShowTween.state == TweenState.Running
			&& Globals.sp.menuAdminBehavior.PanelCurrentShowTween.target == Globals.sp.menuAdminBehavior.TransformPanelCredits)
		{
			return;
		}
		Save();
		shouldShow = false;
		// Fills the version placeholder; once replaced, the token is gone and later calls change
		// nothing.
		LabelCredits.text = LabelCredits.text.Replace("#VERSION#", "V1.10");
		// Puts the credits panel at the hidden position, keeping its own Z, so the show tween
		// starts from there.
		Globals.sp.menuAdminBehavior.TransformPanelCredits.localPosition = kTools.sp.GetVector3WithCustomZ(Globals.sp.menuAdminBehavior.positionHidden, Globals.sp.menuAdminBehavior.TransformPanelCredits.localPosition.z);
		NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelCredits.gameObject, true);

		Globals.sp.menuAdminBehavior.ShowPanel(Globals.sp.menuAdminBehavior.TransformPanelCredits, Globals.sp.menuAdminBehavior.positionShown + new Vector3(0, 0, -2.0f), 0f);
		Globals.sp.audioManager.PlayWindowIn();
	}

	/// <summary>
	/// Applies the music level live; the options value is only stored when Save runs.
	/// </summary>
	void OnSliderMusicChange()
	{
		Globals.sp.audioManager.ChangeVolume(SliderMusic.sliderValue);
	}

	/// <summary>
	/// Writes the sound level straight into options, but it is persisted only when Save runs.
	/// </summary>
	void OnSliderSoundChange()
	{
		Globals.sp.options.SetSoundVolume(SliderSound.sliderValue);
	}

	/// <summary>
	/// Runs when the hide tween ends and deactivates the options panel.
	/// </summary>
	public void OnHideFinished()
	{
		NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelOptions.gameObject, false);
	}

	public void ClickedWebsite()
	{
		if (showingMessageBox) return;
		Application.OpenURL("http://www.zombiesandtrains.example/");
		if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.GooglePlay)
		{
			FlurryAndroid.logEvent("Tapped - Website");
		}
	}

	public void ClickedRateReview()
	{
		if (showingMessageBox) return;
		if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Samsung)
		{
			Application.OpenURL(@"samsungapps://ProductDetail/com.gamestudio.android.zombiesandtrains");
		}
		else
		{
			NorvitiaNetwork.Instance.OpenRateReview();
		}
		if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.GooglePlay)
		{
			FlurryAndroid.logEvent("Tapped - Rate Review");
		}
	}

	/// <summary>
	/// While the flag is set, Back, Credits, Website and Rate/Review return early until Yes or No
	/// clears it.
	/// </summary>
	public void ClickedResetStats()
	{
		if (showingMessageBox) return;
		showingMessageBox = true;
		LabelMessageBox.text = "THIS WILL RESET ALL STATISTICS,\nINCLUDING LOCAL ACHIEVEMENTS.\n\nARE YOU SURE?";
		NGUITools.SetActive(PanelMessageBox, true);
	}

	/// <summary>
	/// Confirming clears achievement data, the current stats and all game stats, then saves the
	/// result.
	/// </summary>
	public void ButtonMessageBoxYes()
	{
		showingMessageBox = false;
		NGUITools.SetActive(PanelMessageBox, false);
		Globals.sp.achievementManager.ResetAchievementData();
		Globals.sp.savegame.ClearCurrentStats();
		Globals.sp.savegame.ClearAllGameStats();
		Globals.sp.savegame.Save(true);
	}

	public void ButtonMessageBoxNo()
	{
		showingMessageBox = false;
		NGUITools.SetActive(PanelMessageBox, false);
	}
}
