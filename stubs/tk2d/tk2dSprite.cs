// Stand-in for 2D Toolkit (1.x) tk2dSprite: a static sprite.
using UnityEngine;

public class tk2dSprite : tk2dBaseSprite
{
}
