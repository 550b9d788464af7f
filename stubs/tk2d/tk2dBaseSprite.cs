// Stand-in for 2D Toolkit (1.x) tk2dBaseSprite: the base of tk2d sprites. Keeps colour and sprite scale; nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;

	// A property, so GoKit's colorProp("color", ...) can tween it by reflection.
	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	// The sprite mesh's own scale (separate from the transform's localScale).
	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}
}
