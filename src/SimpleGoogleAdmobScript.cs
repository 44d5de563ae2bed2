/*
 * Wraps one Google Mobile Ads banner and one interstitial. Awake builds both, subscribes logging
 * handlers to their events, and starts loading each with the same test-device request. Other
 * components show or hide the banner and show the interstitial once it has loaded. When an
 * interstitial closes, the adCompleted event is raised. Reloading after a close is left to
 * LoadInterstitial.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class SimpleGoogleAdmobScript : MonoBehaviour {

	public BannerView bannerView;
	public InterstitialAd interstitial; 
	public string Banner_Id = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	public string Interstitial_Id = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
	// delegate to pass method forward
	public delegate void OnAdCompletion(object source, EventArgs args);

	// create an event for the method 
	public event OnAdCompletion adCompleted;

	// called on completion
	protected virtual void AdCompleted(){
		// The null check skips raising the event when nobody has subscribed, since invoking a null
		// event throws.
		if(adCompleted != null){
			adCompleted(this, EventArgs.Empty);
		}
	}


	private bool checkIntLoaded = true;

	// Use this for initialization
	void Awake () {

		checkIntLoaded = true;
		// Creating both ads in Awake makes them ready before the Start methods of objects active
		// at scene load run.
		CreateBanner();
		CreateInterstitial();
	
	}

	void Start(){

	}
	public void ShowBanner(){
		// Show and Hide do nothing until CreateBanner has assigned bannerView.
		if(bannerView != null){
			bannerView.Show();
		}
	}

	public void HideBanner(){
		if(bannerView != null){
			bannerView.Hide();
		}
	}
	
	private void CreateBanner()
	{
		// Create a smart banner at the bottom of the screen.
		bannerView = new BannerView(Banner_Id, AdSize.SmartBanner, AdPosition.Bottom);
		
		// Register for ad events.
		bannerView.AdLoaded += HandleAdLoaded;
		// Each banner handler only prints its event; a failed load logs its message and nothing
		// more.
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		bannerView.AdOpened += HandleAdOpened;
		bannerView.AdClosing += HandleAdClosing;
		bannerView.AdClosed += HandleAdClosed;
		bannerView.AdLeftApplication += HandleAdLeftApplication;
		
		// Load a banner ad.
		bannerView.LoadAd(createAdRequest());
	}
	
	public void CreateInterstitial()
	{
			// Create an interstitial.
			interstitial = new InterstitialAd(Interstitial_Id);


			// Register for ad events.
			interstitial.AdLoaded += HandleInterstitialLoaded;
			interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
			interstitial.AdOpened += HandleInterstitialOpened;
			interstitial.AdClosing += HandleInterstitialClosing;
			interstitial.AdClosed += HandleInterstitialClosed;
			interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
			
			// Load an interstitial ad.
			interstitial.LoadAd(createAdRequest());
	}
	
	public bool IsInterstitialLoaded(){
		if(interstitial.IsLoaded()){
			return true;
		}
		else {
			return false;
		}
	}

	/// <summary>
	/// Requests a fresh ad into the existing interstitial instance, e.g. after one closes, keeping
	/// the handlers already subscribed.
	/// </summary>
	public void LoadInterstitial(){
		interstitial.LoadAd(createAdRequest());
	}

	private AdRequest createAdRequest()
	{
		// Every load uses this builder, with the simulator registered as a test device.
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice(string.Empty)
			.Build();
	}

	public void ShowInterstitial(){
		// Does nothing when no ad is loaded yet, so callers can call it without checking
		// IsInterstitialLoaded first.
		if (interstitial.IsLoaded()) {

			interstitial.Show();
		}
	}

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("HandleAdOpened event received");
	}

	void HandleAdClosing(object sender, EventArgs args)
	{
		print("HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print("HandleInterstitialClosed event received");
		// The only place adCompleted is raised, so subscribers learn that a shown interstitial has
		// been dismissed.
		AdCompleted();
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}

	
}
