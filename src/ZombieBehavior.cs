using System;
using UnityEngine;
using Norvitia;

/// <summary>
/// One zombie of the emitter's pool. The game mode readies it with a type; it walks from the edge
/// of the field to the prize, and a driving train that hits it kills it. A fatso is only pushed off
/// the rails by the hit and walks on from where it lands, as a spawn. Dead zombies are inactive and
/// wait in the pool. Needs a BoxCollider for the trains' triggers.
/// </summary>
public class ZombieBehavior : MonoBehaviour
{
	/// <summary>
	/// Values matter: GameModeWave casts 1, 2 and 4.
	/// </summary>
	public enum ZombieType
	{
		none,		// 0 - no type
		normal,		// 1
		fast,		// 2
		fatso,		// 3 - survives a train hit, is pushed off the rails
		shield,		// 4
		spawn,		// 5 - a pushed fatso walking on from where it landed
	}

	public enum ZombieState
	{
		Dead,		// In the pool
		Walking,	// On its way to the prize
		Pushed,		// A fatso flying off the rails
		won,		// Reached the prize
	}

	private const float FatsoPushDistance = 90f;
	private const float FatsoPushTime = 0.3f;
	private const float SlowMotionFactor = 0.4f;

	/// <summary>
	/// Walking speed factor of every zombie; lowered while the slow motion power-up runs.
	/// </summary>
	private static float speedFactor = 1f;

	[NonSerialized]
	public Transform trans;
	[NonSerialized]
	public ZombieType type = ZombieType.none;
	[NonSerialized]
	public ZombieState state = ZombieState.Dead;
	/// <summary>
	/// The side the zombie came from: 0 left, 1 right, 2 top, 3 bottom.
	/// </summary>
	[NonSerialized]
	public int direction = 0;

	private float speed = 0f;				// Units per second
	private Vector3 pushDestination;
	private Tween tweenWin = null;

	private Vector3 positionHide = new Vector3(-3000f, -3000f, 2f);

	public static void InitSlowMotion()
	{
		speedFactor = SlowMotionFactor;
	}

	public static void DeInitSlowMotion()
	{
		speedFactor = 1f;
	}

