/*
 * Configures the shared AdsManager once when the scene starts. It turns off test mode and logging,
 * puts banners at the top and sets each network's IDs, then calls Initialize last so every setting
 * is already in place.
 */
using UnityEngine;

public class Ads : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AdsManager myManager = AdsManager.SharedObject(); 
		myManager.DisableTestMode();
		myManager.DisableLogger();
		myManager.showBannerAtTop = true;

		/*Admob*/
		myManager.admobBannerID = "YOUR_ADMOB_BANNER_ID";
		myManager.admobIntertitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
		/*StartApp*/
		myManager.StartAppID = "YOUR_STARTAPP_APP_ID";
		myManager.StartAppDeveloperID = "YOUR_STARTAPP_DEVELOPER_ID";
		/*Unity Ads*/
		myManager.UnityAdsId = "YOUR_UNITY_ADS_GAME_ID";
		myManager.HeyzapPublisherID = null;
		myManager.Initialize ();
	}
}
