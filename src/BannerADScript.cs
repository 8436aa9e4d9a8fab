/*
 * Creates a bottom-anchored banner and an interstitial ad through the Google Mobile Ads plugin.
 * RequestBanner and RequestInterstitial each build a new ad object, attach the handlers below to
 * its lifecycle events and start a load with the request from createAdRequest. The hide, show,
 * destroy and ShowInterstitial methods act on whatever the matching field holds, so the matching
 * Request method has to run first. Every handler only prints a message to the Unity console.
 */
using UnityEngine;
using GoogleMobileAds.Api;


public class BannerADScript : MonoBehaviour {
	/// <summary>
	/// Assigned by RequestBanner; each call replaces the reference with a newly created view.
	/// </summary>
	public BannerView bannerView;
	public InterstitialAd interstitial;
	
	private bool bannerRequested = false;
	private bool showBanner = false;
	private bool gotBanner = false;
	
	
	void Start () {
	}	
	
	/// <summary>
	/// Acts on the view from the last RequestBanner call; hiding keeps the ad object, so
	/// unHideBanner can show it again.
	/// </summary>
	public void hideBanner(){
		bannerView.Hide();
	}
	
	public void unHideBanner(){		
		bannerView.Show();
	}
	
	/// <summary>
	/// After Destroy, RequestBanner has to run again before hideBanner or unHideBanner have a live
	/// banner to act on.
	/// </summary>
	public void destroyBanner() {
		bannerView.Destroy();
	}
	
	
	public void RequestBanner() {
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID";
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		
		// The handlers are attached before LoadAd, so the loaded or failed event from this load
		// reaches them.
		bannerView.AdLoaded += HandleAdLoaded;
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		bannerView.AdOpened += HandleAdOpened;
		bannerView.AdClosing += HandleAdClosing;
		bannerView.AdClosed += HandleAdClosed;
		bannerView.AdLeftApplication += HandleAdLeftApplication;
		
		bannerView.LoadAd(createAdRequest());
	}
	
	// Requests an interstital advertisement
	public void RequestInterstitial() {
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID";
		
		// This is an empty interstitial initialization.
		interstitial = new InterstitialAd(adUnitId);
		
		
		
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.AdOpened += HandleInterstitialOpened;
		interstitial.AdClosing += HandleInterstitialClosing;
		interstitial.AdClosed += HandleInterstitialClosed;
		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
		// Load an interstitial with ad request.
		interstitial.LoadAd(createAdRequest());
	}
	
	
	/// <summary>
	/// Builds the request shared by both ad loads. It registers the simulator and one device as
	/// test devices, adds a keyword, gender and birthday, marks the request as not child-directed
	/// and passes a background colour extra.
	/// </summary>
	private AdRequest createAdRequest() {
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
				.AddKeyword("game")
				.SetGender(Gender.Male)
				.SetBirthday(new System.DateTime(1985, 1, 1))
				.TagForChildDirectedTreatment(false)
				.AddExtra("color_bg", "9B30FF")
				.Build();
	}
	
	public void ShowInterstitial() {
		// IsLoaded is false while the load is pending or after it failed; in that case nothing is
		// shown and only a message is printed.
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
		else {
			print("Interstitial is not ready yet.");
		}
	}
	
	public void HandleAdLoaded (object sender, System.EventArgs args) {
		print("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args) {
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}
	
	public void HandleAdOpened (object sender, System.EventArgs args) {
		print("HandleAdOpened event received");
	}
	
	void HandleAdClosing (object sender, System.EventArgs args) {
		print("HandleAdClosing event received");
	}
	
	public void HandleAdClosed (object sender, System.EventArgs args) {
		print("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication (object sender, System.EventArgs args) {
		print("HandleAdLeftApplication event received");
	}
	
	
	
	// Methods to interstitials   =----------------------------------------------------------------------=
	
	
	public void HandleInterstitialLoaded (object sender, System.EventArgs args) {
		print("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args) {
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}
	
	public void HandleInterstitialOpened (object sender, System.EventArgs args) {
		print("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing (object sender, System.EventArgs args) {
		print("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed (object sender, System.EventArgs args) {
		print("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication (object sender, System.EventArgs args) {
		print("HandleInterstitialLeftApplication event received");
	}
}
