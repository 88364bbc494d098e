/*
 * Keeps one persistent AdMob interstitial. Start loads it, and ShowIntertitial either shows an ad
 * that is already loaded or records a pending request, which the AdLoaded handler fulfils once
 * loading finishes. Both paths require AdsManager's showAdmobInsterstitial flag.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobCustom : MonoBehaviour {

	InterstitialAd admobInterstitials;
	bool showAdmobInsterstitial;
	public bool admobInsterstitialLoaded;
	bool admobInsterstitialLoading;
	public static AdMobCustom instance;
	string admobIntertitialIDs  = "YOUR_ADMOB_INTERSTITIAL_ID";

	void Awake(){
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	void Start () {
		LoadAdmobIntertitialAd ();
	}
	
	public void LoadAdmobIntertitialAd(){
		
		// Once a load has started, further calls return here without making a new request.
		if (admobInsterstitialLoading)
			return;
		
		admobInsterstitialLoading = true;
		admobInterstitials = new InterstitialAd(admobIntertitialIDs);
		AdRequest request = new AdRequest.Builder ().Build ();
		admobInterstitials.LoadAd (request);
		admobInterstitials.AdLoaded += delegate {
			if(showAdmobInsterstitial && AdsManager.SharedObject().showAdmobInsterstitial){
				showAdmobInsterstitial = false;
				admobInsterstitialLoaded = false;
				admobInterstitials.Show ();
			}else{
				admobInsterstitialLoaded = true;
			}
		};
	}
		
	public void ShowIntertitial(){
		if(AdsManager.SharedObject().showAdmobInsterstitial){
			if(admobInsterstitialLoaded){
				showAdmobInsterstitial = false;
				admobInsterstitialLoaded = false;
				admobInterstitials.Show();
			}else{
				// The ad is not loaded yet, so remember the request; the AdLoaded handler will
				// then show the ad instead of only marking it loaded.
				showAdmobInsterstitial = true;
			}
		}
	}
}
