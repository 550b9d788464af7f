// Stand-in for 2D Toolkit (1.x) tk2dAnimatedSprite: a sprite that plays clips of its animation library.
// The scene fills clipNames (a clip's id is its index); clipId is the clip Play() plays.
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
	public string[] clipNames = new string[0];
	public int clipId = 0;

	bool playing;

	public bool Playing
	{
		get { return playing; }
	}

	// The id of the clip with that name, or -1.
	public int GetClipIdByName(string name)
	{
		return System.Array.IndexOf(clipNames, name);
	}

	public void Play()
	{
		Play(clipId);
	}

	public void Play(int id)
	{
		clipId = id;
		playing = id >= 0 && id < clipNames.Length;
	}

	public void Stop()
	{
		playing = false;
	}
}
