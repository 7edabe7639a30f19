// Stand-in for the Android Native plug-in and the services behind it (analytics, native dialogs,
// ads, billing), which are not rebuilt: written from its callers, it prints what the device would
// show and keeps what a test reads.
using System;
using System.Collections.Generic;
using UnionAssets.FLE;
using UnityEngine;

/// <summary>
/// One instance, made at first use and kept for the life of the process.
/// </summary>
public class SA_Singleton<T> : EventDispatcher where T : class, new() {
	static T made;

	public static T instance {
		get { return made ?? (made = new T()); }
	}
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics> {
	string trackerId;

	public void StartTracking() {
	}
	public void SetTrackerID(string id) {
		trackerId = id;
	}
	public void SendView(string view) {
		Console.WriteLine("[analytics " + trackerId + "] view: " + view);
	}
}

/// <summary>
/// A native dialog: printed, and the last one shown kept.
/// </summary>
public class AndroidMessage {
	public static string lastShown;

	public static void Create(string title, string message) {
		lastShown = title + " / " + message;
		Console.WriteLine("[dialog] " + lastShown);
	}
}

public class AndroidRateUsPopUp {
	public static void Create(string title, string message, string url) {
		AndroidMessage.Create(title, message);
	}
}

public enum GADBannerSize { SMART_BANNER }

public class GoogleMobileAdBanner {
	public readonly int id;
	public bool ShowOnLoad = true;
	public bool IsShown;

	public GoogleMobileAdBanner(int id) {
		this.id = id;
	}
	public void Show() {
		IsShown = true;
		Console.WriteLine("[ads] banner " + id + " shown");
	}
	public void Hide() {
		IsShown = false;
	}
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController> {
	public int interstitialsShown;
	int banners;

	public void Init(string unitId) {
	}
	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) {
		return new GoogleMobileAdBanner(++banners);
	}
	public void DestroyBanner(int id) {
	}
	public void SetInterstisialsUnitID(string unitId) {
	}
	public void StartInterstitialAd() {
	}
	public void LoadInterstitialAd() {
	}
	public void ShowInterstitialAd() {
		interstitialsShown++;
		Console.WriteLine("[ads] full-screen ad " + interstitialsShown);
	}
}

public class GooglePurchase {
	public string SKU;
}

public class BillingResult {
	public bool isSuccess;
	public GooglePurchase purchase;
}

/// <summary>
/// The store answers unpaid: only a test's own call sets paid.
/// </summary>
public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager> {
	public bool paid;
	readonly List<string> products = new List<string>();

	public void addProduct(string sku) {
		if (!products.Contains(sku)) {
			products.Add(sku);
		}
	}
	public void loadStore(string publicKey) {
		dispatch("on_billing_setup_finished", new BillingResult { isSuccess = true });
	}
	public void retrieveProducDetails() {
	}
	public void purchase(string sku) {
		bool success = paid && products.Contains(sku);
		Console.WriteLine("[billing] " + sku + (success ? " paid" : " not paid"));
		dispatch("on_product_purchased", new BillingResult { isSuccess = success, purchase = new GooglePurchase { SKU = sku } });
	}
}
