/*
 * Shows one bottom banner and keeps one interstitial ad loaded, replacing it with a fresh request
 * each time it closes and then running the callback passed to ShowInterstitial. InitAds must come
 * first, because ShowInterstitial and IsInterstitialReady use the interstitial it requests.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// AdMob on Game's object: a bottom banner and an interstitial, requested again after each close.
/// </summary>
public class GoogleMobileAdsScript : MonoBehaviour
{
	private const string BANNER_ID = "BANNER_AD_UNIT_ID";
	private const string INTERSTITIAL_ID = "INTERSTITIAL_AD_UNIT_ID";
	
	private BannerView bannerView;
	private InterstitialAd interstitial;
	private Action onClosed;
	
	public bool IsInterstitialReady {
		get { return interstitial != null && interstitial.IsLoaded(); }
	}
	
	public void InitAds(bool smartBanner){
		bannerView = new BannerView(BANNER_ID, smartBanner ? AdSize.SmartBanner : AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
		RequestInterstitial();
	}
	
	public void ShowInterstitial(Action onClosed){
		// HandleAdClosed runs the callback stored here. A later call replaces it, so only the
		// latest caller is notified.
		this.onClosed = onClosed;
		interstitial.Show();
	}
	
	private void RequestInterstitial(){
		interstitial = new InterstitialAd(INTERSTITIAL_ID);
		interstitial.OnAdClosed += HandleAdClosed;
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}
	
	private void HandleAdClosed(object sender, EventArgs args){
		// A new ad is requested before the callback runs, so the callback can already test
		// IsInterstitialReady on the replacement.
		RequestInterstitial();
		if(onClosed != null)
			onClosed();
	}
}
