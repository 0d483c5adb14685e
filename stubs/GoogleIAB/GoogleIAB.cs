// Stand-in for the Google Play billing plugin: a store that answers unpaid. Nothing is bought
// unless a test's own call has marked the product paid (MarkPaidForTest); the player never does.
// Its events are raised at once, inside the call.
using System;
using System.Collections.Generic;
using System.Linq;

public class GooglePurchase
{
    public enum GooglePurchaseState
    {
        created,
        Purchased,
        Canceled
    }

    public string productId;
    public string purchaseToken;
    public long purchaseTime;
    public string signature;
    public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo
{
    public string productId;
    public string title;
    public string price;
    public long priceAmountMicros;
    public string priceCurrencyCode;
    public string description;
}

public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void BillingSupported() => billingSupportedEvent?.Invoke();

    internal static void InventoryDone(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) =>
        queryInventorySucceededEvent?.Invoke(purchases, skus);

    internal static void PurchaseSucceeded(GooglePurchase purchase) => purchaseSucceededEvent?.Invoke(purchase);

    internal static void PurchaseFailed(string error, int response) => purchaseFailedEvent?.Invoke(error, response);

    internal static void ConsumeSucceeded(GooglePurchase purchase) => consumePurchaseSucceededEvent?.Invoke(purchase);

    internal static void ConsumeFailed(string error) => consumePurchaseFailedEvent?.Invoke(error);

    internal static void Clear()
    {
        billingSupportedEvent = null;
        billingNotSupportedEvent = null;
        queryInventorySucceededEvent = null;
        queryInventoryFailedEvent = null;
        purchaseSucceededEvent = null;
        purchaseFailedEvent = null;
        consumePurchaseSucceededEvent = null;
        consumePurchaseFailedEvent = null;
    }
}

public static class GoogleIAB
{
    const int UserCanceled = 1;
    static readonly HashSet<string> paid = new HashSet<string>();
    static readonly List<GooglePurchase> held = new List<GooglePurchase>();

    /// <summary>
    /// The key is ignored and billing is reported as supported at once, whereas the real plugin
    /// reports this only after it connects to the device's billing service.
    /// </summary>
    public static void init(string publicKey) => GoogleIABManager.BillingSupported();

    public static void queryInventory(string[] skus)
    {
        // Unlike a real store listing, each product has an empty price, currency and description.
        List<GoogleSkuInfo> infos = skus.Select(sku => new GoogleSkuInfo
        {
            productId = sku,
            title = sku.Replace('_', ' ') + " (stand-in store)",
            price = "",
            priceCurrencyCode = "",
            description = ""
        }).ToList();
        GoogleIABManager.InventoryDone(held.ToList(), infos);
    }

    public static void purchaseProduct(string sku, string developerPayload)
    {
        if (!paid.Remove(sku))
        {
            GoogleIABManager.PurchaseFailed("the purchase of " + sku + " was not paid", UserCanceled);
            return;
        }
        // The signature is empty, so a real signature check would fail on this purchase.
        var purchase = new GooglePurchase
        {
            productId = sku,
            purchaseToken = Guid.NewGuid().ToString("N"),
            purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            signature = "",
            purchaseState = GooglePurchase.GooglePurchaseState.Purchased
        };
        held.Add(purchase);
        GoogleIABManager.PurchaseSucceeded(purchase);
    }

    public static void consumeProduct(string sku)
    {
        GooglePurchase purchase = held.FirstOrDefault(p => p.productId == sku);
        if (purchase == null)
        {
            GoogleIABManager.ConsumeFailed(sku + " is not owned");
            return;
        }
        held.Remove(purchase);
        GoogleIABManager.ConsumeSucceeded(purchase);
    }

    /// <summary>For tests only: the next purchase of this product is paid.</summary>
    public static void MarkPaidForTest(string sku) => paid.Add(sku);

    /// <summary>An empty store with no listeners, as at the start of a run.</summary>
    public static void Reset()
    {
        paid.Clear();
        held.Clear();
        GoogleIABManager.Clear();
    }
}
