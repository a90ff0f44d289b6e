/*
 * Shows in-app billing and ad-free status on this object's GUIText for testing. Start shows the
 * saved ad-free flag. Later Google IAB events overwrite the text with the latest billing,
 * inventory or purchase result. Handlers are attached only while the component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugText : MonoBehaviour 
{
    void OnEnable()
    {
        GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
    }

    void OnDisable()
    {
        GoogleIABManager.billingSupportedEvent -= BillingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= BillingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
    }

	void Start()
	{
		// Reflects only the locally saved flag, before any billing event arrives.
		if (CheckPurchase())
		{
			guiText.text = "Unlocked AdFreeMode";
		}
		else
		{
			guiText.text = "Ad is Active";
		}
	}

	bool CheckPurchase()
	{
		return GetSaveData.adFreeModeUnlocked;
	}

    void BillingSupportedEvent()
    {
        guiText.text = "Billing Supported";
    }

    void BillingNotSupportedEvent(string error)
    {
        guiText.text = "Billing Not Supported";
    }

    void QueryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        // 999 marks "not found". If several entries match, the loops keep the last matching index.
        int queryPurchaseNumber = 999;
        int querySkuNumber = 999;

        for (int i = 0; i < purchases.Count; i++)
        {
            // A purchase counts only when both its package name and its product id match.
            if (purchases[i].packageName == "com.Galnedor.Manuganu2" &&
                purchases[i].productId == "manuganu2_remove_ad")
            {
                queryPurchaseNumber = i;
            }
        }

        for (int i = 0; i < skus.Count; i++)
        {
            if (skus[i].productId == "manuganu2_remove_ad")
            {
                querySkuNumber = i;
            }
        }

        // Both the owned purchase and the product listing must be present before the purchase
        // state is read.
        if (queryPurchaseNumber != 999 && querySkuNumber != 999)
        {
            // Purchased shows the order id. Cancelled or refunded reports a failure. Any other
            // state falls through to "not found".
            if (purchases[queryPurchaseNumber].purchaseState == GooglePurchase.GooglePurchaseState.PURCHASED)
            {
                guiText.text = purchases[queryPurchaseNumber].orderId + "\nQuerry Success";
            }
            else if (purchases[queryPurchaseNumber].purchaseState == GooglePurchase.GooglePurchaseState.CANCELLED ||
                purchases[queryPurchaseNumber].purchaseState == GooglePurchase.GooglePurchaseState.REFUNDED)
            {
                guiText.text = "Querry Failed! Canceled or Refunded";
            }
            else
            {
                guiText.text = "No Querry Found";
            }
        }
        else
        {
            guiText.text = "No Item to Querry!";
        }
    }

    /// <summary>
    /// The plugin's error text is shown as is, after the prefix.
    /// </summary>
    void QueryInventoryFailedEvent(string error)
    {
        guiText.text = "Querry Error : " + error;
    }

    void PurchaseSucceededEvent(GooglePurchase purchase)
    {
        guiText.text = "Purchase Succeed";
    }

    void PurchaseFailedEvent(string error)
    {
        guiText.text = "Purchase Failed";
    }
}
