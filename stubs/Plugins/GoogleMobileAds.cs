// Stand-in for the Google Mobile Ads SDK: an interstitial that loads on the next frame and is only logged when shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd
	{
		string adUnitId;
		public event EventHandler<EventArgs> AdLoaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
			Debug.Log("AdMob interstitial created " + adUnitId);
		}

		public void LoadAd(AdRequest request)
		{
			Host.NextFrame(() => { if (AdLoaded != null) AdLoaded(this, EventArgs.Empty); });
		}

		public void Show() { Debug.Log("AdMob interstitial shown " + adUnitId); }
	}
}
