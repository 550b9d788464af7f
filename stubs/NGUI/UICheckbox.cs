// Stand-in for NGUI (2.x) UICheckbox: an on/off box. A click (OnClick, sent by the host's touch) toggles it;
// boxes with the same radioButtonRoot form a group where checking one unchecks the others.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public Transform radioButtonRoot;
	[SerializeField] bool mChecked = false;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (value && radioButtonRoot != null)
				Uncheck(radioButtonRoot);
			mChecked = value;
		}
	}

	void Uncheck(Transform t)
	{
		foreach (UICheckbox other in t.GetComponents<UICheckbox>())
			if (other != this && other.radioButtonRoot == radioButtonRoot)
				other.mChecked = false;
		for (int i = 0; i < t.GetChildCount(); i++)
			Uncheck(t.GetChild(i));
	}

	void OnClick()
	{
		if (radioButtonRoot == null || !isChecked)
			isChecked = !isChecked;
	}
}
