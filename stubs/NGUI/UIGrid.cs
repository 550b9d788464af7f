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

	// Horizontal: one row, left to right; Vertical: one column, top down.
	public Arrangement arrangement = Arrangement.Horizontal;
	const float cellWidth = 200f;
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

	void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.GetChildCount(); i++)
		{
			Transform t = transform.GetChild(i);
			// Rows destroyed this frame (Destroy waits for the frame's end) take no cell.
			if (t.gameObject.active && !Engine.pendingDestroys.Contains(t.gameObject))
				children.Add(t);
		}
		children.Sort(delegate(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });

		int along = 0;
		foreach (Transform t in children)
		{
			float z = t.localPosition.z;
			if (arrangement == Arrangement.Horizontal)
				t.localPosition = new Vector3(cellWidth * along, 0f, z);
			else
				t.localPosition = new Vector3(0f, 0f - cellHeight * along, z);
			along++;
		}
	}
}
