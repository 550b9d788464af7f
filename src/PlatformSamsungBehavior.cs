/*
 * Android platform hooks that show alerts through EtceteraAndroid and pass a successful purchase
 * to the coins behaviour on the global play screen.
 */
using UnityEngine;
using Norvitia;

public class PlatformSamsungBehavior : NorvitiaPlatformMonobehavior
{
	#region Implementation of NorvitiaPlatformMonobehavior

	
	public override void StartIAPurchase() 
	{ 
	}
	
	public override void ShowOSMessageBox(string title, string message) 
	{ 
		// The alert offers one button, labelled OK, for every title and message.
		EtceteraAndroid.showAlert(title, message, "OK");
	}
	
	protected override void FinishPurchase()
	{
		// Finish processing the purchase.
		Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.FinishThePurchase();	
	}
	
	public override void RestorePurchases() 
	{ 
	}
	
	protected override void PurchaseSuccessful()
	{
		// Allow the purchase to proceed. Give the player coins.
		Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.PurchaseWasSuccessful();
		
		// Finishing comes second, after the coins behaviour has handled the successful purchase.
		FinishPurchase();
	}

	public override void EnableIAPEvents()
	{
	}

	public override void DisableIAPEvents()
	{
	}

	#endregion
}
