using UnityEngine;

/// <summary>
/// The help panel: the help text scrolls in a draggable panel, and every Show starts it at the top.
/// </summary>
public class HelpBehaviour : MonoBehaviour
{
	public UIDraggablePanel DraggablePanelHelp;

	private bool hasTopPosition = false;
	private Vector3 topPosition;

	public void Show()
	{
		// The panel's first position is the top of the text.
		if (!hasTopPosition)
		{
			topPosition = DraggablePanelHelp.transform.localPosition;
			hasTopPosition = true;
		}

		// Springs left from an earlier visit are removed so only the new one sets where the text
		// rests.
		foreach (SpringPanel spring in DraggablePanelHelp.GetComponents<SpringPanel>())
		{
			Destroy(spring);
		}

		SpringPanel springTop = DraggablePanelHelp.gameObject.AddComponent(typeof(SpringPanel)) as SpringPanel;
		springTop.target = topPosition;
		springTop.enabled = true;
	}
}
