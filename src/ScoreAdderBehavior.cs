using System;
using UnityEngine;
using Norvitia;

/// <summary>
/// Collects the points of one train's run. When the train has passed most of its way, the points
/// fly from the train to the score text and are added to the score when they land. A crash loses
/// the run's points that have not flown yet.
/// </summary>
public class ScoreAdderBehavior : MonoBehaviour
{
	public enum ScoreAdderState
	{
		idle,		// No points on their way (points may be collecting)
		flying,		// Points on their way to the score text
	}

	/// <summary>
	/// Points for a hit, times the hit's place in the run: the fourth zombie of a run gives 40.
	/// </summary>
	private const int PointsPerZombie = 10;
	private const float FlyTime = 0.8f;

	/// <summary>
	/// Score power-up factor on every hit; 1 without it.
	/// </summary>
	public static float multiplier = 1f;

	// Vars in inspector
	public tk2dTextMesh labelPoints = null;		// The flying points

	[NonSerialized]
	public ScoreAdderState state = ScoreAdderState.idle;
	[NonSerialized]
	public bool inUse = false;					// Held by a train (ScoreBehavior.GetFreeScoreAdder)

	private int score = 0;						// Collected, not yet flying
	private int combo = 0;						// Highest hit count of the collecting run
	private int flyingScore = 0;
	private Tween tweenFlying = null;
	private Vector3 positionHide = new Vector3(2000f, 2000f, -5f);

	void Start()
	{
		Hide();
	}

	/// <summary>
	/// The score power-up: double score, 3X with levels 1 and 2 of the ScoreBonus upgrade and 4X
	/// with level 3 (the tiers of GameModeNormal's kill boost points).
	/// </summary>
	public static void InitBonusMultiplier()
	{
		int level = Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.ScoreBonus);
		if (level == 3)
			multiplier = 4f;
		else if (level == 2 || level == 1)
			multiplier = 3f;
		else
			multiplier = 2f;
	}

	public static void DeInitBonusMultiplier()
	{
		multiplier = 1f;
	}

	public void AddZombieScore(int comboCount)
	{
		score += (int)(PointsPerZombie * comboCount * multiplier);
		combo = comboCount;
	}

	/// <summary>
	/// Points that are not for a hit (wave mode's round bonus).
	/// </summary>
	public void AddScore(int points)
	{
		score += points;
	}

	/// <summary>
	/// The points fly from the train's engine, with the run's combo.
	/// </summary>
	public void StartFlying(TrainBehavior train)
	{
		StartFlying(train, true, train.trans.position, combo);
	}

	/// <summary>
	/// Sends the collected points to the score text, from the train's engine (fromTrain) or from
	/// position; a comboCount above 1 is shown with them. Nothing happens while points fly or when
	/// none are collected.
	/// </summary>
	public void StartFlying(TrainBehavior train, bool fromTrain, Vector3 position, int comboCount)
	{
		if (state != ScoreAdderState.idle || score == 0)
		{
			return;
		}

		flyingScore = score;
		score = 0;
		combo = 0;

		labelPoints.text = "+" + flyingScore.ToString("###,###,###0").Trim();
		if (comboCount > 1)
		{
			labelPoints.text += "\nCOMBO X" + comboCount;
		}
		labelPoints.Commit();

		Vector3 from = position;
		if (fromTrain)
		{
			from = train.GetColliderObject().transform.position;
		}
		Vector3 to = Globals.sp.scoreBehavior.labelScore.transform.position;
		transform.position = new Vector3(from.x, from.y, positionHide.z);

		state = ScoreAdderState.flying;
		tweenFlying = Go.to(transform, FlyTime, new TweenConfig()
			.localPosition(new Vector3(to.x, to.y, positionHide.z), false)
			.setEaseType(EaseType.SineIn)
			.onComplete(FlyingFinished)
		);
	}

	public void FlyingFinished(AbstractTween at)
	{
		tweenFlying = null;
		Globals.sp.scoreBehavior.AddPoints(flyingScore, false);
		flyingScore = 0;
		state = ScoreAdderState.idle;
		Hide();
	}

	/// <summary>
	/// The train crashed: the run's collected points are lost.
	/// </summary>
	public void ResetScore()
	{
		score = 0;
		combo = 0;
	}

	/// <summary>
	/// Empties the adder. dropPoints loses the collected and flying points; otherwise they are added
	/// to the score first.
	/// </summary>
	public void Clear(bool dropPoints)
	{
		if (tweenFlying != null)
		{
			tweenFlying.destroy();
			tweenFlying = null;
		}

		if (!dropPoints && flyingScore + score > 0)
		{
			Globals.sp.scoreBehavior.AddPoints(flyingScore + score, false);
		}

		score = 0;
		combo = 0;
		flyingScore = 0;
		state = ScoreAdderState.idle;
		Hide();
	}

	private void Hide()
	{
		labelPoints.text = string.Empty;
		labelPoints.Commit();
		transform.position = positionHide;
	}
}
