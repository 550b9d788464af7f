/*
 * On Windows players and the editor, shifts the object half a unit left and up, once at Start or
 * wherever AdjustPositionOn is called.
 */
using UnityEngine;

public class AdjustPosition : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        AdjustPositionOn(transform);
	}

    public static void AdjustPositionOn(Transform target)
    {
        bool isWindows = Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.WindowsEditor;

        if (isWindows)
        {
            target.localPosition += new Vector3(-0.5f, 0.5f, 0);
        }
    }
}
