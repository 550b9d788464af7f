using UnityEngine;

/// <summary>
/// A zombie in the main menu's background. It shrinks away when a game starts and grows back when
/// the menu returns.
/// </summary>
public class ZombieMainMenuBehaviour : MonoBehaviour
{
	private Vector3 shownScale;

	void Awake()
	{
		shownScale = transform.localScale;
	}

	public void Show()
	{
		Go.to(transform, 0.5f, new TweenConfig().scale(shownScale).setEaseType(EaseType.BackOut));
	}

	public void Hide()
	{
		Go.to(transform, 0.5f, new TweenConfig().scale(Vector3.zero).setEaseType(EaseType.BackIn));
	}
}
