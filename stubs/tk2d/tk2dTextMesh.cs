// Stand-in for 2D Toolkit (1.x) tk2dTextMesh: a text object. Setting text changes nothing shown until Commit();
// committedText is what the mesh shows.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public string committedText = "";

	[SerializeField] Color _color = Color.white;

	// A property, so GoKit's colorProp("color", ...) can tween it by reflection.
	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	void Awake()
	{
		Commit();
	}

	public void Commit()
	{
		committedText = text;
	}
}
