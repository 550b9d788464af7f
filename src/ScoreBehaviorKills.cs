using UnityEngine;
using Norvitia;

/// <summary>
/// The kill count on the game screen. It is redrawn when a kill is registered, and by the game
/// modes while a kill boost counts up.
/// </summary>
public class ScoreBehaviorKills : MonoBehaviour
{
	// Vars in inspector
	public tk2dTextMesh labelKills = null;

	public void UpdateKillCount()
	{
		labelKills.text = Globals.sp.savegame.currentGameStats.numZombiesKilled.ToString("###,###,###0").Trim();
		labelKills.Commit();
	}
}
