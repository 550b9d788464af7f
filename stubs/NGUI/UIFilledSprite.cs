// Stand-in for NGUI (2.x) UIFilledSprite: a sprite drawn filled up to fillAmount (0..1).
using UnityEngine;

public class UIFilledSprite : UISprite
{
	public float fillAmount = 1f;
}
