// Stand-in for the Prime31 plug-ins: AdMob, Google Play billing (GoogleIAB) and the native share
// of Etcetera. No ad, billing or share service: each logs what a player would see, and billing
// answers unpaid. Only a test's own call to GoogleIABManager.purchaseSucceeded delivers a purchase.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { TopCenter }

namespace Prime31
{
	public static class AdMobAndroid
	{
		static bool interstitialLoaded;

		/// <summary>
		/// The interstitial counts as loaded at once, unlike AdMob, which loads it over the network
		/// and may fail.
		/// </summary>
		public static void requestInterstital(string adUnitId) { interstitialLoaded = true; Debug.Log("AdMob: interstitial requested for " + adUnitId); }
		public static bool isInterstitalReady() { return interstitialLoaded; }
		public static void displayInterstital() { interstitialLoaded = false; Debug.Log("AdMob: interstitial shown"); }
		public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement) { Debug.Log("AdMob: " + type + " banner at " + placement); }
		public static void hideBanner(bool hide) { Debug.Log(hide ? "AdMob: banner hidden" : "AdMob: banner shown"); }
	}

	public class GooglePurchase
	{
		public string productId;
		public override string ToString() { return productId; }
	}

	public class GoogleSkuInfo { }

	public static class GoogleIAB
	{
		/// <summary>
		/// Billing is reported as supported at once, inside init, where the plug-in answers later
		/// through its event.
		/// </summary>
		public static void init(string publicKey) { GoogleIABManager.billingSupported(); }

		public static void queryInventory(string[] skus)
		{
			GoogleIABManager.queryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
		}

		public static void purchaseProduct(string sku)
		{
			// Every purchase fails here with response 1, where the plug-in would open the store's
			// purchase flow.
			GoogleIABManager.purchaseFailed("no payment for " + sku, 1);
		}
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

		public static void billingSupported() { billingSupportedEvent?.Invoke(); }
		public static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
		public static void purchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
		public static void purchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
	}

	public static class Utils
	{
		public static void logObject(object o) { Debug.Log(o); }
	}

	public static class EtceteraAndroid
	{
		public static void shareWithNativeShareIntent(string text, string subject, string chooserText, string imagePath)
		{
			Debug.Log("Share: " + text + " with " + imagePath);
		}
	}
}
