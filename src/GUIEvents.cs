/*
 * Acts as the receiver for UI button callbacks. Most handlers play a click sound and forward to
 * LevelControl, MenuGUIManager, PlayerProfile or the ad components. The rewarded-video flow runs
 * WatchVideo, then a coroutine that polls the ad state, then either WatchVideoCompleted, which
 * refills health and counts down before resuming, or WatchVideoCanceled, which kills the player.
 * Start publishes the static instance and applies the shared far clip distance to the listed
 * cameras.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GUIEvents : MonoBehaviour {
	public static GUIEvents instance;
	public Camera[] cams;
	public bool place = false;

	/// <summary>
	/// Far clip distance that EnableCameras copies onto every entry in cams.
	/// </summary>
	public float farClipPlane = 750;
	void Start()
	{
		instance = this;
		EnableCameras();
	}
	
	public void Pause()
	{
		PlaySound.Click.PlayButtonSound();
		LevelControl.instance.GameStatusChange(GameStatus.Pause);
	}
	public void EnableCameras()
	{
		// A null array is skipped, but a null entry inside it is not.
		if(cams != null)
		foreach(Camera cam in cams)
		{
			cam.farClipPlane = farClipPlane;
		}
	}
	
	public void Skip()
	{
		// The scene is started before the stand-up animation is skipped.
		StartScenceManager.instance.StartNow();
		LevelRestartManager.instance.SkipStandupAnim();
	}
	bool isPaused;
	public void Resume()
	{
		PlaySound.Click.PlayButtonSound();
		LevelControl.instance.GameStatusChange(GameStatus.Resume);
	}
	public void Restart()
	{
		PlaySound.Click.PlayButtonSound();
		// Only the scene at build index 2 gets the "SkipDemo" preference written before the
		// restart.
		if(Application.loadedLevel == 2)
		{
			
			PlayerPrefs.SetString("SkipDemo","Skip");
		}
		PlayerPrefs.SetString("GameStatus","Restarting");
		// The lock is cleared just for the Restart status change and set again right after it. The
		// player's dead flag is reset before that change is issued.
		LevelControl.instance.locked = false;
		
		InputControl.instance.gameObject.GetComponent<FPSPlayer>().dead = false;
		LevelControl.instance.GameStatusChange(GameStatus.Restart);
		LevelControl.instance.locked = true;
	}
	public void GotoMenu(bool menu)
	{
		PlaySound.Click.PlayButtonSound();
		LevelControl.instance.MenuButton_Click(menu);
	}
	
	public void ShowMap(bool show)
	{
		PlaySound.Click.PlayButtonSound();
		// The static map flag is set before LevelControl handles the click.
		IndicatorDistance.isShowingMap =show;
		LevelControl.instance.MapButton_Click(show);	
	}
	
	public void ClimbNow()
	{
		CameraClimber.climbNow = true;
	}
	
	public void BuyCash()
	{
		
	}
	public void PurchaseBundle()
	{
		
	}
	public void SilencerStatusToggle()
	{
		// GUIUpdatePlayMode forces this property back to false while barrelBullets is zero or
		// less, so the toggle has no lasting effect without barrel bullets.
		PlayerProfile.instance.BarrelBulletsStatusProp = !PlayerProfile.instance.BarrelBulletsStatusProp;
	}
	public void WatchVideoDialog()
	{
		LevelControl.instance.VideoDialog(true);
	}
	public void WatchVideo()
	{
		bool video = true;

		// In the Windows editor, the reward is granted at once and no ad is played.
		if(Application.platform == RuntimePlatform.WindowsEditor)
		   WatchVideoCompleted();
		else if(video)
		{
			VideoAd.instance.PlayUnityVideoAd();
			StartCoroutine(CheckVideoStatus());
		}
		else
		{
			VideoAd.instance.ShowVideo();
			StartCoroutine(CheckAppTrackerVideoStatus());

		}
	}

	/// <summary>
	/// Polls the ad state about once per frame, because WaitForSeconds(0) yields roughly one frame.
	/// count starts at 100, so from the 170th pass (count 270) the "not available" text replaces
	/// the wait text whenever the ad is not ready. On the 200th pass (count 300) the loop always
	/// exits. It calls WatchVideoCanceled only if the ad is still not shown, cached, loaded and
	/// watched.
	/// </summary>
	IEnumerator CheckAppTrackerVideoStatus()
	{
		int count = 100;
		while(true)
		{
			count++;
			LevelControl.instance.videoDialogStatusText.text = "Please wait checking video availability...";
			if(count >= 270)
			{
				if(VideoAd.instance.show)
				{
					if(!VideoAd.instance.cached || !VideoAd.instance.loaded || !VideoAd.instance.watched)
					{
						LevelControl.instance.videoDialogStatusText.text = "Sorry, video is not available!";
					}
				}
				else
				{
					LevelControl.instance.videoDialogStatusText.text = "Sorry, video is not available!";
				}
			}
			if(count >= 300)
			{
				if(VideoAd.instance.show)
				{
					if(!VideoAd.instance.cached || !VideoAd.instance.loaded || !VideoAd.instance.watched)
					{
						LevelControl.instance.videoDialogStatusText.text = "Sorry, video is not available!";
						WatchVideoCanceled();
					}
				}
				else
				{
					LevelControl.instance.videoDialogStatusText.text = "Sorry, video is not available!";
					WatchVideoCanceled();
				}
				break;
			}
			// The wait text is rewritten at the top of every pass, so the failure text set below
			// lasts only for the rest of that pass.
			yield return new WaitForSeconds(0f);
		}
	}
	IEnumerator CheckVideoStatus()
	{
		LevelControl.instance.videoDialogStatusText.text = "Please wait checking video availability...";
		yield return new WaitForSeconds(0f);

	}
	/// <summary>
	/// Restores hit points to the maximum, holds the game in Delay status with the lock on, and
	/// leaves resuming to AddDelay. The coroutine is started by name, so it can also be stopped by
	/// name.
	/// </summary>
	public void WatchVideoCompleted()
	{
		LevelControl.instance.VideoDialog(false);
		FPSPlayer fps = InputControl.instance.gameObject.GetComponent<FPSPlayer>();
		fps.hitPoints = fps.maximumHitPoints;
		LevelControl.instance.GameStatusChange(GameStatus.Delay);
		LevelControl.instance.locked = true;
		StartCoroutine("AddDelay");
	}
	/// <summary>
	/// Counts down on delayStatusText, checking every 0.5 s; displayTime is the ceiling of elapsed
	/// seconds. Trace: at 0 s it shows 4, at 0.5 s it still shows 4, and at 1 s it shows 3. The
	/// loop ends once elapsed time passes 3 s and the ceiling reaches 4.
	/// </summary>
	IEnumerator AddDelay()
	{
		float initTime = Time.time;
		float delayTime = 4;
		float displayTime = 0;
		LevelControl.instance.delayStatusText.gameObject.SetActive(true);
		while(delayTime > displayTime)
		{
			LevelControl.instance.delayStatusText.text = "Resuming after "+(delayTime-displayTime)+" seconds";
			displayTime = Mathf.Ceil(Time.time-initTime);
			yield return new WaitForSeconds(0.5f);
		}
		// If the mission has been completed or the player has died during the countdown, the game
		// stays locked in Delay instead of resuming.
		if(!MissionCompletionHandler.instance.complete && !InputControl.instance.gameObject.GetComponent<FPSPlayer>().dead)
		{
			LevelControl.instance.locked = false;
			LevelControl.instance.GameStatusChange(GameStatus.Resume);
		}
		LevelControl.instance.delayStatusText.gameObject.SetActive(false);
	}
	public void WatchVideoCanceled()
	{
		LevelControl.instance.VideoDialog(false);
		VideoAd.instance.videoRequested =true;
VideoAd.instance.show = false;
		FPSPlayer fps = InputControl.instance.gameObject.GetComponent<FPSPlayer>();
		// Damage one point greater than the current hit points drops health below zero whatever
		// its current value. CrossVideoDialog below does the same.
		fps.ApplyDamage(fps.hitPoints+1);
		
	}
	public void CrossVideoDialog()
	{
		LevelControl.instance.VideoDialog(false);
		VideoAd.instance.videoRequested =true;
		VideoAd.instance.show = false;
		FPSPlayer fps = InputControl.instance.gameObject.GetComponent<FPSPlayer>();
		fps.ApplyDamage(fps.hitPoints+1);
	}
	public void More_Click()
	{
		PlaySound.Click.PlayButtonSound();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Developer");
	}
	public void RemovesAds_Click()
	{
	}
	public void Share_Click()
	{
		PlaySound.Click.PlayButtonSound();
		SocialNetworks.ShareURL("Commando Secret Mission 3D Shooting","https://play.google.com/store/apps/details?id=com.example.shooter");
	}
	public void MenuStartButton_Click()
	{
		MenuGUIManager.instance.MenuStartButton_Click();
	}
	public void MenuBackButton_Click()
	{
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuBackButton_Click();
	}
	public void MapPlay_click()
	{
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MapLoadLevel();
		// An AdMob interstitial is shown when one is loaded; otherwise the AdsManager interstitial
		// is used.
		if(AdMobCustom.instance.admobInsterstitialLoaded)
		{
			AdMobCustom.instance.ShowIntertitial();
		}
		else
		{
			AdsManager.SharedObject().ShowStartAppInterstitial();
		}
	}
	public void MenuQuitYes_click()
	{
		PlaySound.Click.PlayButtonSound();
		Application.Quit();
	}
	
	public void placeBomb()
	{place = true;
	}
	public void MenuQuitNo_click()
	{
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuBackButton_Click();
	}
	public void MenuSettings_click()
	{
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuSettingsButton_Click();
	}
	public void MenuSound_click(bool status)
	{
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuSound_click(status);
	}
	public void MenuMusic_click(bool status)
	{
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuMusic_click(status);
	}
}
