/*
 * Plays the level-up popup. Show resets the labels, scales the window in and starts
 * ProcessLevelUp. That coroutine raises the player level, counts up the gold reward, flies a
 * sprite along a curve, credits the gold and finally calls Hide. While the popup is shown, Update
 * marks every widget of the panel as changed each frame. The play screen owns the black background
 * that Hide fades out, and it receives both the gold and the finished notice.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelUpBehavior : MonoBehaviour
{
	public Transform trans;
	public UILabel labelExtra;
	public UILabel labelLevel;
	public UILabel labelHeading;
	public UISprite spriteFlyer;
	public Transform bezierPointsStart;
	public Transform bezierPointsAngle;
	public Transform bezierPointsEnd;
	private bool isBeingShown;

	public void Show(Vector3 flyTo)
	{
		trans.localPosition = new Vector3(0, 105, trans.localPosition.z);
		// Shows the level before the increase; ProcessLevelUp raises it later.
		labelLevel.text = Norvitia.Globals.sp.savegame.playerLevel.GetCurrentLevel().ToString();
		labelExtra.text = "+0";
		// The flyer starts fully transparent and is faded in only once the reward count begins.
		spriteFlyer.color = new Color(1, 1, 1, 0);

		float timeToWait = 0.6f;
		float delay = 0.6f;
		trans.localScale = Vector3.zero;
		Go.to(transform, timeToWait, new TweenConfig().scale(1).setEaseType(EaseType.BackOut).setDelay(delay));
		// The scale-in lasts 0.6 s after a 0.6 s delay, so timeToWait becomes 1.2 s, the moment
		// the window is fully open.
		timeToWait += delay;

		StartCoroutine(ProcessLevelUp(flyTo, timeToWait));

		isBeingShown = true;

		Dictionary<string, string> articleParams = new Dictionary<string, string>();
		// Logs the level before ProcessLevelUp raises it.
		articleParams.Add("Level", Norvitia.Globals.sp.savegame.playerLevel.GetCurrentLevel().ToString());
		if(Norvitia.NorvitiaPlatform.platformType == Norvitia.NorvitiaPlatform.PlatformType.GooglePlay)
			FlurryAndroid.logEvent("Reached Level", articleParams);
	}

	public float Hide()
	{
		float timeToWait = 0.6f;
		Go.to(transform, timeToWait, new TweenConfig().scale(0).setEaseType(EaseType.BackIn));
		Go.to(Norvitia.Globals.sp.playScreenBehavior.spriteBlackBackground, 0.4f, new TweenConfig().colorProp("color", new Color(1, 1, 1, 0.0f)).setDelay(0.6f));

		isBeingShown = false;

		return timeToWait;
	}

	void Update()
	{
		if(isBeingShown)
		{
			UIPanel panel = GetComponent<UIPanel>();
			foreach(UIWidget widget in panel.widgets)
				widget.MarkAsChanged();
		}
	}

	private System.Collections.IEnumerator ProcessLevelUp(Vector3 flyTo, float timeToWaitBeforeStart)
	{
		Vector3 orgLevelSize = labelLevel.cachedTransform.localScale;

		Norvitia.Globals.sp.audioManager.PlayFanfareLevelUp();

		// With the 1.2 s passed in by Show, this waits 1.5 s, which is 0.3 s after the window
		// finished scaling in.
		yield return new WaitForSeconds(timeToWaitBeforeStart+0.3f);
		float timeToWait = 0.25f;
		Go.to(labelLevel.transform, timeToWait, new TweenConfig().scale(new Vector3(orgLevelSize.x * 1.5f, orgLevelSize.y*1.5f, 1)).setEaseType(EaseType.SineOut));
		yield return new WaitForSeconds(0.5f);
		// The level is raised here, while the label is at 1.5 times its size. The returned gold
		// drives the counter and the final credit.
		int gold = Norvitia.Globals.sp.savegame.playerLevel.IncreaseLevel();
		labelLevel.text = Norvitia.Globals.sp.savegame.playerLevel.GetCurrentLevel().ToString();
		yield return new WaitForSeconds(0.5f);
		timeToWait = 0.23f;
		Go.to(labelLevel.transform, timeToWait, new TweenConfig().scale(new Vector3(orgLevelSize.x, orgLevelSize.y, 1)).setEaseType(EaseType.SineIn));
		yield return new WaitForSeconds(0.6f);

		spriteFlyer.transform.position = bezierPointsStart.position;
		Go.to(spriteFlyer, 1.1f, new TweenConfig().colorProp("color", new Color(1,1,1, 1)));

		float bonus = 0f;
		float delta = gold/Time.deltaTime;
		if(delta < 1) delta = 1;
		float t = Time.realtimeSinceStartup;

		// Counts by real elapsed time over 1.1 s. With gold 50, after 0.55 s bonus is 25 and the
		// label reads "+25". Once bonus reaches gold it is clamped and the loop ends without
		// yielding. If gold is 0 or less, the loop never runs.
		while (bonus < gold)
		{
			delta = (Time.realtimeSinceStartup - t) / 1.1f;
			bonus = (delta) * gold;
			labelExtra.text = "+"+(int)bonus;
			if(bonus >= gold)
				bonus = gold;
			else
				yield return null;
		}

		labelExtra.text = "+"+(int)bonus;

		yield return new WaitForSeconds(0.5f);

		Vector3 start = bezierPointsStart.position;
		Vector3 goal = bezierPointsEnd.position;
		Vector3 bezier1 = bezierPointsAngle.position;
		
		timeToWait = 0.5f;
		Go.to(spriteFlyer.transform, timeToWait, new TweenConfig().positionPath(new GoSpline(new Vector3[] 
		               { start, bezier1, goal }), false).setEaseType(EaseType.SineInOut));

		yield return new WaitForSeconds(0.5f);

		Go.to(spriteFlyer, 1f, new TweenConfig().colorProp("color", new Color(1,1,1, 0)));

		Norvitia.Globals.sp.playScreenBehavior.AddExtra(gold);

		yield return new WaitForSeconds(2.5f);
		// Hide's scale-out takes 0.6 s and its background fade ends at 1.0 s, so waiting 1.1 s
		// lets both finish before the play screen is told.
		timeToWait = Hide();
		yield return new WaitForSeconds(timeToWait+0.5f);
		
		Norvitia.Globals.sp.playScreenBehavior.LevelUpWindowFinished();
	}
}
