/*
 * Drives the splash and menu scenes through taps and key presses, then checks which panels show,
 * what lands in PlayerPrefs and what the host logs. StartGame and Tap reach the menu handlers, and
 * Shown and Logged read the result back. The settings test resets the host but keeps the same
 * prefs file, so the stored values must survive the restart.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashLoadsTheMenuWithItsBarHeldInRange()
	{
		Host.LoadScene(0);
		SplashManager splash = Get<SplashManager>();
		// Time scale is zeroed before running so the test can confirm that loading the menu sets
		// it back to 1.
		Time.timeScale = 0;
		Host.Run(0.1f);
		// After the first 0.1 s the bar is expected at exactly 0.5, even with time scale at zero.
		Assert.Equal(0.5f, splash.loadingSlider.value);
		Host.Run(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		// A destroyed Unity object compares false, so this checks that the splash manager went
		// away with its scene.
		Assert.False(splash);
		Assert.Equal(1, Time.timeScale);
		Assert.True(MenuGUIManager.instance);
		Assert.True(LevelController.instance);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void MenuPanelsFollowTheButtonsAndEscape()
	{
		StartGame();
		Tap("MenuStartButton_Click");
		Assert.True(Shown("MapView"));
		Assert.False(Shown("LiveView"));
		Tap("MenuBackButton_Click");
		Assert.True(Shown("LiveView"));
		// Escape from the live view opens the quit panel, and effect audio is expected to stop
		// while it is up and resume after declining.
		Host.PressKey(KeyCode.Escape);
		Assert.True(Shown("QuitPanel"));
		Assert.False(PlaySound.audioEffect.isPlaying);
		Tap("MenuQuitNo_click");
		Assert.True(Shown("LiveView"));
		Assert.True(PlaySound.audioEffect.isPlaying);
		Tap("MenuSettings_click");
		Assert.True(Shown("SettingsPanel"));
		// Escape from settings only returns to the live view, so a second Escape is needed to
		// reach the quit panel before confirming.
		Host.PressKey(KeyCode.Escape);
		Assert.True(Shown("LiveView"));
		Host.PressKey(KeyCode.Escape);
		Tap("MenuQuitYes_click");
		Assert.True(Host.quit);
	}

	[Fact]
	public void StoredMenuWindowOpensTheMapOnce()
	{
		// A stored MenuWindow of Level sends the first start straight to the map, and the key is
		// expected to be deleted once it has been used.
		PlayerPrefs.SetString("MenuWindow", "Level");
		StartGame();
		Assert.True(Shown("MapView"));
		Assert.False(PlayerPrefs.HasKey("MenuWindow"));
	}

	[Fact]
	public void SoundAndMusicSettingsAreStoredAndReadBackAtTheNextStart()
	{
		// A temp file backs the prefs so the values written here can be read again after
		// Host.Reset.
		string file = Path.GetTempFileName();
		Host.SetPrefsFile(file);
		StartGame();
		Tap("MenuSettings_click");
		Assert.True(Logged("PlayClipAtPoint click"));
		// Toggle handlers take their new state as a string argument.
		Tap("MenuSound_click", "false");
		Tap("MenuMusic_click", "false");
		Assert.True(Shown("SoundOff"));
		Assert.False(Shown("MusicOn"));
		Assert.Equal(0, PlayerPrefs.GetInt("SFX"));
		Assert.Equal(0, PlayerPrefs.GetInt("BackgroundSound"));
		Assert.False(PlaySound.audioEffect.isPlaying);
		// Clearing the log means the next check sees only clips played after the sound was turned
		// off.
		Host.log.Clear();
		Tap("MenuBackButton_Click");
		Assert.False(Logged("PlayClipAtPoint"));

		// Reset wipes the host, so scenes are registered again and the static audio settings are
		// forced to 1; reading 0 afterwards proves the value came from the prefs file.
		Host.Reset();
		Scenes.Register();
		MyAudioSettings.background = MyAudioSettings.soundEffects = 1;
		Host.SetPrefsFile(file);
		StartGame();
		Assert.Equal(0, MyAudioSettings.soundEffects);
		Assert.False(PlaySound.audioEffect.isPlaying);
		Tap("MenuSettings_click");
		Tap("MenuMusic_click", "true");
		Assert.True(PlaySound.audioEffect.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("BackgroundSound"));
		File.Delete(file);
	}

	[Fact]
	public void LevelMapUnlocksUpToTheNextLevelAndSelectsOne()
	{
		// With currentLevel at 2, button 2 shows unlocked and button 3 locked, and Play stays off
		// until a level is picked.
		PlayerPrefs.SetInt("currentLevel", 2);
		StartGame();
		Tap("MenuStartButton_Click");
		GUIlevelManager levels = GUIlevelManager.instance;
		Assert.Equal("unlocked", levels.levelButtons[2].GetComponent<Image>().sprite.name);
		Assert.Equal("locked", levels.levelButtons[3].GetComponent<Image>().sprite.name);
		Assert.False(levels.play.interactable);
		// Level 5 lies beyond the unlocked range, so the selection stays at -1.
		Tap("selectLevel", "5");
		Assert.Equal(-1, levels.selectedLevelIndex);
		Tap("selectLevel", "2");
		Tap("selectLevel", "3");
		Assert.Equal("unlocked", levels.levelButtons[1].GetComponent<Image>().sprite.name);
		Assert.Equal("current", levels.levelButtons[2].GetComponent<Image>().sprite.name);
		Assert.True(levels.play.interactable);
	}

	[Fact]
	public void MoreOpensTheStoreAndShareOpensTheShareSheet()
	{
		StartGame();
		Tap("More_Click");
		// Both buttons are checked only through the entries they leave in the host log.
		Assert.True(Logged("OpenURL https://play.google.com/store/apps/developer"));
		Tap("Share_Click");
		Assert.True(Logged("Share \"") && Logged("https://play.google.com/store/apps/details"));
	}
}
