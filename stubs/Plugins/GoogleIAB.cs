// Stand-in for the Google in-app billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo):
// a local store that answers on the next frame, as the native store answers after the call returns.
// init reports billing supported; queryInventory answers with the store account's purchases and a sku info per
// sku asked; purchaseProduct fails with an error text: the store takes no payment, so nothing is paid for.
// Only test code fills the account or lets the store sell (internal: account, storeSells, packageName).
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIAB
{
	internal static readonly List<GooglePurchase> account = new List<GooglePurchase>();
	internal static bool storeSells;	// test-only: the store takes payment and sells
	internal static string packageName;	// test-only: the package a sold purchase belongs to

	internal static void Reset()
	{
		account.Clear();
		storeSells = false;
		packageName = null;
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
		if (!storeSells) {
			GoogleIABManager.Answer(() => GoogleIABManager.RaisePurchaseFailed("Purchase of " + sku + " failed: payment declined"));
			return;
		}
		GooglePurchase purchase = new GooglePurchase(sku, packageName, GooglePurchase.GooglePurchaseState.PURCHASED);
		account.Add(purchase);
		GoogleIABManager.Answer(() => GoogleIABManager.RaisePurchaseSucceeded(purchase));
	}
}

public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	static GoogleIABManager instance;
	readonly List<Action> answers = new List<Action>();

	// The store's answers wait on a kept object and are delivered in its next Update.
	internal static void Answer(Action answer)
	{
		if (instance == null) {
			GameObject go = new GameObject("GoogleIABManager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<GoogleIABManager>();
		}
		instance.answers.Add(answer);
	}

	void Update()
	{
		Action[] now = answers.ToArray();
		answers.Clear();
		foreach (Action answer in now)
			answer();
	}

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
