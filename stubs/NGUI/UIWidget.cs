// Stand-in for NGUI (2.x) UIWidget: the base of labels and sprites. Keeps its colour; nothing is drawn.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;

	// A property, so GoKit's colorProp("color", ...) can tween it by reflection.
	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public Transform cachedTransform
	{
		get { return transform; }
	}

	// 1 while the widget is active and enabled, 0 otherwise.
	public int visibleFlag
	{
		get { return (enabled && gameObject.active) ? 1 : 0; }
	}

	// Nothing is drawn, so a change needs no redraw.
	public void MarkAsChanged()
	{
	}

	// Whole-pixel position.
	public void MakePositionPerfect()
	{
		transform.localPosition = NGUITools.Round(transform.localPosition);
	}

	// Whole-pixel scale and position.
	public virtual void MakePixelPerfect()
	{
		transform.localScale = NGUITools.Round(transform.localScale);
		MakePositionPerfect();
	}
}
