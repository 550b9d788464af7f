// Stand-in for NGUI (2.x) NGUITools: the helper functions the game calls.
using UnityEngine;

public static class NGUITools
{
	// Activates or deactivates the object and everything under it.
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
			go.SetActiveRecursively(state);
	}

	// A copy of the prefab as the last child of parent, keeping the prefab's local position and scale, on parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		Vector3 pos = go.transform.localPosition;
		Vector3 scale = go.transform.localScale;
		go.transform.parent = parent.transform;
		go.transform.localPosition = pos;
		go.transform.localScale = scale;
		go.layer = parent.layer;
		return go;
	}

	public static Vector3 Round(Vector3 v)
	{
		return new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
	}
}
