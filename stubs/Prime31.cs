// Stand-ins for Prime31's plug-ins, not the real services: Flurry analytics (prints and keeps each
// event) and Google Play billing in memory. Billing answers unpaid: only a test's own call may set
// paysForTests.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public static class FlurryAnalytics
    {
        public static readonly List<(string name, Dictionary<string, string> parameters)> events = new List<(string, Dictionary<string, string>)>();

        public static void startSession(string apiKey, bool enableCrashReporting)
        {
            Debug.Log("Flurry: session started");
        }

        public static void logEvent(string eventName, Dictionary<string, string> parameters)
        {
            Debug.Log("Flurry: " + eventName + " " + string.Join(", ", parameters));
            events.Add((eventName, parameters));
        }
    }

    public class GooglePurchase
    {
        public string productId;

        public override string ToString()
        {
            return productId;
        }
    }

    public class GoogleSkuInfo
    {
        public string productId;

        public override string ToString()
        {
            return productId;
        }
    }

    public static class GoogleIABManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
        public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static Action<GooglePurchase> purchaseSucceededEvent;
        public static Action<string, int> purchaseFailedEvent;
        public static Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;
    }

    public static class GoogleIAB
    {
        public static bool paysForTests;
        static readonly HashSet<string> owned = new HashSet<string>();

        public static void init(string publicKey)
        {
            // Raises the supported event at once, inside the call, where the real plug-in answers
            // later from the Play billing service.
            GoogleIABManager.billingSupportedEvent?.Invoke();
        }

        public static void queryInventory(string[] skus)
        {
            // Offers every SKU asked for, with only its id, where the real query fetches details
            // and owned purchases from Google Play.
            GoogleIABManager.queryInventorySucceededEvent?.Invoke(owned.Select(p => new GooglePurchase { productId = p }).ToList(),
                                                                  skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
        }

        public static void purchaseProduct(string sku)
        {
            if (!paysForTests)
            {
                GoogleIABManager.purchaseFailedEvent?.Invoke("unpaid: " + sku, 1);
                return;
            }
            owned.Add(sku);
            GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
        }

        public static void consumeProduct(string sku)
        {
            if (owned.Remove(sku))
                GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
            else
                GoogleIABManager.consumePurchaseFailedEvent?.Invoke(sku);
        }
    }
}
