// Stand-in for the two interstitial and banner ad plug-ins: no ad is fetched or shown; what they were asked is kept and printed.
using System;

public static class MoPubAndroid
{
	public static bool bannerHidden;

	public static void hideBanner (bool shouldHide) {
		Console.WriteLine ("[mopub banner] " + (shouldHide ? "hidden" : "shown"));
		bannerHidden = shouldHide;
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static int interstitialsShown;

		public static void loadAd () { }

		public static void showAd () {
			Console.WriteLine ("[interstitial]");
			interstitialsShown++;
		}

		/// <summary>No ad is shown on the back key, so the answer is always false.</summary>
		public static bool onBackPressed (string gameObjectName) { return false; }
	}
}
