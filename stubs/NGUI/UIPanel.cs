// Stand-in for NGUI (2.x) UIPanel: groups the widgets under it and keeps its clip rectangle.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	// Centre x, y and size x, y of the clip rectangle.
	public Vector4 clipRange;

	// The active, enabled widgets on this object and below it, not counting those under another panel.
	public List<UIWidget> widgets
	{
		get
		{
			List<UIWidget> list = new List<UIWidget>();
			Collect(transform, list);
			return list;
		}
	}

	void Collect(Transform t, List<UIWidget> list)
	{
		if (!t.gameObject.active)
			return;
		if (t != transform && t.GetComponent<UIPanel>() != null)
			return;
		foreach (UIWidget w in t.GetComponents<UIWidget>())
			if (w.enabled)
				list.Add(w);
		for (int i = 0; i < t.GetChildCount(); i++)
			Collect(t.GetChild(i), list);
	}
}
