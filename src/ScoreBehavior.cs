using System.Collections.Generic;
using UnityEngine;
using Norvitia;

/// <summary>
/// The game's score: points go into currentGameStats.score and the score text on the game screen
/// shows them. Also hands each train the score adder that carries its run's points here.
/// </summary>
public class ScoreBehavior : MonoBehaviour
{
	/// <summary>
	/// Seconds a rolled-up amount takes to count up on the score text.
	/// </summary>
	private const float RollUpTime = 1f;

	// Vars in inspector
	public tk2dTextMesh labelScore = null;				// Score text on the game screen; flying points land on it
	public ScoreAdderBehavior prefabScoreAdder = null;	// Copied for each train

	private List<ScoreAdderBehavior> scoreAdders = new List<ScoreAdderBehavior>();

	private float shownScore = 0f;						// The score the text shows, behind the real score while rolling up
	private float rollUpSpeed = 0f;						// Points per second while rolling up
	private int committedScore = -1;

	void Update()
	{
		int score = Globals.sp.savegame.currentGameStats.score;

		// A new game cleared the score; the text follows at once.
		if (shownScore > score || rollUpSpeed <= 0f)
		{
			shownScore = score;
		}
		else if (shownScore < score)
		{
			shownScore += rollUpSpeed * Time.deltaTime;
		}

		if (shownScore >= score)
		{
			shownScore = score;
			rollUpSpeed = 0f;
		}

		UpdateLabel();
	}

	private void UpdateLabel()
	{
		int shown = (int)shownScore;
		if (shown != committedScore)
		{
			committedScore = shown;
			labelScore.text = shown.ToString("###,###,###0").Trim();
			labelScore.Commit();
		}
	}

	/// <summary>
	/// Adds points to the game's score. rollUp counts the text up to the new score over a second
	/// instead of showing it at once.
	/// </summary>
	public void AddPoints(int points, bool rollUp)
	{
		Globals.sp.savegame.currentGameStats.score += points;

		if (rollUp)
		{
			rollUpSpeed = (Globals.sp.savegame.currentGameStats.score - shownScore) / RollUpTime;
		}
		else if (rollUpSpeed > 0f)
		{
			// Keeps a running roll-up going; only the amount added now shows at once.
			shownScore += points;
		}
	}

	/// <summary>
	/// A score adder that no train holds; a new copy of the prefab when all are taken.
	/// </summary>
	public ScoreAdderBehavior GetFreeScoreAdder()
	{
		foreach (ScoreAdderBehavior adder in scoreAdders)
		{
			if (!adder.inUse)
			{
				adder.inUse = true;
				return adder;
			}
		}

		GameObject go = UnityEngine.Object.Instantiate(prefabScoreAdder.gameObject) as GameObject;
		go.name = "Score Adder " + (scoreAdders.Count + 1);
		ScoreAdderBehavior newAdder = go.GetComponent<ScoreAdderBehavior>();
		newAdder.inUse = true;
		scoreAdders.Add(newAdder);
		return newAdder;
	}

	/// <summary>
	/// The trains are gone (back to the menu): every adder is free again, its points dropped.
	/// </summary>
	public void FreeScoreAdders()
	{
		foreach (ScoreAdderBehavior adder in scoreAdders)
		{
			adder.Clear(true);
			adder.inUse = false;
		}
	}
}
