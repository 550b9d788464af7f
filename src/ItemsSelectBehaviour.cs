using UnityEngine;
using Norvitia;

/// <summary>
/// Chooses the equipment for one slot of the play screen. Every owned item that is not already in
/// another slot gets a row with a checkbox, after a "NONE" row that empties the slot. The rows form
/// one radio group; the checked row goes into the slot when the player taps back.
/// </summary>
public class ItemsSelectBehaviour : MonoBehaviour
{
	public UIGrid TheGrid;

	/// <summary>
	/// A row: UICheckbox and EquipmentItemBehavior on its root, children "Label" (UILabel) and
	/// "Icon" (UISprite).
	/// </summary>
	public GameObject PrefabItem;

	private int slot;
	private int addedItemsCount;

	public void Show(int theSlot)
	{
		slot = theSlot;

		DestroyList();
		addedItemsCount = 0;

		Equipment.Type[] selected = Globals.sp.savegame.addonManager.selectionManager.selected;

		AddItem(string.Empty, "NONE", string.Empty, selected[slot] == Equipment.Type.None);

		foreach (Equipment e in Globals.sp.savegame.addonManager.equipment)
		{
			if (e.count <= 0) continue;

			// An item already in another slot is left out, so no item is equipped twice.
			bool inOtherSlot = false;
			for (int i = 0; i < selected.Length; i++)
			{
				if (i != slot && selected[i] == e.type)
				{
					inOtherSlot = true;
				}
			}
			if (inOtherSlot) continue;

			AddItem(e.id, e.name + "\nUSES: " + e.count, e.spriteName, selected[slot] == e.type);
		}

		TheGrid.repositionNow = true;
	}

	/// <summary>
	/// Puts the checked row's item into the slot (none if no row is checked) and returns to the
	/// play screen.
	/// </summary>
	public void ButtonClickBack()
	{
		if (Globals.sp.menuAdminBehavior.PanelCurrentCloseTween != null &&
		   Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.state == TweenState.Running &&
		   (Transform)Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.target == Globals.sp.menuAdminBehavior.TransformPanelItemsSelect)
		{
			return;
		}

		Equipment.Type type = Equipment.Type.None;
		Transform tr = TheGrid.transform;
		for (int i = 0; i < tr.GetChildCount(); ++i)
		{
			Transform t = tr.GetChild(i);
			if (t.GetComponent<UICheckbox>().isChecked)
			{
				type = Equipment.GetTypeFromString(t.GetComponent<EquipmentItemBehavior>().code);
			}
		}
		Globals.sp.savegame.addonManager.SelectEquipment(slot, type);
		Globals.sp.savegame.Save();

		Globals.sp.playScreenBehavior.shouldShow = true;
		NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.gameObject, true);
		Globals.sp.playScreenBehavior.UpdateSelectedItems();

		Globals.sp.menuAdminBehavior.ClosePanel(Globals.sp.menuAdminBehavior.TransformPanelItemsSelect,
												Globals.sp.menuAdminBehavior.positionHidden,
												0.0f, 0.5f, EaseType.BackIn);

		NGUITools.SetActive(Globals.sp.playScreenBehavior.ButtonBack, true);

		Globals.sp.audioManager.PlayWindowIn();
	}

	private void AddItem(string code, string text, string spriteName, bool isChecked)
	{
		GameObject go = NGUITools.AddChild(TheGrid.gameObject, PrefabItem);
		go.name = "Item-" + addedItemsCount.ToString().PadLeft(3, '0');
		addedItemsCount++;

		go.GetComponent<EquipmentItemBehavior>().code = code;
		go.transform.FindChild("Label").GetComponent<UILabel>().text = text;
		UISprite icon = go.transform.FindChild("Icon").GetComponent<UISprite>();
		icon.spriteName = spriteName;
		icon.MakePixelPerfect();
		NGUITools.SetActive(icon.gameObject, spriteName != string.Empty);

		UICheckbox checkbox = go.GetComponent<UICheckbox>();
		checkbox.radioButtonRoot = TheGrid.transform;
		checkbox.isChecked = isChecked;

		go.transform.localPosition = new Vector3(0, 0, -1);
	}

	private void DestroyList()
	{
		Transform tr = TheGrid.transform;
		for (int i = 0; i < tr.GetChildCount(); ++i)
		{
			Transform t = tr.GetChild(i);
			Destroy(t.gameObject);
		}
	}
}
