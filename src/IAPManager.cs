/*
 * Handles the single in-app purchase that removes ads, through Google Play billing. Awake starts
 * billing. Once billing reports support, Restore queries the inventory so an earlier purchase is
 * picked up, and the remove-ad and restore buttons route to a purchase and to Restore. A
 * successful purchase, or a PURCHASED inventory entry, stores 1 under HasUnlockedAdFreeMode and
 * raises OnPurchaseAdFreeMode. A cancelled or refunded entry stores 0 and raises
 * OnFailDoubleCheck.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAPManager : MonoBehaviour
{
	private bool billingSupported;
	/// <summary>
	/// Starts true so the first Restore, triggered by the billing-supported callback, can send its
	/// query; either query callback sets it back to true.
	/// </summary>
	private bool _canCheckQuerry = true;

	public static event System.Action OnPurchaseAdFreeMode;
	public static event System.Action OnFailDoubleCheck;

	private void Awake()
	{
		string GAK = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		GoogleIAB.init(GAK);
	}
	
	private void OnEnable()
	{
		RemoveAdButtonControl.OnPressRemoveAdButton += RemoveAd;
		GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
		RestoreButtonControl.OnPressRestoreButton += Restore;
	}
	
	private void OnDisable()
	{
		RemoveAdButtonControl.OnPressRemoveAdButton -= RemoveAd;
		GoogleIABManager.billingSupportedEvent -= BillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= BillingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
		RestoreButtonControl.OnPressRestoreButton -= Restore;
	}

	private void Start()
	{
		// When saved data already says ad-free, listeners get the same event a new purchase
		// raises, without waiting for billing.
		if(GetSaveData.adFreeModeUnlocked)
		{
			if(OnPurchaseAdFreeMode != null)
				OnPurchaseAdFreeMode();
		}
	}

	private void RemoveAd()
	{
		// Before billing reports support, or after it reports none, a remove-ad press does
		// nothing.
		if(billingSupported)
			GoogleIAB.purchaseProduct("manuganu2_remove_ad");
	}

	private void BillingSupportedEvent()
	{
		billingSupported = true;
		Restore();
	}
	
	private void BillingNotSupportedEvent(string error)
	{
		billingSupported = false;
	}
	
	private void QueryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		// 999 means not found; when several entries match, the loop keeps the last one.
		int purchaseIndex = 999;
		int skuIndex = 999;
		
		for(int index = 0; index < purchases.Count; index++)
		{
			if(purchases[index].packageName == "com.Galnedor.Manuganu2" && purchases[index].productId == "manuganu2_remove_ad")
				purchaseIndex = index;
		}
		
		for(int index = 0; index < skus.Count; index++)
		{
			if(skus[index].productId == "manuganu2_remove_ad")
				skuIndex = index;
		}

		// Both the purchase and the product listing must be present; any state other than
		// PURCHASED, CANCELLED or REFUNDED leaves the stored flag unchanged.
		if(purchaseIndex != 999 && skuIndex != 999)
		{
			if(purchases[purchaseIndex].purchaseState == GooglePurchase.GooglePurchaseState.PURCHASED)
			{
				UnlockAdFreeMode();
			}
			else if(purchases[purchaseIndex].purchaseState == GooglePurchase.GooglePurchaseState.CANCELLED ||
			        purchases[purchaseIndex].purchaseState == GooglePurchase.GooglePurchaseState.REFUNDED)
			{
				LockAdFreeMode();
			}
		}
				
		// Reset whether or not a match was found, so a later Restore can query again.
		_canCheckQuerry = true;
	}
	
	private void QueryInventoryFailedEvent( string error )
	{
		_canCheckQuerry = true;
	}
	
	private void PurchaseSucceededEvent( GooglePurchase purchase )
	{
		if(purchase != null && purchase.productId == "manuganu2_remove_ad")
			UnlockAdFreeMode();
	}
	
	private void PurchaseFailedEvent( string error )
	{
	}

	private void Restore()
	{
		if(_canCheckQuerry)
		{
			// Cleared before the request, so presses made while the query is pending send no
			// duplicate queries.
			_canCheckQuerry = false;

			string[] skus = {"manuganu2_remove_ad"};
			GoogleIAB.queryInventory(skus);
		}
	}

	private void UnlockAdFreeMode()
	{
		PlayerPrefs.SetInt("HasUnlockedAdFreeMode",1);

		if(OnPurchaseAdFreeMode != null)
			OnPurchaseAdFreeMode();
	}

	private void LockAdFreeMode()
	{
		PlayerPrefs.SetInt("HasUnlockedAdFreeMode",0);

		if(OnFailDoubleCheck != null)
			OnFailDoubleCheck();
	}
}
