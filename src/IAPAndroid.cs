/*
 * Wraps the Google Play billing plugin for three coin packs. Instance() creates the object once,
 * subscribes static handlers to the billing events and starts the plugin. The billing-supported
 * event marks it ready and queries the inventory, and BuyIAP only starts a purchase once it is
 * ready. Every successful purchase, and every owned purchase found in the inventory, is consumed,
 * and a successful consume is what credits coins, turns ads off and shows a dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;
 
 
public class IAPAndroid
    {
	private static bool isInit = false;

	private static IAPAndroid instance;

	/// <summary>
	/// SKUS and COINS_IAP are parallel arrays: the coins for SKUS[i] are COINS_IAP[i], so both must
	/// keep the same length and order.
	/// </summary>
	private static string[] SKUS = new string[] {
		"coins_1",
		"coins_2",
		"coins_3",
	};

	private static int[] COINS_IAP = new int[] {
		100,
		300,
		1000,
	};

    public static event System.Action<List<GoogleSkuInfo>> OnInventoryFetched;
	public static List<GoogleSkuInfo> inventory = new List<GoogleSkuInfo>();

	public static IAPAndroid Instance()
	{
		if(instance==null)
		{
			instance = new IAPAndroid();
			GoogleIABManager.billingNotSupportedEvent += GoogleIABManager_billingNotSupportedEvent;
			GoogleIABManager.billingSupportedEvent += GoogleIABManager_billingSupportedEvent;
			GoogleIABManager.consumePurchaseFailedEvent += GoogleIABManager_consumePurchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += GoogleIABManager_consumePurchaseSucceededEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += GoogleIABManager_purchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseFailedEvent += GoogleIABManager_purchaseFailedEvent;
			GoogleIABManager.purchaseSucceededEvent += GoogleIABManager_purchaseSucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent += GoogleIABManager_queryInventoryFailedEvent;
			GoogleIABManager.queryInventorySucceededEvent += GoogleIABManager_queryInventorySucceededEvent;
            GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_KEY");
		}

		return instance;
	}

	/// <summary>
	/// Does nothing, without any message, until the billing-supported event has set isInit.
	/// </summary>
	public static void BuyIAP(string sku)
	{
		if(isInit)
		{
		GoogleIAB.purchaseProduct(sku);
		}
	}

	static void GoogleIABManager_queryInventorySucceededEvent(List<GooglePurchase> arg1, List<GoogleSkuInfo> arg2)
	{
		Debug.Log("GoogleIABManager_queryInventorySucceededEvent");

		// With no braces, this if guards only the log line; the consume loop below runs for each
		// purchase either way and does nothing on an empty list.
		if(arg1.Count > 0)
		Debug.Log("Purchases:");
		foreach(var item in arg1)
		{
			Debug.Log("Purchase:"+item.ToString());
			// Consuming owned items here means a purchase that was left unconsumed earlier still
			// gets credited, through the consume-success handler.
			GoogleIAB.consumeProduct(item.productId);
		}

		if(arg2.Count > 0)
		Debug.Log("SkuInfo:");

		foreach(var item in arg2)
		{
			Debug.Log("Sku:"+item.ToString());
		}

		inventory = arg2;
		if(OnInventoryFetched != null)
		{
			OnInventoryFetched(inventory);
		}
	}

	static void GoogleIABManager_queryInventoryFailedEvent(string obj)
	{
		Debug.Log("GoogleIABManager_queryInventoryFailedEvent="+obj);
	}

	static void GoogleIABManager_purchaseSucceededEvent(GooglePurchase obj)
	{
		Debug.Log("GoogleIABManager_purchaseSucceededEvent="+obj);
		GoogleIAB.consumeProduct(obj.productId);
	}

	static void GoogleIABManager_purchaseFailedEvent(string arg1, int arg2)
	{
		Debug.Log("GoogleIABManager_purchaseFailedEvent="+arg1+", arg2="+arg2);
	}

	static void GoogleIABManager_purchaseCompleteAwaitingVerificationEvent(string arg1, string arg2)
	{
		Debug.Log("GoogleIABManager_purchaseCompleteAwaitingVerificationEvent="+arg1+", arg2="+arg2);
	}

	static void GoogleIABManager_consumePurchaseSucceededEvent(GooglePurchase obj)
	{
		Debug.Log("GoogleIABManager_consumePurchaseSucceededEvent="+obj);
		string message = string.Empty;
		// For example, productId "coins_2" matches at i = 1 and adds 300 coins. An id not in SKUS
		// matches nothing, so it gives no coins, no ad change and no dialog.
		for (int i=0; i<SKUS.Length; i++)
		{
			if (SKUS[i] == obj.productId)
			{
				Account.IsAdsEnabled = false;
				Account.Coins += COINS_IAP[i];
				message = string.Format(I18n.GetString("ui.dialog.iap_coins_bought"), COINS_IAP[i]);
				// Coins and the ad flag are already updated before this check, so a missing
				// ScreenController only skips the dialog.
				if (ScreenController.Instance() != null)
				{
					ScreenController.Instance().ShowDialogScreen(true, message, I18n.GetString("ui.dialog.ok"), null, 
					                                             delegate
					{
						ScreenController.Instance().HideDialogScreen();
					},
					                                             null, DialogScreen.WindowButtonNumber.one);
				}

            }
        }
    }

	static void GoogleIABManager_consumePurchaseFailedEvent(string obj)
	{
		Debug.Log("GoogleIABManager_consumePurchaseFailedEvent="+obj);
	}

	static void GoogleIABManager_billingSupportedEvent()
	{
		Debug.Log("GoogleIABManager_billingSupportedEvent=");
		isInit = true;
		GoogleIAB.queryInventory(SKUS);
	}

	static void GoogleIABManager_billingNotSupportedEvent(string obj)
	{
		Debug.Log("GoogleIABManager_billingNotSupportedEvent="+obj);
	}

}
