/*
 * Runs coin purchases and restores through the Google Play billing plugin as a chain of events.
 * Both entry points show the waiting screen, set state and call init. billingSupportedEvent then
 * queries inventory, and success there either buys the selected coin product or reports the
 * restore. A bought product is consumed, and only after the consume succeeds is it credited via
 * PurchaseSuccessful. The error handlers show an alert and call FinishPurchase, which closes the
 * waiting screen and unbinds the billing service.
 */
using Norvitia;
using Prime31;
using System.Collections.Generic;
using UnityEngine;

public class PlatformGooglePlayBehavior : NorvitiaPlatformMonobehavior 
{
	public const string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";

	/// <summary>
	/// Joined to the selected item to form the product ID; a selected item of "pack1" would give
	/// "coinpack1", one of the queried IDs.
	/// </summary>
	public const string appendProductID = "coin";

	public override void ShowOSMessageBox(string title, string message)
	{
		EtceteraAndroid.showAlert(title, message, "OK");
	}

	public override void StartIAPurchase()
	{
		state = PurchaseState.Purchasing;
		Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.StartWaiting("PLEASE WAIT...");
		// Starts billing setup; the flow continues in billingSupportedEvent or
		// billingNotSupportedEvent.
		GoogleIAB.init(publicKey);
	}

	public override void RestorePurchases()
	{
		state = PurchaseState.Restoring;
		Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.StartWaiting("PLEASE WAIT...");
		GoogleIAB.init(publicKey);
	}


	protected override void FinishPurchase()
	{
		Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.StopWaiting();
		Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.FinishThePurchase();
		// After unbinding, the next purchase or restore must call init again, and both entry
		// points do.
		GoogleIAB.unbindService();
	}
	
	protected override void PurchaseSuccessful()
	{
		Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.PurchaseWasSuccessful();
		FinishPurchase();
	}


	// subscribe to all events
	public override void EnableIAPEvents()
	{
		Debug.Log("EnableIAPEvents");
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	public override void DisableIAPEvents()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	
	#region billing

	void billingSupportedEvent()
	{
		// Purchases and restores query the same four product IDs.
		GoogleIAB.queryInventory(new string[] {"coinpack1", "coinpack2", "coinpack3", "coinpack4" });
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		if (state == PurchaseState.Purchasing) // Purchase
		{
			EtceteraAndroid.showAlert("Purchase error", "An error occured: Billing is not supported. The purchase was not successful.", "OK");
		}
		else if (state == PurchaseState.Restoring) // Restore
		{
			EtceteraAndroid.showAlert("Purchase error", "An error occured: Billing is not supported. Restore was not successful.", "OK");
		}		
		// FinishPurchase runs even when the state is neither Purchasing nor Restoring.
		FinishPurchase();
	}


	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( "queryInventorySucceededEvent" );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );

		if (state == PurchaseState.Purchasing) // Purchase
		{
			// The result arrives in purchaseSucceededEvent or purchaseFailedEvent.
			GoogleIAB.purchaseProduct( appendProductID + Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.GetSelectedItem() );
		}
		else if (state == PurchaseState.Restoring) // Restore
		{
			// The purchases list is only logged; a restore ends with this alert.
			EtceteraAndroid.showAlert("Restore complete", "Any purchased items have been restored.", "OK");
			FinishPurchase();
		}

	}
		
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );

		if (state == PurchaseState.Purchasing) // Purchase
		{
			EtceteraAndroid.showAlert(string.Empty, "Purchase failed.", "OK");
		}
		else if (state == PurchaseState.Restoring) // Restore
		{
			EtceteraAndroid.showAlert(string.Empty, "Restore failed.", "OK");
		}
		FinishPurchase();
	}
	
	/// <summary>
	/// This event is only logged.
	/// </summary>
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature) 
	{
		Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
	}
	
	void purchaseSucceededEvent( GooglePurchase purchase)
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );

		if (state == PurchaseState.Purchasing) // Purchase
		{
			// Consuming makes the coin pack buyable again; crediting waits for
			// consumePurchaseSucceededEvent.
			GoogleIAB.consumeProduct( purchase.productId );
		}
		else if (state == PurchaseState.Restoring) // Restore
		{
			// During a restore, the product ID becomes the store's selected item before
			// PurchaseSuccessful runs.
			Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.selectedItemID = purchase.productId;
			PurchaseSuccessful();
		}
	}
	
	void purchaseFailedEvent( string error)
	{
		Debug.Log("purchaseFailedEvent: " + error);
		// The lower-cased error text is matched against "user canceled"; any other text gets the
		// generic failure alert.
		if (error.ToLower().Contains("user canceled"))
		{
			EtceteraAndroid.showAlert("Purchase canceled", string.Empty, "OK");
		}
		else
		{
			EtceteraAndroid.showAlert("Purchase error", "The purchase was not successful.", "OK");
		}
		FinishPurchase();
	}

	void consumePurchaseSucceededEvent( GooglePurchase purchase)
	{
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
		// This is the point where a normal purchase is credited, after the consume has succeeded.
		PurchaseSuccessful();
	}
	
	void consumePurchaseFailedEvent( string error)
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
		EtceteraAndroid.showAlert("Consume purchase error", "Consuming the purchase was not successful.", "OK");
		FinishPurchase();
	}

	#endregion
}
