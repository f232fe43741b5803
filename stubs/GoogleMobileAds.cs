// Stand-in for the banner ad plug-in: no ad is fetched or drawn; the banner keeps whether it is shown.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class BannerView
	{
		public bool shown;

		public BannerView (string adUnitId, AdSize size, AdPosition position) { }

		public void LoadAd (AdRequest request) { }

		public void Show () {
			if (!shown) Console.WriteLine ("[banner] shown");
			shown = true;
		}

		public void Hide () {
			if (shown) Console.WriteLine ("[banner] hidden");
			shown = false;
		}

		public void Destroy () {
			Console.WriteLine ("[banner] destroyed");
		}
	}
}
