// Stand-in for Prime31's Amazon in-app purchasing plug-in (AmazonIAP, AmazonIAPManager, AmazonItem, AmazonReceipt).
// Every requested item is available; a purchase fails unpaid (purchaseFailedEvent), so a purchase-updates request
// (restore) finds no receipts. Every answer arrives on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] items)
	{
		List<AmazonItem> available = new List<AmazonItem>();
		for (int i = 0; i < items.Length; i++)
			available.Add(new AmazonItem());
		// Each item is an empty AmazonItem, one per requested sku, and no sku is reported
		// unavailable, unlike the plug-in, whose items describe each product.
		PluginHost.Later(delegate { AmazonIAPManager.RaiseItemDataRequestFinished(new List<string>(), available); });
	}

	public static void initiatePurchaseRequest(string sku)
	{
		EngineHost.Print("Amazon Appstore: purchase " + sku + ": not paid");
		PluginHost.Later(delegate { AmazonIAPManager.RaisePurchaseFailed("The purchase was not paid."); });
	}

	public static void initiatePurchaseUpdatesRequest()
	{
		EngineHost.Print("Amazon Appstore: purchase updates: no receipts");
		PluginHost.Later(delegate { AmazonIAPManager.RaisePurchaseUpdatesRequestSuccessful(new List<string>(), new List<AmazonReceipt>()); });
	}
}

/// <summary>
/// Only the item-data, purchase-failed and purchase-updates events are ever raised in this stub;
/// the other events never fire.
/// </summary>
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

	internal static void RaisePurchaseUpdatesRequestSuccessful(List<string> unavailableSkus, List<AmazonReceipt> receipts)
	{
		if (purchaseUpdatesRequestSuccessfulEvent != null)
			purchaseUpdatesRequestSuccessfulEvent(unavailableSkus, receipts);
	}
}

public class AmazonItem
{
}

public class AmazonReceipt
{
}
