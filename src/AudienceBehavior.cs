using System;
using UnityEngine;
using Norvitia;

/// <summary>
/// The crowd around the field. A train's fourth hit in one run makes it cheer for a while; the
/// game modes quiet it when a round starts or ends.
/// </summary>
public class AudienceBehavior : MonoBehaviour
{
	private const float CheerTime = 3f;

	[NonSerialized]
	public bool isCheering = false;

	private kTimer cheerTimer = new kTimer();

	void Update()
	{
		cheerTimer.Update();
		if (isCheering && cheerTimer.done)
		{
			StopCheering();
		}
	}

	/// <summary>
	/// A new combo while the crowd still cheers makes it cheer longer, without a second cheer sound.
	/// </summary>
	public void StartCheering()
	{
		if (!isCheering)
		{
			Globals.sp.audioManager.PlayAudienceCheer();
		}
		isCheering = true;
		cheerTimer.Start(CheerTime);
	}

	public void StopCheering()
	{
		isCheering = false;
		cheerTimer.Stop();
	}
}
