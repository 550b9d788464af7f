// Stand-in for NGUI (2.x) UISprite: a widget showing the sprite `spriteName` of an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";

	// The atlas entry of spriteName (null without an atlas or such an entry).
	public UIAtlas.Sprite sprite
	{
		get { return atlas != null ? atlas.spriteList.Find(delegate(UIAtlas.Sprite s) { return s.name == spriteName; }) : null; }
	}

	// The sprite's pixel size becomes the scale.
	public override void MakePixelPerfect()
	{
		UIAtlas.Sprite s = sprite;
		if (s != null)
			transform.localScale = new Vector3(Mathf.Round(s.outer.width), Mathf.Round(s.outer.height), transform.localScale.z);
		base.MakePixelPerfect();
	}
}