	/// <summary>
	/// Takes the zombie out of the pool: the game mode sets its starting place and speed for the
	/// type. The more kills in the game, the faster zombies walk (the mode's difficulty values).
	/// </summary>
	public void SetZombieReady(ZombieType zombieType)
	{
		GameModeBase mode = Globals.sp.currentGameMode;

		trans = transform;
		type = zombieType;
		trans.localScale = Vector3.one;
		mode.SetupZombieStartingPosition(this);

		int minTime;
		int maxTime;
		mode.GetZombieSpeed(type, out minTime, out maxTime);
		float travelTime = kTools.sp.Random(minTime, maxTime) * GetDifficultyModifier(mode);

		Vector3 destination = Globals.sp.zombieEmitterBehavior.zombieDestination;
		float distance = new Vector3(destination.x - trans.position.x, destination.y - trans.position.y, 0f).magnitude;
		speed = distance / travelTime;

		state = ZombieState.Walking;
		gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// 1 up to CutoffPoint kills, then falling evenly to MinDifficultyModifier at MaxDifficultyLimit
	/// kills: the factor on a zombie's travel time.
	/// </summary>
	private float GetDifficultyModifier(GameModeBase mode)
	{
		float kills = Globals.sp.savegame.currentGameStats.numZombiesKilled;
		if (kills <= mode.CutoffPoint)
		{
			return 1f;
		}
		if (kills >= mode.MaxDifficultyLimit)
		{
			return mode.MinDifficultyModifier;
		}
		float t = (kills - mode.CutoffPoint) / (mode.MaxDifficultyLimit - mode.CutoffPoint);
		return 1f - (1f - mode.MinDifficultyModifier) * t;
	}

	void Update()
	{
		if (state != ZombieState.Walking && state != ZombieState.Pushed)
		{
			return;
		}

		GameModeBase mode = Globals.sp.currentGameMode;
		// Zombies stand still while the game is paused, between waves and once the round is over.
		if (Globals.sp.gamePaused || mode.gameplayPaused || mode.isFinished)
		{
			return;
		}

		if (state == ZombieState.Pushed)
		{
			trans.position = Vector3.MoveTowards(trans.position, pushDestination, FatsoPushDistance / FatsoPushTime * Time.deltaTime);
			if (trans.position == pushDestination)
			{
				// Walks on from where it landed, keeping the pushed direction and place.
				SetZombieReady(ZombieType.spawn);
			}
			return;
		}

		Vector3 destination = Globals.sp.zombieEmitterBehavior.zombieDestination;
		trans.position = Vector3.MoveTowards(trans.position, new Vector3(destination.x, destination.y, trans.position.z), speed * speedFactor * Time.deltaTime);

		if (mode.IsPositionWithinGoalArea(trans.position))
		{
			ReachedPrize();
		}
	}

	/// <summary>
	/// The zombie bomb's force field takes the first zombie at the prize and every other zombie with
	/// it; otherwise the zombie wins the round. In wave mode's extra round the round goes on, and
	/// the zombie leaves the field.
	/// </summary>
	private void ReachedPrize()
	{
		GameModeBase mode = Globals.sp.currentGameMode;

		if (Globals.sp.savegame.currentGameStats.equipForceField2Active == 1)
		{
			Globals.sp.savegame.currentGameStats.equipForceField2Active = 0;
			Globals.sp.savegame.addonManager.ConsumeEquipment(Equipment.Type.ZBomb);
			mode.DisableEquipmentBonus(Equipment.Type.ZBomb);
			mode.KillAllZombies(true);
			return;
		}

		state = ZombieState.won;
		mode.SetGameFinished(this);

		if (!mode.isFinished)
		{
			DeathByPrize();
		}
	}

	void OnTriggerEnter(Collider c)
	{
		if (state != ZombieState.Walking || Globals.sp.currentGameMode.isFinished)
		{
			return;
		}

		TrainBehavior train = c.transform.root.GetComponent<TrainBehavior>();
		if (train != null)
		{
			// Only the engine's collider of a driving train hits.
			if (train.state == TrainBehavior.TrainState.driving && c.gameObject == train.GetColliderObject())
			{
				HitByTrain(train);
			}
			return;
		}

		// A rail that a fire train has just passed burns whoever steps on it.
		RailBehavior rail = c.gameObject.GetComponent<RailBehavior>();
		if (rail != null && rail.IsBurning())
		{
			Kill(AdminBehavior.ZombieKillType.FireTrain);
		}
	}

	private void HitByTrain(TrainBehavior train)
	{
		train.HitZombie();

		if (type == ZombieType.fatso)
		{
			bool horizontal = false;
			float pushDirX = 0f;
			float pushDirY = 0f;
			Globals.sp.currentGameMode.GetFatsoSpawnDirection(ref horizontal, ref pushDirX, ref pushDirY, train, trans);

			pushDestination = trans.position + new Vector3(pushDirX * FatsoPushDistance, pushDirY * FatsoPushDistance, 0f);
			if (horizontal)
			{
				direction = (pushDirY > 0) ? 2 : 3;
			}
			else
			{
				direction = (pushDirX > 0) ? 1 : 0;
			}
			state = ZombieState.Pushed;
			return;
		}

		Kill(train.railBehavior.isOnFire ? AdminBehavior.ZombieKillType.FireTrain : AdminBehavior.ZombieKillType.Train);
	}

	private void Kill(AdminBehavior.ZombieKillType killType)
	{
		Globals.sp.adminBehavior.RegisterZombieKill(this, killType, type);
		Globals.sp.zombieEmitterBehavior.AddBloodSplat(trans.position);
		Remove();
	}

	/// <summary>
	/// Blown up with every other zombie when a zombie reaches the prize guarded by the force field;
	/// not counted as a kill.
	/// </summary>
	public void DeathByForcefield()
	{
		Remove();
	}

	/// <summary>
	/// Killed by the mass death power-up. The type stays readable afterwards.
	/// </summary>
	public void DeathByItem()
	{
		Kill(AdminBehavior.ZombieKillType.MassDeath);
	}

	/// <summary>
	/// Leaves the field without a kill: the round is over, or the zombie reached the prize in an
	/// extra round.
	/// </summary>
	public void DeathByPrize()
	{
		Remove();
	}

	/// <summary>
	/// The zombie cheers at the prize.
	/// </summary>
	public void StartAnimWin()
	{
		state = ZombieState.won;
		if (tweenWin == null)
		{
			tweenWin = Go.to(trans, 0.25f, new TweenConfig()
				.scale(Vector3.one * 1.2f, false)
				.setEaseType(EaseType.SineInOut)
				.setIterations(-1, LoopType.PingPong)
			);
		}
	}

	/// <summary>
	/// Back into the pool.
	/// </summary>
	public void Remove()
	{
		state = ZombieState.Dead;
		if (tweenWin != null)
		{
			tweenWin.destroy();
			tweenWin = null;
		}
		trans = transform;
		trans.localScale = Vector3.one;
		trans.position = positionHide;
		gameObject.SetActiveRecursively(false);
	}
}
