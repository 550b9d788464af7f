// Stand-in for Prime31's Google Play in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo).
// Billing is supported, the inventory holds no purchases, and a purchase fails unpaid (purchaseFailedEvent)
// unless a test sets answerPaid. Every answer arrives on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	// Only tests set this: purchases then succeed.
	public static bool answerPaid = false;

	static List<string> owned = new List<string>();

	static GoogleIAB()
	{
		EngineHost.OnReset += delegate
		{
			answerPaid = false;
			owned.Clear();
		};
	}

	public static void init(string publicKey)
	{
		PluginHost.Later(GoogleIABManager.RaiseBillingSupported);
	}

	/// <summary>
	/// Does nothing here, unlike the plug-in, which unbinds from the billing service.
	/// </summary>
	public static void unbindService()
	{
	}

	public static void queryInventory(string[] skus)
	{
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
			infos.Add(new GoogleSkuInfo(sku));
		PluginHost.Later(delegate { GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), infos); });
	}

	public static void purchaseProduct(string sku)
	{
		bool paid = answerPaid;
		EngineHost.Print("Google Play: purchase " + sku + (paid ? ": paid" : ": not paid"));
		if (paid)
			owned.Add(sku);
		PluginHost.Later(delegate
		{
			if (paid)
				GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase(sku));
			else
				GoogleIABManager.RaisePurchaseFailed("The purchase was not paid.");
		});
	}

	/// <summary>
	/// Succeeds only for a sku bought through purchaseProduct since the last reset, once per
	/// purchase; queryInventory still reports none of them.
	/// </summary>
	public static void consumeProduct(string sku)
	{
		bool had = owned.Remove(sku);
		PluginHost.Later(delegate
		{
			if (had)
				GoogleIABManager.RaiseConsumePurchaseSucceeded(new GooglePurchase(sku));
			else
				GoogleIABManager.RaiseConsumePurchaseFailed("Item not owned: " + sku);
		});
	}
}

/// <summary>
/// The billing-not-supported, inventory-failed and awaiting-verification events are never raised in
/// this stub.
/// </summary>
public class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	// The subscribers of the last scene are gone after a reset.
	static GoogleIABManager()
	{
		EngineHost.OnReset += delegate
		{
			billingSupportedEvent = null;
			billingNotSupportedEvent = null;
			queryInventorySucceededEvent = null;
			queryInventoryFailedEvent = null;
			purchaseCompleteAwaitingVerificationEvent = null;
			purchaseSucceededEvent = null;
			purchaseFailedEvent = null;
			consumePurchaseSucceededEvent = null;
			consumePurchaseFailedEvent = null;
		};
	}

	internal static void RaiseBillingSupported()
	{
		if (billingSupportedEvent != null)
			billingSupportedEvent();
	}

	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null)
			queryInventorySucceededEvent(purchases, skus);
	}

	internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
	{
		if (purchaseSucceededEvent != null)
			purchaseSucceededEvent(purchase);
	}

	internal static void RaisePurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null)
			purchaseFailedEvent(error);
	}

	internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		if (consumePurchaseSucceededEvent != null)
			consumePurchaseSucceededEvent(purchase);
	}

	internal static void RaiseConsumePurchaseFailed(string error)
	{
		if (consumePurchaseFailedEvent != null)
			consumePurchaseFailedEvent(error);
	}
}

/// <summary>
/// Carries only productId, unlike the plug-in's purchase, which also holds order, token and
/// signature data.
/// </summary>
public class GooglePurchase
{
	public string productId;

	public GooglePurchase(string productId)
	{
		this.productId = productId;
	}

	public override string ToString()
	{
		return "<GooglePurchase> productId: " + productId;
	}
}

public class GoogleSkuInfo
{
	public string productId;

	public GoogleSkuInfo(string productId)
	{
		this.productId = productId;
	}

	public override string ToString()
	{
		return "<GoogleSkuInfo> productId: " + productId;
	}
}
