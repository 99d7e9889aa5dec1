// Stand-in for the Prime31 Google Play billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo): a plain replacement with no store behind it. Nothing is ever paid here: a purchase
// answers purchaseFailedEvent, unless a test has put the product into paidProducts itself.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase
{
    public string productId;
    public override string ToString() => "purchase " + productId;
}

public class GoogleSkuInfo
{
    public string productId;
    public override string ToString() => "sku " + productId;
}

public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void BillingSupported() => billingSupportedEvent?.Invoke();
    internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) => queryInventorySucceededEvent?.Invoke(purchases, skus);
    internal static void PurchaseSucceeded(GooglePurchase purchase) => purchaseSucceededEvent?.Invoke(purchase);
    internal static void PurchaseFailed(string error, int response) => purchaseFailedEvent?.Invoke(error, response);
    internal static void ConsumeSucceeded(GooglePurchase purchase) => consumePurchaseSucceededEvent?.Invoke(purchase);
    internal static void ConsumeFailed(string error) => consumePurchaseFailedEvent?.Invoke(error);
}

public static class GoogleIAB
{
    /// <summary>The products the player owns. Only a test's own call adds to it.</summary>
    public static readonly HashSet<string> paidProducts = new HashSet<string>();

    /// <summary>
    /// Here billingSupportedEvent fires at once inside init and the public key goes unused; with
    /// the real plug-in the answer comes later from the store service and can be
    /// billingNotSupportedEvent.
    /// </summary>
    public static void init(string publicKey)
    {
        Debug.Log("[billing] supported");
        GoogleIABManager.BillingSupported();
    }

    public static void queryInventory(string[] skus)
    {
        Debug.Log("[billing] inventory query: " + string.Join(", ", skus));
        GoogleIABManager.InventoryQueried(
            skus.Where(paidProducts.Contains).Select(s => new GooglePurchase { productId = s }).ToList(),
            skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
    }

    public static void purchaseProduct(string sku)
    {
        if (paidProducts.Contains(sku))
        {
            Debug.Log("[billing] purchased " + sku);
            GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = sku });
        }
        else
        {
            Debug.Log("[billing] purchase of " + sku + " failed: not paid");
            GoogleIABManager.PurchaseFailed("not paid", 1);
        }
    }

    public static void consumeProduct(string sku)
    {
        if (paidProducts.Remove(sku))
        {
            Debug.Log("[billing] consumed " + sku);
            GoogleIABManager.ConsumeSucceeded(new GooglePurchase { productId = sku });
        }
        else GoogleIABManager.ConsumeFailed(sku + " is not owned");
    }
}
