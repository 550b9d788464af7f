/*
 * Runs coin purchases and restores through Amazon's IAP plugin and keeps the store's waiting
 * screen up while a request is open. A purchase fetches item data the first time; the finished
 * event then schedules the real purchase half a second later, and later purchases go straight to
 * it. The state field tells the shared callbacks whether a purchase or a restore is running. The
 * failure and completion handlers call FinishPurchase to close the waiting screen. EnableIAPEvents
 * must run first, or results never reach these handlers.
 */
using Norvitia;
using System.Collections.Generic;

public class PlatformAmazonBehavior : NorvitiaPlatformMonobehavior 
{
	/// <summary>
	/// Set after the first item data fetch and never reset, so the product list is requested once
	/// per component.
	/// </summary>
	private bool fetchedProducts = false;
	
	public override void StartIAPurchase()
	{
		// Set first so the asynchronous callbacks can tell a purchase from a restore.
		state = PurchaseState.Purchasing;
		Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.StartWaiting("PLEASE WAIT...");
		if (!fetchedProducts)
		{
			SendItemRequest();
		}
		else
		{
			DelayedPurchase();
		}
	}
	
	public override void ShowOSMessageBox(string title, string message)
	{
		EtceteraAndroid.showAlert(title, message, "OK");
	}

	public override void RestorePurchases()
	{
		state = PurchaseState.Restoring;
		Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.StartWaiting("PLEASE WAIT...");
		AmazonIAP.initiatePurchaseUpdatesRequest();
	}

	private void SendItemRequest()
	{
		// Product IDs are the IAPString prefix followed by pack1 to pack4.
		AmazonIAP.initiateItemDataRequest(new string[] {IAPString+"pack1", IAPString+"pack2", IAPString+"pack3",IAPString+"pack4" });		
	}

	protected override void FinishPurchase()
	{
		Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.StopWaiting();
		Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.FinishThePurchase();
	}
	
	protected override void PurchaseSuccessful()
	{
		Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.PurchaseWasSuccessful();
		FinishPurchase();
		state = PurchaseState.Idle;
	}

	public override void EnableIAPEvents()
	{
		AmazonIAPManager.itemDataRequestFailedEvent += itemDataRequestFailedEventAmazon;
		AmazonIAPManager.itemDataRequestFinishedEvent += itemDataRequestFinishedEventAmazon;
		AmazonIAPManager.purchaseFailedEvent += purchaseFailedEventAmazon;
		AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEventAmazon;
		AmazonIAPManager.purchaseUpdatesRequestFailedEvent += purchaseUpdatesRequestFailedEventAmazon;
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += purchaseUpdatesRequestSuccessfulEventAmazon;
		AmazonIAPManager.onSdkAvailableEvent += onSdkAvailableEventAmazon;
		AmazonIAPManager.onGetUserIdResponseEvent += onGetUserIdResponseEventAmazon;
	}
	
	public override void DisableIAPEvents()
	{
		AmazonIAPManager.itemDataRequestFailedEvent -= itemDataRequestFailedEventAmazon;
		AmazonIAPManager.itemDataRequestFinishedEvent -= itemDataRequestFinishedEventAmazon;
		AmazonIAPManager.purchaseFailedEvent -= purchaseFailedEventAmazon;
		AmazonIAPManager.purchaseSuccessfulEvent -= purchaseSuccessfulEventAmazon;
		AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= purchaseUpdatesRequestFailedEventAmazon;
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= purchaseUpdatesRequestSuccessfulEventAmazon;
		AmazonIAPManager.onSdkAvailableEvent -= onSdkAvailableEventAmazon;
		AmazonIAPManager.onGetUserIdResponseEvent -= onGetUserIdResponseEventAmazon;
	}


	public void itemDataRequestFailedEventAmazon()
	{
		ShowOSMessageBox("Connection error", "Failed to connect to the Amazon App Store. Please make sure you are connected to the Internet");
		// Closes the waiting screen; state is not changed here.
		FinishPurchase();
	}
		
	public void itemDataRequestFinishedEventAmazon( List<string> msg, List<AmazonItem> receipts )
	{
		// The flag is set whatever the flow, but the purchase goes ahead only while the state is
		// still Purchasing.
		fetchedProducts = true;
		if (state == PurchaseState.Purchasing) // Purchase
		{
			// Invoke finds the method by its name string, so renaming DelayedPurchase stops this
			// call without a compile error.
			Invoke("DelayedPurchase", 0.5f);
		}
	}

	private void DelayedPurchase()
	{
		// The SKU is IAPString followed by whatever GetSelectedItem returns.
		AmazonIAP.initiatePurchaseRequest(IAPString + Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.TheStoreCoinsBehaviour.GetSelectedItem());
	}

	public void purchaseFailedEventAmazon( string msg )
	{
		// An empty message skips the alert but still closes the waiting screen and returns to
		// Idle.
		if (msg.Length > 0)
		{
			ShowOSMessageBox("Purchase failed", "Message from Amazon Store: " + msg);
		}
		FinishPurchase();
		state = PurchaseState.Idle;
	}
	
	public void purchaseSuccessfulEventAmazon( AmazonReceipt receipt )
	{
		// Grant the user whatever it is they purchased.
		PurchaseSuccessful();
		state = PurchaseState.Idle;
	}
	
	public void purchaseUpdatesRequestFailedEventAmazon()
	{	
		FinishPurchase();
		state = PurchaseState.Idle;
	}
	
	public void purchaseUpdatesRequestSuccessfulEventAmazon( List<string> msg, List<AmazonReceipt> receipts )
	{
		bool alreadyPurchased = false;
		alreadyPurchased = true;
		// Only a restore shows a message; in any other state this reply just closes the waiting
		// screen.
		if (state == PurchaseState.Restoring) // Restore
		{
			if (alreadyPurchased)
			{
				ShowOSMessageBox("Restore Purchase", "Your purchases have been restored");
			}
			else
			{
				ShowOSMessageBox("Restore Purchase", "No purchases found");
			}
		}
		FinishPurchase();
		state = PurchaseState.Idle;
	}
	
	/// <summary>
	/// The SDK-availability and user-ID callbacks are subscribed but do nothing.
	/// </summary>
	public void onSdkAvailableEventAmazon( bool available )
	{
	}

	public void onGetUserIdResponseEventAmazon( string msg )
	{
	}
}
