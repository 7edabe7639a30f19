/*
 * Registers three product SKUs and two listeners with the purchase manager, then loads the store;
 * init must be called for any of this to happen. When billing setup succeeds, product details are
 * requested. A successful purchase resumes play: it clears the stop and out-of-bullet flags on
 * PacmanScript, adds sodan, resets playerMove and timeScale, and collapses the GameOver object.
 */
using UnityEngine;
using System.Collections.Generic;
using UnionAssets.FLE;

public class InAppScript : MonoBehaviour {
	
	private static Dictionary<string, int> purchasedItems;


	/* Please replace this key with your own*/
	public const string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	
	/// <summary>
	/// SKU strings; onPurchase switches on these exact values.
	/// </summary>
	public const string do099 = "099";
    public const string do199 = "199";
    public const string do299 = "299";

    public static void init() {
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct (do099); 
        SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(do199);
        SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(do299);

		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener ("on_product_purchased", onPurchase);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener ("on_billing_setup_finished", onBillingConnected);

		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore (publicKey);
	}
	
	
	private static void onPurchase(CEvent e) {

		BillingResult result = e.data as BillingResult;
		// Only successful results change game state; an unknown SKU falls through the switch with
		// no effect.
		if(result.isSuccess) {
			switch(result.purchase.SKU)
			{
			case do099:
				PacmanScript.isStopMove = false;
				PacmanScript.isOutBullet = false;
				// Grants 10, 25 or 45 sodan for 099, 199 and 299; the other resets are identical
				// across the three cases.
				PacmanScript.sodan += 10;
				PacmanScript.playerMove = 0.1f;
				PacmanScript.isShowOutBullet = false;
				Time.timeScale = 1.5f;
				// A zero y scale hides the GameOver object without deactivating it.
				GameObject.Find ("GameOver").transform.localScale = new Vector3 (1, 0, 1);
				break;
			case do199:
				PacmanScript.isStopMove = false;
				PacmanScript.isOutBullet = false;
				PacmanScript.sodan += 25;
				PacmanScript.playerMove = 0.1f;
				PacmanScript.isShowOutBullet = false;
				Time.timeScale = 1.5f;
				GameObject.Find ("GameOver").transform.localScale = new Vector3 (1, 0, 1);
				break;
			case do299:
				PacmanScript.isStopMove = false;
				PacmanScript.isOutBullet = false;
				PacmanScript.sodan += 45;
				PacmanScript.playerMove = 0.1f;
				PacmanScript.isShowOutBullet = false;
				Time.timeScale = 1.5f;
				GameObject.Find ("GameOver").transform.localScale = new Vector3 (1, 0, 1);
				break;
			}

		}
	}
	
	
	private static void onBillingConnected(CEvent e) {
		BillingResult result = e.data as BillingResult;
		// Removing itself makes the setup handler run at most once per init.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener("on_billing_setup_finished", onBillingConnected);
		if(result.isSuccess) {
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails ();
		}
	}
	
}
