// Stand-in for 2D Toolkit (1.x) tk2dAnimatedSprite: a sprite that plays clips of its animation library.
// The scene fills clipNames (a clip's id is its index); clipId is the clip that Play(id) last started.
// Nothing is drawn, so playing and stopping show nothing.
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
	public string[] clipNames = new string[0];
	public int clipId = -1;

	// The id of the clip with that name, or -1.
	public int GetClipIdByName(string name)
	{
		return System.Array.IndexOf(clipNames, name);
	}

	public void Play()
	{
	}

	public void Play(int id)
	{
		clipId = id;
	}

	public void Stop()
	{
	}
}
