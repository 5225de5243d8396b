// Stand-in for the game's native iOS plugins (analytics, the ad banner, ChartBoost interstitials and
// the App Store), which ExternalFunctions calls on the device. Each call is recorded and printed. The
// store answers unpaid: a purchase completes only when a test itself calls CompletePurchase.
using System.Collections.Generic;
using UnityEngine;

public static class NativePlugins
{
	public static readonly List<string> calls = new List<string>();
	static string askedPurchase;

	static void Record(string call)
	{
		calls.Add(call);
		Debug.Log("native: " + call);
	}

	public static void InitConfig() { Record("InitConfig"); }

	public static void TrackTimedEvent(string eventName, bool begin) { Record((begin ? "begin" : "end") + " timed event " + eventName); }

	public static void ShowAds(int position) { Record("ShowAds " + position); }

	public static void HideAds() { Record("HideAds"); }

	public static void ShowChartBoost() { Record("ShowChartBoost"); }

	public static void BuyItem(string productId)
	{
		askedPurchase = productId;
		Record("BuyItem " + productId + ": not paid");
	}

	/// <summary>For a test's own call only: the store completes the purchase last asked for and, as
	/// the native callback does, sends OnPurchasedNotifiction(productId) to the scene's objects.</summary>
	public static void CompletePurchase()
	{
		if (askedPurchase == null) return;
		string productId = askedPurchase;
		askedPurchase = null;
		foreach (GameObject g in Host.SceneObjects()) g.SendMessage("OnPurchasedNotifiction", productId);
	}
}
