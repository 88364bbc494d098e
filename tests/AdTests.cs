/*
 * These tests check the game's advertising flow from start to finish. Each one starts the game,
 * issues player commands through Tap and advances the clock with Host.Run. It then reads the ad
 * managers' state and the lines written to Host.log, which Logged matches as substrings.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class AdTests : GameTest
{
	[Fact]
	public void AdsAreSetUpAndShownInTheMenuAndOnPlay()
	{
		StartGame();
		AdsManager ads = AdsManager.SharedObject();
		Assert.False(ads.testMode || ads.logger);
		Assert.True(ads.showBannerAtTop && ads.initialized);
		Assert.Equal("YOUR_ADMOB_INTERSTITIAL_ID", ads.admobIntertitialID);
		Assert.True(Logged("StartApp interstitial shown") && Logged("Banner shown at top"));
		Assert.True(AdMobCustom.instance.admobInsterstitialLoaded);
		AdMobCustom.instance.LoadAdmobIntertitialAd();
		// A load while an interstitial is already loaded must not create a second one, so exactly
		// one creation line is logged.
		Assert.Single(Host.log.FindAll(line => line.StartsWith("AdMob interstitial created")));
		Tap("MenuStartButton_Click");
		Assert.True(Logged("AdMob interstitial hidden"));
		Tap("selectLevel", "1");
		Tap("MapPlay_click");
		Assert.True(Logged("AdMob interstitial shown"));
		Assert.False(AdMobCustom.instance.admobInsterstitialLoaded);
		Host.Run(0.3f);
		Tap("Skip");
		Tap("Pause");
		Tap("GotoMenu", "false");
		Host.Run(1.5f);
		Assert.True(Logged("ShowAllMenuAds"));
		Tap("selectLevel", "1");
		// Clearing the log first means the checks below see only what this second play logged, not
		// the earlier AdMob showing.
		Host.log.Clear();
		Tap("MapPlay_click");
		Assert.True(Logged("StartApp interstitial shown"));
		Assert.False(Logged("AdMob interstitial shown"));
	}

	[Fact]
	public void RemoveAdsKeepsTheMenuInterstitialAway()
	{
		PlayerPrefs.SetInt("RemoveAds", 1);
		Play(1);
		Tap("Skip");
		Tap("Pause");
		Tap("GotoMenu", "true");
		Host.Run(1.5f);
		Assert.False(Find("RemovesAds_Click").GetComponent<Button>().interactable);
		Assert.True(Logged("wait ShowAllMenuAds"));
		// This is checked as an exact line, because Logged matches substrings and would also find
		// the wait line.
		Assert.False(Host.log.Exists(line => line == "ShowAllMenuAds"));
	}

	[Fact]
	public void WatchedVideoRevivesThePlayerAfterACountdown()
	{
		FPSPlayer player = PlaySafely(2);
		player.ApplyDamage(150);
		Assert.Equal(0, player.hitPoints);
		// 150 damage leaves hit points at 0 without death; the video is offered instead, with the
		// game paused at time scale 0.
		Assert.False(player.dead);
		Assert.True(Shown("VideoDialog"));
		Assert.Equal(0, Time.timeScale);
		Tap("WatchVideo");
		Assert.Equal("Please wait checking video availability...", LevelControl.instance.videoDialogStatusText.text);
		Assert.False(Shown("VideoDialog"));
		Assert.Equal(100, player.hitPoints);
		Assert.Equal(GameStatus.Delay, LevelControl.instance.gameStatus);
		Assert.True(LevelControl.instance.locked);
		Assert.Equal("Resuming after 4 seconds", Find("DelayStatus").GetComponent<Text>().text);
		// The countdown starts at 4 seconds. After 2.1 s it reads 2, and by 4.6 s in all, play has
		// resumed.
		Host.Run(2.1f);
		Assert.Equal("Resuming after 2 seconds", Find("DelayStatus").GetComponent<Text>().text);
		Host.Run(2.5f);
		Assert.Equal(GameStatus.Resume, LevelControl.instance.gameStatus);
		Assert.False(LevelControl.instance.locked || Shown("DelayStatus"));
	}

	[Fact]
	public void SkippedVideoFailsTheMission()
	{
		FPSPlayer player = PlaySafely(2);
		Advertisement.result = ShowResult.Skipped;
		player.ApplyDamage(150);
		Tap("WatchVideo");
		Assert.False(Shown("VideoDialog"));
		Assert.True(player.dead && VideoAd.instance.videoRequested);
		Assert.Equal(GameStatus.Failed, LevelControl.instance.gameStatus);
	}

	[Fact]
	public void AppTrackerVideoRecachesAfterAFailureAndIsOfferedOnceAMission()
	{
		// This makes one AppTracker caching attempt fail, so caching is logged twice before the
		// video is cached.
		AppTrackerAndroid.failures = 1;
		FPSPlayer player = PlaySafely(2);
		VideoAd ad = VideoAd.instance;
		Assert.True(ad.cached);
		Assert.Equal(2, Host.log.FindAll(line => line == "AppTracker caching video").Count);
		player.ApplyDamage(150);
		ad.ShowVideo();
		Host.Run(0.1f);
		Assert.True(ad.loaded);
		Assert.Equal(100, player.hitPoints);
		Assert.Equal(3, PlayerPrefs.GetInt("DoneWatching"));
		Host.Run(5);
		Tap("Pause");
		Tap("Restart");
		Host.Run(0.2f);
		// After a restart within the mission, the video is not offered again, so the next fatal
		// hit fails the mission at once.
		Assert.False(VideoAd.instance.show);
		InputControl.instance.GetComponent<FPSPlayer>().ApplyDamage(150);
		Assert.Equal(GameStatus.Failed, LevelControl.instance.gameStatus);
		LevelControl.instance.locked = false;
		Tap("GotoMenu", "true");
		Host.Run(0.2f);
		Assert.False(PlayerPrefs.HasKey("DoneWatching"));
	}
}
