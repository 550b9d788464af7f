using System;
using UnityEngine;
using Norvitia;

/// <summary>
/// Holds the pool of zombies that the game modes take from, the power-up pick-up with its
/// indicator, and the prefabs and texts the game modes use. Also runs its part of the end of a
/// round.
/// </summary>
public class ZombieEmitterBehavior : MonoBehaviour
{
	// Vars in inspector
	public ZombieBehavior prefabZombie = null;			// Copied numZombies times into the pool
	public int numZombies = 40;

	public GameObject standardRailPrefabLeft = null;	// Horizontal rail: RailBehavior, BoxCollider, children "Rail" and "Rail2" (tk2dSprite)
	public GameObject standardRailPrefabUp = null;		// Vertical rail: RailBehavior, BoxCollider, child "Rail" (tk2dSprite)
	public GameObject standardTrain = null;				// TrainBehavior

	public tk2dTextMesh LabelLevelText = null;			// Round intro texts
	public tk2dTextMesh LabelLevelTextBonus = null;		// Power-up banner
	public tk2dSprite SpriteWave1 = null;				// Countdown images 1, 2, 3
	public tk2dSprite SpriteWave2 = null;
	public tk2dSprite SpriteWave3 = null;

	public BonusItemBehavior bonusItem = null;			// The power-up pick-up
	public BonusItemBehavior bonusItemIndicator = null;	// Shows the running power-up in the corner

	public tk2dSprite prefabBloodSplat = null;			// Left where a zombie is killed
	public Transform bloodSplats = null;				// The scene's "Blood Splats": the splats on the field

	[NonSerialized]
	public ZombieBehavior[] zombies;
	/// <summary>
	/// Where zombies walk to; set by the game mode from the prize's place.
	/// </summary>
	[NonSerialized]
	public Vector3 zombieDestination = Vector3.zero;

	private Vector3 positionHide = new Vector3(2000f, 2000f, -8f);

	// Zombies on the field (not in the pool), of any type and of each type
	public int numActiveZombies { get { return CountActiveZombies(ZombieBehavior.ZombieType.none); } }
	public int numActiveZombiesNormal { get { return CountActiveZombies(ZombieBehavior.ZombieType.normal); } }
	public int numActiveZombiesFast { get { return CountActiveZombies(ZombieBehavior.ZombieType.fast); } }
	public int numActiveZombiesFatso { get { return CountActiveZombies(ZombieBehavior.ZombieType.fatso); } }
	public int numActiveZombiesShield { get { return CountActiveZombies(ZombieBehavior.ZombieType.shield); } }

	/// <summary>
	/// A power-up pick-up is waiting for its tap, or the one just used is still showing its banner.
	/// </summary>
	public bool hasExistingBonusItem
	{
		get { return bonusItem.state != BonusItemBehavior.BonusState.Idle; }
	}

	void Start()
	{
		zombies = new ZombieBehavior[numZombies];
		for (int i = 0; i < numZombies; i++)
		{
			GameObject go = UnityEngine.Object.Instantiate(prefabZombie.gameObject) as GameObject;
			go.name = "Zombie " + (i + 1);
			zombies[i] = go.GetComponent<ZombieBehavior>();
			zombies[i].Remove();
		}

		bonusItem.currentlyActiveRef = bonusItemIndicator;
		bonusItem.transform.position = positionHide;
		bonusItemIndicator.transform.position = positionHide;
	}

	/// <summary>
	/// none counts every type.
	/// </summary>
	private int CountActiveZombies(ZombieBehavior.ZombieType type)
	{
		int count = 0;
		foreach (ZombieBehavior z in zombies)
		{
			if (z.state != ZombieBehavior.ZombieState.Dead && (type == ZombieBehavior.ZombieType.none || z.type == type))
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// A zombie from the pool, or null when every zombie is on the field.
	/// </summary>
	public ZombieBehavior GetFreeZombie()
	{
		foreach (ZombieBehavior z in zombies)
		{
			if (z.state == ZombieBehavior.ZombieState.Dead)
			{
				return z;
			}
		}
		return null;
	}

	/// <summary>
	/// Puts a power-up pick-up on the field, in modes that have power-ups.
	/// </summary>
	public void ActivateBonusItem()
	{
		if (Globals.sp.currentGameMode.AllowsBonusItem())
		{
			bonusItem.Activate();
		}
	}

	/// <summary>
	/// A place for the pick-up beside the rails and away from the prize: left or right of the
	/// vertical rails, above, between or below the horizontal ones.
	/// </summary>
	public Vector3 GetRandomBonusLocation()
	{
		int x = kTools.sp.Random(260, 400);
		if (kTools.sp.Random(0, 1) == 0)
		{
			x = -x;
		}

		int y;
		switch (kTools.sp.Random(0, 2))
		{
			case 0:
				y = kTools.sp.Random(130, 190);
				break;
			case 1:
				y = kTools.sp.Random(-60, 10);
				break;
			default:
				y = kTools.sp.Random(-250, -180);
				break;
		}

		return new Vector3(x, y, -5f);
	}

	/// <summary>
	/// Empties the field: every zombie back into the pool, the pick-up and its indicator too (the
	/// callers always pass true).
	/// </summary>
	public void Clear(bool clearBonusItem)
	{
		foreach (ZombieBehavior z in zombies)
		{
			z.Remove();
		}

		bonusItem.Clear();
		Globals.sp.adminBehavior.ReadyBonusItem = null;

		foreach (Transform splat in bloodSplats)
		{
			Destroy(splat.gameObject);
		}
	}

	/// <summary>
	/// A killed zombie's blood, red or green as the options say, none for "no blood". It stays on
	/// the field only while blood splats are on, until the field is cleared.
	/// </summary>
	public void AddBloodSplat(Vector3 position)
	{
		GameOptions options = Globals.sp.options;
		if (options.bloodType == 2 || !options.showBloodSplats)
		{
			return;
		}

		tk2dSprite splat = UnityEngine.Object.Instantiate(prefabBloodSplat) as tk2dSprite;
		splat.color = (options.bloodType == 0) ? new Color(0.6f, 0f, 0f, 1f) : new Color(0.3f, 0.6f, 0f, 1f);
		splat.transform.parent = bloodSplats;
		splat.transform.position = new Vector3(position.x, position.y, 5f);
	}

	/// <summary>
	/// The round is over: the pick-up fades away and a running power-up ends. Zombies stop by
	/// themselves once the mode is finished.
	/// </summary>
	public void DoFinishedStep1()
	{
		bonusItem.DeactivateOnGameFinished();
		BonusItemBehavior.EndCurrentBonusMode();
	}

	/// <summary>
	/// A second later the zombies left on the field cheer with the winner (the caller passes
	/// false).
	/// </summary>
	public void DoFinishedStep2(bool killZombies)
	{
		foreach (ZombieBehavior z in zombies)
		{
			if (z.state != ZombieBehavior.ZombieState.Dead)
			{
				z.StartAnimWin();
			}
		}
	}
}
