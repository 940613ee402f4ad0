// Stand-ins for the outside services behind the game's wrappers (AdsManager, UnityAdsHelper,
// GAManager, StoreManager): an ad network, analytics and billing. Each tells the host what it does.
// Billing answers every purchase as not paid; only a test's own call may set BillingService.TestPaid.
using System;
using UnityEngine;

namespace GameServices
{
	public enum AdResult { Finished, Skipped }

	public static class AdNetwork
	{
		// What every rewarded video ends with; a test may set another result (and set it back).
		public static AdResult Result = AdResult.Finished;

		public static void ShowRewardedVideo(string zone, Action<AdResult> onResult)
		{
			AdResult result = Result;
			EngineHost.Report("ad: rewarded video " + zone + " -> " + result);
			if (onResult != null) onResult(result);
		}

		public static void ShowInterstitial() { EngineHost.Report("ad: interstitial"); }

		public static void RequestAd() { EngineHost.Report("ad: request"); }

		public static void ShowMoreGames() { EngineHost.Report("ad: more games"); }
	}

	public static class AnalyticsService
	{
		public static void LogDesignEvent(string eventName) { EngineHost.Report("analytics: " + eventName); }
	}

	public static class BillingService
	{
		// Set only by a test of its own: while true, purchases are answered as paid. Nothing else sets it.
		public static bool TestPaid;

		public static void Purchase(string productId, Action<string, bool> onResult)
		{
			bool paid = TestPaid;
			EngineHost.Report("billing: purchase " + productId + " -> " + (paid ? "paid" : "not paid"));
			if (onResult != null) onResult(productId, paid);
		}

		public static void Restore() { EngineHost.Report("billing: restore -> nothing"); }
	}
}
