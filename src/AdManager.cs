using StartApp;

/// <summary>
/// Shows and hides the banner, and shows an interstitial every GameData.InterstitFreq ad events.
/// </summary>
public class AdManager {

	public static int interCounter = 0;

	public static void hideBanner () {
		MoPubAndroid.hideBanner (true);
	}

	public static void showBanner () {
		MoPubAndroid.hideBanner (false);
	}

	public static void adEvent (int mode) {
		interCounter++;
		if (interCounter >= GameData.InterstitFreq) {
			StartAppWrapper.showAd ();
			interCounter = 0;
		}
	}
}
