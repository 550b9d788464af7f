// Stand-in for NGUI (2.x) SpringPanel: springs its object's localPosition to `target` over the frames
// (real time, so it also moves while the game is paused), moves the panel's clip rectangle the other way
// so the visible area stays put, and disables itself on arrival.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	const float strength = 10f;

	float lastTime = -1f;

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = lastTime < 0f ? 0f : now - lastTime;
		lastTime = now;

		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-strength * delta));
		if ((target - after).magnitude < 0.01f)
		{
			after = target;
			enabled = false;
		}
		transform.localPosition = after;

		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector4 cr = panel.clipRange;
			cr.x -= after.x - before.x;
			cr.y -= after.y - before.y;
			panel.clipRange = cr;
		}
	}
}
