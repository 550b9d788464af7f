/*
 * Starting a purchase or restore and hooking up events do nothing for Nook. Alerts use the Android
 * dialog, and a successful purchase is credited and then the store is told it has finished.
 */
using Norvitia;

public class PlatformNookBehavior : NorvitiaPlatformMonobehavior 
{
	public override void StartIAPurchase()
	{
	}

	public override void ShowOSMessageBox(string title, string message)
	{
		EtceteraAndroid.showAlert(title, message, "OK");
	}

	protected override void FinishPurchase()
	{
		Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.FinishThePurchase();
	}


	public override void RestorePurchases()
	{
	}

	protected override void PurchaseSuccessful()
	{
		Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.PurchaseWasSuccessful();
		FinishPurchase();
	}

	public override void EnableIAPEvents()
	{
	}
	
	public override void DisableIAPEvents()
	{
	}

}
