// Stand-in for Prime31's Amazon in-app purchasing plug-in (AmazonIAP, AmazonIAPManager, AmazonItem, AmazonReceipt).
// Every requested item is available; a purchase fails unpaid (purchaseFailedEvent) unless a test sets answerPaid.
// Every answer arrives on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AmazonIAP
{
	// Only tests set this: purchases then succeed.
	public static bool answerPaid = false;

	static AmazonIAP()
	{
		EngineHost.OnReset += delegate { answerPaid = false; };
	}

	public static void initiateItemDataRequest(string[] items)
	{
		List<AmazonItem> available = new List<AmazonItem>();
		foreach (string sku in items)
			available.Add(new AmazonItem(sku));
		PluginHost.Later(delegate { AmazonIAPManager.RaiseItemDataRequestFinished(new List<string>(), available); });
	}

	public static void initiatePurchaseRequest(string sku)
	{
		bool paid = answerPaid;
		EngineHost.Print("Amazon Appstore: purchase " + sku + (paid ? ": paid" : ": not paid"));
		PluginHost.Later(delegate
		{
			if (paid)
				AmazonIAPManager.RaisePurchaseSuccessful(new AmazonReceipt(sku));
			else
				AmazonIAPManager.RaisePurchaseFailed("The purchase was not paid.");
		});
	}
}

public class AmazonIAPManager
{
	public static event Action itemDataRequestFailedEvent;
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static event Action purchaseUpdatesRequestFailedEvent;
	public static event Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
	public static event Action<bool> onSdkAvailableEvent;
	public static event Action<string> onGetUserIdResponseEvent;

	// The subscribers of the last scene are gone after a reset.
	static AmazonIAPManager()
	{
		EngineHost.OnReset += delegate
		{
			itemDataRequestFailedEvent = null;
			itemDataRequestFinishedEvent = null;
			purchaseFailedEvent = null;
			purchaseSuccessfulEvent = null;
			purchaseUpdatesRequestFailedEvent = null;
			purchaseUpdatesRequestSuccessfulEvent = null;
			onSdkAvailableEvent = null;
			onGetUserIdResponseEvent = null;
		};
	}

	internal static void RaiseItemDataRequestFinished(List<string> unavailableSkus, List<AmazonItem> items)
	{
		if (itemDataRequestFinishedEvent != null)
			itemDataRequestFinishedEvent(unavailableSkus, items);
	}

	internal static void RaisePurchaseFailed(string reason)
	{
		if (purchaseFailedEvent != null)
			purchaseFailedEvent(reason);
	}

	internal static void RaisePurchaseSuccessful(AmazonReceipt receipt)
	{
		if (purchaseSuccessfulEvent != null)
			purchaseSuccessfulEvent(receipt);
	}
}

public class AmazonItem
{
	public string sku;

	public AmazonItem(string sku)
	{
		this.sku = sku;
	}
}

public class AmazonReceipt
{
	public string sku;

	public AmazonReceipt(string sku)
	{
		this.sku = sku;
	}
}
