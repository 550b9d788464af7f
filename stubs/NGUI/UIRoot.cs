// Stand-in for NGUI (2.x) UIRoot: the top of the UI, with the height in virtual pixels that the UI is laid out for
// (the screen height when automatic). The UI keeps pixel coordinates here; the root does not rescale itself.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public bool automatic = true;
	public int manualHeight = 720;
}
