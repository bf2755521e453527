/// <summary>
/// Holds one banner, one interstitial and one ad request in static fields, so every caller shares
/// the same ads. LoadAds has to run before ShowAd, because ShowAd calls the interstitial directly.
/// LoadAds destroys any earlier banner and creates a new bottom banner. It then builds one request
/// with test devices and uses it to load both ads. ShowAd shows a loaded interstitial and then
/// loads the next one with the same request.
/// </summary>
public static class Ads
{
	static GoogleMobileAds.Api.InterstitialAd interstitial;
	static GoogleMobileAds.Api.AdRequest request;
	static GoogleMobileAds.Api.BannerView banner;
	public static void LoadAds()
	{
		if (banner != null)
			banner.Destroy ();
		banner = new GoogleMobileAds.Api.BannerView ("YOUR_BANNER_AD_UNIT_ID", GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);
		request = new GoogleMobileAds.Api.AdRequest.Builder().AddTestDevice("SIMULATOR").AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
		banner.LoadAd(request);
		interstitial = new GoogleMobileAds.Api.InterstitialAd ("YOUR_INTERSTITIAL_AD_UNIT_ID");
		interstitial.LoadAd (request);
	}

	public static void ShowAd()
	{
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			interstitial.LoadAd (request);
		} else {
			// When nothing is loaded, the interstitial is dropped and LoadAds rebuilds it, which
			// also replaces the banner.
			interstitial.Destroy ();
			LoadAds ();
		}
	}
	public static bool useUnity = true;
	public static bool useAdColony = true;
	public static bool useVungle = true;
	public static string Unity_AppId = "YOUR_UNITY_GAME_ID";
	public static string Unity_AdId = "rewardedVideo";
	public static string AdColony_AppId = "YOUR_ADCOLONY_APP_ID";
	public static string AdColony_ZoneId = "YOUR_ADCOLONY_ZONE_ID";
	public static string Vungle_AppId = "YOUR_VUNGLE_APP_ID";
}
