// Stand-in for NGUI (2.x) UITiledSprite: a sprite repeated over its size.
using UnityEngine;

public class UITiledSprite : UISlicedSprite
{
}
