// Stand-in for the Google in-app billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo):
// a local store that answers on the next frame, as the native store answers after the call returns.
// init reports billing supported; queryInventory answers with the store account's purchases and a sku info per
// sku asked; purchaseProduct always fails with an error text: the store takes no payment, so nothing is paid for.
// Only test code fills the account (internal: account) or raises a store answer (GoogleIABManager's Raise methods).
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIAB
{
	internal static readonly List<GooglePurchase> account = new List<GooglePurchase>();

	internal static void Reset()
	{
		account.Clear();
	}

	public static void init(string publicKey)
	{
		GoogleIABManager.Answer(() => GoogleIABManager.RaiseBillingSupported());
	}

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>(account);
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
			infos.Add(new GoogleSkuInfo(sku));
		GoogleIABManager.Answer(() => GoogleIABManager.RaiseQueryInventorySucceeded(purchases, infos));
	}

	public static void purchaseProduct(string sku)
	{
		GoogleIABManager.Answer(() => GoogleIABManager.RaisePurchaseFailed("Purchase of " + sku + " failed: payment declined"));
	}
}

public class GoogleIABManager : PluginManager<GoogleIABManager>
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void RaiseBillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
	internal static void RaisePurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void RaisePurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
}

public class GooglePurchase
{
	public enum GooglePurchaseState { PURCHASED, CANCELLED, REFUNDED }
	static int orders;

	public string orderId { get; private set; }
	public string packageName { get; private set; }
	public string productId { get; private set; }
	public GooglePurchaseState purchaseState { get; private set; }

	internal GooglePurchase(string productId, string packageName, GooglePurchaseState purchaseState)
	{
		this.orderId = "order." + (++orders);
		this.productId = productId;
		this.packageName = packageName;
		this.purchaseState = purchaseState;
	}
}

public class GoogleSkuInfo
{
	public string productId { get; private set; }

	internal GoogleSkuInfo(string productId)
	{
		this.productId = productId;
	}
}
