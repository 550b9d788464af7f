// Stand-in for NGUI (2.x) UISlicedSprite: a sprite stretched to any size, so MakePixelPerfect keeps the size.
using UnityEngine;

public class UISlicedSprite : UISprite
{
	public override void MakePixelPerfect()
	{
		transform.localScale = NGUITools.Round(transform.localScale);
		MakePositionPerfect();
	}
}
