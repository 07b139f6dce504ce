// Stand-in for Prime31's Google billing plugin: answers unpaid; a purchase goes through only after a test's GoogleIAB.SetPaidForTest.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class GoogleIAB
    {
        static bool initialized;
        static readonly HashSet<string> paid = new HashSet<string>();     // one payment per sku, taken by the purchase
        static readonly List<string> owned = new List<string>();          // bought and not yet consumed

        public static void init(string publicKey)
        {
            // The key is ignored, and billing is always supported. The event fires during this
            // call. The real plugin checks the device and answers later, or raises
            // billingNotSupportedEvent.
            initialized = true;
            GoogleIABManager.RaiseBillingSupported();
        }

        public static void queryInventory(string[] skus)
        {
            if (!initialized)
            {
                GoogleIABManager.RaiseQueryInventoryFailed("Billing is not initialized");
                return;
            }
            var purchases = new List<GooglePurchase>();
            foreach (string sku in owned)
                purchases.Add(new GooglePurchase { productId = sku });
            var infos = new List<GoogleSkuInfo>();
            foreach (string sku in skus)
                infos.Add(new GoogleSkuInfo { productId = sku, price = "$0.99" });
            GoogleIABManager.RaiseQueryInventorySucceeded(purchases, infos);
        }

        public static void purchaseProduct(string sku)
        {
            if (!initialized)
                GoogleIABManager.RaisePurchaseFailed("Billing is not initialized", 3);
            else if (owned.Contains(sku))
                GoogleIABManager.RaisePurchaseFailed("Item already owned: " + sku, 7);
            else if (!paid.Remove(sku))
                GoogleIABManager.RaisePurchaseFailed("The purchase of " + sku + " was not paid", 1);
            else
            {
                owned.Add(sku);
                GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase { productId = sku });
            }
        }

        public static void consumeProduct(string sku)
        {
            if (owned.Remove(sku))
                GoogleIABManager.RaiseConsumePurchaseSucceeded(new GooglePurchase { productId = sku });
            else
                GoogleIABManager.RaiseConsumePurchaseFailed("Item not owned: " + sku);
        }

        // For tests only: the user has paid for one purchase of this sku.
        public static void SetPaidForTest(string sku)
        {
            // The set holds each sku once, so two calls before one purchase still pay for only one
            // purchase of it.
            paid.Add(sku);
        }

        // Called by EngineLoop.Reset: not initialized, nothing paid or owned, no listeners.
        internal static void ResetState()
        {
            initialized = false;
            paid.Clear();
            owned.Clear();
            GoogleIABManager.ClearEvents();
        }
    }

    public class GoogleIABManager : MonoBehaviour
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        internal static void RaiseBillingSupported() { billingSupportedEvent?.Invoke(); }
        internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
        internal static void RaiseQueryInventoryFailed(string error) { queryInventoryFailedEvent?.Invoke(error); }
        internal static void RaisePurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
        internal static void RaisePurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
        internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
        internal static void RaiseConsumePurchaseFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }

        internal static void ClearEvents()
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

    public class GooglePurchase
    {
        public string productId { get; set; }

        public override string ToString() { return "GooglePurchase " + productId; }
    }

    public class GoogleSkuInfo
    {
        public string productId { get; set; }
        public string price { get; set; }
    }
}
