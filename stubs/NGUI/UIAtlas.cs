// Stand-in for NGUI (2.x) UIAtlas: the named sprites of a texture atlas with their pixel rectangles.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
		public Rect outer;
	}

	public List<Sprite> spriteList = new List<Sprite>();
}
