using UnityEngine;
using Norvitia;

/// <summary>
/// The crowd around the field, which is only heard: a train's fourth hit in one run makes it
/// cheer; the game modes quiet it when a round starts or ends.
/// </summary>
public class AudienceBehavior : MonoBehaviour
{
	public void StartCheering()
	{
		Globals.sp.audioManager.PlayAudienceCheer();
	}

	public void StopCheering()
	{
	}
}
