/*
 * After waiting until the end of the first frame, sets the HD scale when tk2d's current platform
 * is 2x. The scale goes on this object's tk2dSprite, or on its tk2dAnimatedSprite when there is no
 * plain sprite.
 */
using UnityEngine;
using System.Collections;
using Norvitia;

public class AdjustTk2dSpriteScale : MonoBehaviour
{
    tk2dSprite TheSprite;
    tk2dAnimatedSprite TheAnimatedSprite;

	// Use this for initialization
	void Start () 
    {
        StartCoroutine(ThreadLater());
	}

    private IEnumerator ThreadLater()
    {
        yield return new WaitForEndOfFrame();
        
        TheSprite = GetComponent<tk2dSprite>();
        if (tk2dSystem.CurrentPlatform == "2x")
        {
            if (TheSprite != null)
            {
                TheSprite.scale = Globals.HD_SCALE;
            }
            else
            {
                TheAnimatedSprite = GetComponent<tk2dAnimatedSprite>();
                if (TheAnimatedSprite != null)
                {
                    TheAnimatedSprite.scale = Globals.HD_SCALE;
                }
            }
        }
    }
}
