// Stand-in for the AdsManager ad mediation plugin: keeps its settings and logs each ad it would show or hide.
using UnityEngine;

/// <summary>
/// A lazily made shared instance holds ad settings; its show and hide calls only log.
/// </summary>
public class AdsManager
{
	internal static AdsManager shared;
	public bool showBannerAtTop, showAdmobInsterstitial = true, testMode = true, logger = true, initialized;
	public string admobBannerID, admobIntertitialID, StartAppID, StartAppDeveloperID, UnityAdsId, HeyzapPublisherID;

	public static AdsManager SharedObject() { return shared ?? (shared = new AdsManager()); }

	public void Initialize()
	{
		initialized = true;
		Debug.Log("AdsManager initialized: AdMob " + admobIntertitialID + ", StartApp " + StartAppID + ", Unity Ads " + UnityAdsId);
	}

	public void DisableTestMode() { testMode = false; }
	public void DisableLogger() { logger = false; }
	public void ShowStartAppInterstitial() { Debug.Log("StartApp interstitial shown"); }
	public void ShowBanner() { Debug.Log("Banner shown " + (showBannerAtTop ? "at top" : "at bottom")); }
	public void HideAdmobInterstitial() { Debug.Log("AdMob interstitial hidden"); }
}
