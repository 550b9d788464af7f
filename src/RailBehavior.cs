using System;
using UnityEngine;
using Norvitia;

/// <summary>
/// One rail and its train. A tap on the rail (its BoxCollider is the tap area) sends the train
/// when it waits at its start. While the fire train power-up runs the rail glows, and the track a
/// burning train has just passed burns zombies that step on it for a short while.
/// </summary>
public class RailBehavior : MonoBehaviour
{
	[NonSerialized]
	public TrainBehavior trainBehavior;
	[NonSerialized]
	public bool isHorizontal;
	[NonSerialized]
	public bool isOnFire = false;

	private bool isTrainReady = false;			// The train waits at its start
	private kTimer fireTimer = new kTimer();	// Burning time after a fire train passed
	private tk2dSprite spriteRail;
	private tk2dSprite spriteRail2;				// Only horizontal rails have a second sprite

	private Color colorFire = new Color(1f, 0.5f, 0.2f, 1f);

	/// <summary>
	/// Called by the game mode right after the rail and its train are created: "Rail X" drives
	/// "Train X", and rails named "Left" are horizontal.
	/// </summary>
	public void SetupRail()
	{
		isHorizontal = name.Contains("Left");
		spriteRail = transform.FindChild("Rail").GetComponent<tk2dSprite>();
		Transform rail2 = transform.FindChild("Rail2");
		if (rail2 != null)
		{
			spriteRail2 = rail2.GetComponent<tk2dSprite>();
		}

		trainBehavior = GameObject.Find("Train " + name.Substring("Rail ".Length)).GetComponent<TrainBehavior>();
		isTrainReady = true;
	}

	void Update()
	{
		fireTimer.Update();
		if (fireTimer.done)
		{
			fireTimer.Stop();
		}
	}

	/// <summary>
	/// A tap on the rail (also the Ouya buttons). The position is not needed: the rail knows its
	/// train.
	/// </summary>
	public void MouseClickedRail(Vector2 position)
	{
		// The mode stops taps while the game is paused and once the round is over.
		if (Globals.sp.adminBehavior.gameState != AdminBehavior.GameState.Gameplay || !Globals.sp.currentGameMode.allowClickOnTracks || !isTrainReady)
		{
			return;
		}

		isTrainReady = false;
		trainBehavior.NotifyStartTrain();
		Globals.sp.tutorialBehaviour.ClickedRailroad();
	}

	/// <summary>
	/// The train has gone back to its start (end of its run or after a crash).
	/// </summary>
	public void NotifyTrainReset()
	{
		isTrainReady = false;
	}

	/// <summary>
	/// The train can be sent again.
	/// </summary>
	public void NotifyTrainIsReady()
	{
		isTrainReady = true;
	}

	public void InitFireTrain()
	{
		isOnFire = true;
		SetColor(colorFire);
	}

	/// <summary>
	/// Called every frame while the burning train drives: the track burns until FireTime after it
	/// has passed.
	/// </summary>
	public void StartFire()
	{
		fireTimer.Start(BonusItemBehavior.FireTime);
	}

	public void DeInitFireTrain()
	{
		isOnFire = false;
		SetColor(Color.white);
	}

	public bool IsBurning()
	{
		return fireTimer.IsRunning();
	}

	private void SetColor(Color color)
	{
		spriteRail.color = color;
		if (spriteRail2 != null)
		{
			spriteRail2.color = color;
		}
	}
}
