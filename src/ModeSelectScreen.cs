using UnityEngine;
using Norvitia;

/// <summary>
/// The mode select panel: one card per mode, the current one in the middle and the others off
/// screen at the platform's modeSelectScreenXHidden. The player steps through the cards and taps
/// the current one; MenuAdminBehavior.Update then reads the selection and opens the play screen.
/// Only the modes that have a rules class are offered, in the indexes PlayScreenBehavior.Show(int,
/// float) maps: 0 Arcade (GameMode.Normal), 1 Wave.
/// </summary>
public class ModeSelectScreen : MonoBehaviour
{
	public Transform[] TransformModes;

	public bool isActive = false;

	private int currentMode = 0;
	private int lastSelection = -1;
	private bool finishedSelected = false;
	private Tween showHideTween = null;
	private Tween modeTween = null;

	public void Activate()
	{
		isActive = true;
	}

	public void DeActivate()
	{
		isActive = false;
	}

	/// <summary>
	/// The panel's slide; taps are ignored while it runs.
	/// </summary>
	public void SetShowHideTween(Tween tween)
	{
		showHideTween = tween;
	}

	/// <summary>
	/// The panel has arrived: the current mode's card slides in from the right.
	/// </summary>
	public void StartModeAnimFinished()
	{
		Reset();
		SlideIn(currentMode, 1);
	}

	/// <summary>
	/// The panel has slid out: every card goes back off screen.
	/// </summary>
	public void Reset()
	{
		for (int i = 0; i < TransformModes.Length; i++)
		{
			TransformModes[i].localPosition = new Vector3(Globals.sp.currentPlatform.modeSelectScreenXHidden, TransformModes[i].localPosition.y, TransformModes[i].localPosition.z);
		}
	}

	public void PreviousMode()
	{
		ChangeMode(-1);
	}

	public void NextMode()
	{
		ChangeMode(1);
	}

	/// <summary>
	/// Selects the current mode. The card pops out and back, and the selection counts as finished
	/// when the pop ends.
	/// </summary>
	public void Clicked()
	{
		if (!CanSelect()) return;

		lastSelection = currentMode;
		finishedSelected = false;
		Vector3 scale = TransformModes[currentMode].localScale;
		modeTween = Go.to(TransformModes[currentMode], 0.15f, new TweenConfig().scale(new Vector3(scale.x * 1.2f, scale.y * 1.2f, scale.z)).setEaseType(EaseType.SineOut).setIterations(2, LoopType.PingPong).onComplete(SelectAnimFinished));
	}

	/// <summary>
	/// The selected mode index, or -1 when nothing is selected. Passing true consumes the selection.
	/// </summary>
	public int CheckLastSelection(bool reset)
	{
		int selection = lastSelection;
		if (reset)
		{
			lastSelection = -1;
		}
		return selection;
	}

	/// <summary>
	/// True once the selection's animation has ended. Passing true clears it.
	/// </summary>
	public bool CheckFinishedSelected(bool reset)
	{
		bool finished = finishedSelected;
		if (reset)
		{
			finishedSelected = false;
		}
		return finished;
	}

	private void SelectAnimFinished(AbstractTween at)
	{
		finishedSelected = true;
	}

	private bool CanSelect()
	{
		if (!isActive) return false;
		if (lastSelection > -1) return false;
		if (showHideTween != null && showHideTween.state == TweenState.Running) return false;
		if (modeTween != null && modeTween.state == TweenState.Running) return false;
		return true;
	}

	/// <summary>
	/// The current card leaves on one side and the next one comes in from the other. There is no
	/// wrap-around past the first or the last mode.
	/// </summary>
	private void ChangeMode(int direction)
	{
		if (!CanSelect()) return;

		int mode = currentMode + direction;
		if (mode < 0 || mode >= TransformModes.Length) return;

		Transform card = TransformModes[currentMode];
		Go.to(card, 0.4f, new TweenConfig().localPosition(new Vector3(-direction * Globals.sp.currentPlatform.modeSelectScreenXHidden, card.localPosition.y, card.localPosition.z), false).setEaseType(EaseType.SineInOut));

		currentMode = mode;
		SlideIn(currentMode, direction);
	}

	private void SlideIn(int mode, int direction)
	{
		Transform card = TransformModes[mode];
		card.localPosition = new Vector3(direction * Globals.sp.currentPlatform.modeSelectScreenXHidden, card.localPosition.y, card.localPosition.z);
		modeTween = Go.to(card, 0.4f, new TweenConfig().localPosition(new Vector3(0, card.localPosition.y, card.localPosition.z), false).setEaseType(EaseType.SineInOut));
	}
}
