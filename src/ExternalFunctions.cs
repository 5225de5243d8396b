using UnityEngine;

/// <summary>
/// The game's calls into its native iOS plugins: analytics, the ad banner, ChartBoost and the App
/// Store.
/// </summary>
public class ExternalFunctions {
		// The app's bundle identifier; a store product id is this, a dot and the item name.
		public static string bundleIdentifier = "com.example.game";
		
		public static void InitConfig () {
				NativePlugins.InitConfig();
		}
		
		// true begins a timed event, false ends it.
		public static void TrackTimedEvent (string eventName, bool isBegin) {
				NativePlugins.TrackTimedEvent(eventName, isBegin);
		}
		
		public static void ShowAds (int position) {
				NativePlugins.ShowAds(position);
		}
		
		public static void HideAds () {
				NativePlugins.HideAds();
		}
		
		public static void ShowChartBoost () {
				NativePlugins.ShowChartBoost();
		}
		
		// The store answers later through OnPurchasedNotifiction.
		public static void BuyItem (string productId) {
				NativePlugins.BuyItem(productId);
		}
		
		public static string getFullName (string item) {
				return bundleIdentifier + "." + item;
		}
}
