using UnityEngine;
using Norvitia;

/// <summary>
/// The coin store: four coin packs bought through the platform's store. It opens over the items
/// store. The selected pack is "pack1".."pack4", the ending of the product ids in both stores.
/// </summary>
public class StoreCoinsBehaviour : MonoBehaviour
{
	/// <summary>
	/// Coins granted by pack1..pack4.
	/// </summary>
	private static readonly int[] PACK_COINS = new int[] { 10000, 30000, 75000, 200000 };

	public UILabel LabelPengs;
	public UILabel[] LabelsPackCoins;
	public GameObject PanelWaiting;
	public UILabel LabelWaiting;

	/// <summary>
	/// The pack being bought. A restore sets it to the store's product id, which ends with the
	/// pack's name.
	/// </summary>
	public string selectedItemID = string.Empty;

	private bool waiting;

	public void Show()
	{
		StopWaiting();
		UpdateCoins();

		for (int i = 0; i < LabelsPackCoins.Length; i++)
		{
			LabelsPackCoins[i].text = PACK_COINS[i].ToString("###,###,###0").Trim() + " COINS";
		}
	}

	/// <summary>
	/// The items store is shown again under this panel before it slides out. Back also works while
	/// a purchase is waiting; the store's answer still lands when it comes.
	/// </summary>
	public void ButtonClickBack()
	{
		if (Globals.sp.menuAdminBehavior.PanelCurrentCloseTween != null &&
		   Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.state == TweenState.Running &&
		   (Transform)Globals.sp.menuAdminBehavior.PanelCurrentCloseTween.target == Globals.sp.menuAdminBehavior.TransformPanelStoreCoins)
		{
			return;
		}

		StoreItemsBehaviour storeItems = Globals.sp.playScreenBehavior.TheStoreItemsBehaviour;
		storeItems.shouldShow = true;
		NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelStoreItems.gameObject, true);
		// Activating the panel activates its message boxes too; neither is open at this point.
		NGUITools.SetActive(storeItems.PanelMessageBox, false);
		NGUITools.SetActive(storeItems.PanelMessage, false);
		storeItems.UpdateClosedStoreCoins();

		Globals.sp.menuAdminBehavior.ClosePanel(Globals.sp.menuAdminBehavior.TransformPanelStoreCoins,
												Globals.sp.menuAdminBehavior.positionHidden,
												0.0f, 0.5f, EaseType.BackIn);

		Globals.sp.audioManager.PlayWindowIn();
	}

	public void ButtonClickPack1()
	{
		Purchase("pack1");
	}

	public void ButtonClickPack2()
	{
		Purchase("pack2");
	}

	public void ButtonClickPack3()
	{
		Purchase("pack3");
	}

	public void ButtonClickPack4()
	{
		Purchase("pack4");
	}

	public void ButtonClickRestore()
	{
		if (!CanStartPurchase()) return;

		Globals.sp.currentPlatform.RestorePurchases();
	}

	public string GetSelectedItem()
	{
		return selectedItemID;
	}

	public void StartWaiting(string text)
	{
		waiting = true;
		LabelWaiting.text = text;
		NGUITools.SetActive(PanelWaiting, true);
	}

	public void StopWaiting()
	{
		waiting = false;
		NGUITools.SetActive(PanelWaiting, false);
	}

	/// <summary>
	/// The store has answered, paid or not: the coin labels here and in the items store follow the
	/// balance.
	/// </summary>
	public void FinishThePurchase()
	{
		UpdateCoins();
		Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.UpdateClosedStoreCoins();
	}

	/// <summary>
	/// Adds the selected pack's coins and saves them at once.
	/// </summary>
	public void PurchaseWasSuccessful()
	{
		for (int i = 0; i < PACK_COINS.Length; i++)
		{
			if (selectedItemID.EndsWith("pack" + (i + 1)))
			{
				Globals.sp.options.pengs += PACK_COINS[i];
				Globals.sp.options.Save();
				Globals.sp.audioManager.PlayShopBuy();
				Debug.Log("Purchased coins '" + selectedItemID + "': " + PACK_COINS[i]);
			}
		}
		UpdateCoins();
	}

	private void Purchase(string pack)
	{
		if (!CanStartPurchase()) return;

		selectedItemID = pack;
		Globals.sp.currentPlatform.StartIAPurchase();
	}

	/// <summary>
	/// A purchase or restore starts only from the panel at rest, with no other one waiting.
	/// </summary>
	private bool CanStartPurchase()
	{
		if (waiting) return false;

		if (Globals.sp.menuAdminBehavior.TransformPanelStoreCoins.localPosition.x != 0.0f ||
		   Globals.sp.menuAdminBehavior.TransformPanelStoreCoins.localPosition.y != 0.0f ||
		   Globals.sp.menuAdminBehavior.TransformPanelStoreCoins.gameObject.active != true)
		{
			return false;
		}
		return true;
	}

	private void UpdateCoins()
	{
		LabelPengs.text = Globals.sp.options.pengs.ToString("###,###,###0").Trim();
	}
}
