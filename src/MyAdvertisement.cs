using GoogleMobileAds.Api;

/// <summary>
/// The full-screen (interstitial) ad shown between scenes.
/// </summary>
public class MyAdvertisement
{
	static InterstitialAd interstitial;

	/// <summary>
	/// Shows the loaded ad and requests the next; an ad that is missing or failed to load is
	/// requested first.
	/// </summary>
	public static void ShowFullNormal ()
	{
		if (interstitial == null || !interstitial.IsLoaded ()) {
			RequestFull ();
		}
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			RequestFull ();
		}
	}

	static void RequestFull ()
	{
		string adUnitId = "ca-app-pub-0000000000000000/0000000000";

		interstitial = new InterstitialAd (adUnitId);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}
}
