// Stand-in for NGUI (2.x) UISlider: holds its value (0..1).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1f;
}
