/*
 * Runs the main menu: it switches between the live, map, settings and quit panels and maps the
 * Escape key to back or quit. It mirrors and saves the sound and music toggles through
 * MyAudioSettings. It also shows level-load progress from the operation GUIlevelManager returns,
 * and calls the ad services. instance is set only in Start, so scripts that reach it earlier find
 * null. LevelController runs ShowAllMenuAds as a coroutine once a load has finished.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuGUIManager : MonoBehaviour {
	
	public GameObject LiveView, MapView, SettingsPanel, QuitPanel, musicOn, musicOff, soundOn, soundOff, removeAds, soldier;
	AsyncOperation Level;
	bool isPaused;
	private static bool AdmobInterstitialIDCalled = false; 
		
	public Slider LevelLoader;
	public static MenuGUIManager instance;
	
	void Awake ()
	{
		soldier.SetActive(true);
	}
	
	// Use this for initialization
	void Start () 
	{
		instance = this;

		bool showSound = MyAudioSettings.soundEffects == 1 ? true : false;
		soundOff.SetActive(!showSound);
		soundOn.SetActive(showSound);

		showSound = MyAudioSettings.background == 1 ? true : false;
		musicOff.SetActive(!showSound);
		musicOn.SetActive(showSound);		
		
		PlayerPrefs.DeleteKey("DoneWatching");	
		
		// "MenuWindow" set to "Level" opens the map at once; the key is deleted in either case, so
		// it acts only once.
		if(PlayerPrefs.HasKey("MenuWindow"))
		{
			if(PlayerPrefs.GetString("MenuWindow") == "Level")
			{
				MenuStartButton_Click();
				Invoke("HideMenuAds", 0f);
			}
			PlayerPrefs.DeleteKey("MenuWindow");
		}
		
		if(removeAds)
		{
			removeAds.GetComponent<Button>().interactable = !PlayerPrefs.HasKey("RemoveAds");
		}
		// Disable screen dimming
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		AdsManager.SharedObject().ShowStartAppInterstitial();
		AdsManager.SharedObject().ShowBanner();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Escape is ignored while a level is loading.
		if (Input.GetKeyDown(KeyCode.Escape) && Level == null)
		{
			if (LiveView.activeInHierarchy)
			{
				MenuQuitButton_Click();
				AdsManager.SharedObject().ShowStartAppInterstitial();
			}		
			else if (MapView.activeInHierarchy || SettingsPanel.activeInHierarchy || QuitPanel.activeInHierarchy)
			{
				MenuBackButton_Click();
			}
		}
		
		if (Level != null) {
			LevelLoader.value = Level.progress;
		}
	}	
	
	public void MenuStartButton_Click ()
	{
		LiveView.SetActive(false);
		MapView.SetActive(true);
		Invoke("HideMenuAds", 0f);
	}
	
	public void MenuBackButton_Click ()
	{
		PlaySound.BgMusicCheck();
		if (MapView.activeInHierarchy || SettingsPanel.activeInHierarchy || QuitPanel.activeInHierarchy)
		{
			ShowLiveMenu();			
		}
	}
	
	public void MenuQuitButton_Click ()
	{
		PlaySound.PauseBgMusic();
		QuitPanel.SetActive(true);
		LiveView.SetActive(false);
		MapView.SetActive(false);		
		SettingsPanel.SetActive(false);	
	}
	
	public void MenuSettingsButton_Click ()
	{
		SettingsPanel.SetActive(true);
		QuitPanel.SetActive(false);
		LiveView.SetActive(false);
		MapView.SetActive(false);
		Invoke("HideMenuAds", 0f);
	}
	
	void ShowLiveMenu ()
	{
		LiveView.SetActive(true);
		MapView.SetActive(false);		
		SettingsPanel.SetActive(false);	
		QuitPanel.SetActive(false);
		Invoke("ShowMenuAds", 0f);
	}
	
	public void MapLoadLevel ()
	{
		Level = GUIlevelManager.instance.loadSelectedLevel();
		// When no operation comes back, the progress panel stays hidden, but the sleep timeout is
		// still restored below.
		if (Level != null)
		{
			LevelLoader.transform.parent.gameObject.SetActive(true);
			Invoke("HideMenuAds", 0f);
		}
		// Restore default screen dimming
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	public void MenuSound_click (bool status)
	{	
		soundOff.SetActive(!status);
		soundOn.SetActive(status);
		// status is the new state, and presetting the opposite value makes the toggle store and
		// return it: status true sets 0, saves 1 - 0 = 1 and returns 1, whatever was stored
		// before.
		if (status ) {
			MyAudioSettings.soundEffects = 0 ; 
			MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
		}			
		else
		{
			MyAudioSettings.soundEffects = 1 ;
			MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();	
		}

	}
	
	public void MenuMusic_click (bool status)
	{
		musicOff.SetActive(!status);
		musicOn.SetActive(status);
		// Same presetting as MenuSound_click; BgMusicCheck then applies the new music state.
		if (status ) {
			MyAudioSettings.background = 0 ; 
			MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();			
		}
		else {
			MyAudioSettings.background = 1 ; 
			MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();	
		}
			PlaySound.BgMusicCheck();
	}		
	
	void HideMenuAds ()
	{
		AdsManager.SharedObject().HideAdmobInterstitial();
	}	
	void ShowMenuAds ()
	{
	}
	
	public IEnumerator ShowAllMenuAds () //called in LevelController Update
	{
		// The static flag is set after the first interstitial request, so later calls in the same
		// run exit at once.
		if(AdmobInterstitialIDCalled) { yield break; }
		print ("wait ShowAllMenuAds");
		AdsManager.SharedObject().showAdmobInsterstitial = true;
		yield return new WaitForSeconds(1);
		
		if(!PlayerPrefs.HasKey("RemoveAds"))
		{
			print("ShowAllMenuAds");
			// Any exception from the ad calls is swallowed; if ShowIntertitial throws, the flag
			// stays unset.
			try {
				AdMobCustom.instance.ShowIntertitial();
				if(!AdmobInterstitialIDCalled){
					AdmobInterstitialIDCalled = true;
				}
				if(AdsManager.SharedObject().showAdmobInsterstitial) {
					ShowMenuAds();
				}
			} catch {}
		}		
	}	
}
