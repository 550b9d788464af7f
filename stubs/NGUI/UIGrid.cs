// Stand-in for NGUI (2.x) UIGrid: lays its active children out in cells, in the order of their names,
// at Start and in the Update after repositionNow was set.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	// Horizontal fills a row (left to right) before going down; Vertical fills a column (top down) before going right.
	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;	// 0: one single line
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.GetChildCount(); i++)
		{
			Transform t = transform.GetChild(i);
			// Rows destroyed this frame (Destroy waits for the frame's end) take no cell.
			if (t.gameObject.active && !Engine.pendingDestroys.Exists(delegate(Engine.PendingDestroy p) { return p.obj == t.gameObject; }))
				children.Add(t);
		}
		children.Sort(delegate(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });

		int along = 0;
		int line = 0;
		foreach (Transform t in children)
		{
			float z = t.localPosition.z;
			if (arrangement == Arrangement.Horizontal)
				t.localPosition = new Vector3(cellWidth * along, 0f - cellHeight * line, z);
			else
				t.localPosition = new Vector3(cellWidth * line, 0f - cellHeight * along, z);
			along++;
			if (maxPerLine > 0 && along >= maxPerLine)
			{
				along = 0;
				line++;
			}
		}
	}
}
