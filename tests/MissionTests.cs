/*
 * Plays missions end to end: loading from the map, the pause and menu flow, the HUD, damage and
 * failure, the result screens and the weapon prefs round trip. Loading passes through the
 * environment scene and then the mission scene while one shared loading bar is watched frame by
 * frame. The environment object is expected to survive a return to the menu and a second mission
 * in the same environment, and to be replaced when a level needs another one. The result tests
 * push values into GameScores, call GameStatusChange directly and then read the panel texts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest
{
	[Fact]
	public void PlayLoadsTheEnvironmentThenTheMissionAndKeepsOrSwapsTheEnvironment()
	{
		PlayerPrefs.SetInt("currentLevel", 7);
		StartGame();
		Tap("MenuStartButton_Click");
		Tap("selectLevel", "1");
		Tap("MapPlay_click");
		Slider bar = LevelController.instance.loadingSlider;
		// envMax keeps the highest bar value seen while scene 1 shows the bar, and missionMin
		// keeps the lowest while scene 10 is loaded; both are expected at 0.5, so the two phases
		// meet halfway.
		float envMax = 0, missionMin = 1;
		for (int i = 0; i < 12; i++)
		{
			if (Application.loadedLevel == 1 && bar.gameObject.activeInHierarchy) envMax = Mathf.Clamp(bar.value, envMax, 1);
			if (Application.loadedLevel == 10) missionMin = Mathf.Clamp(bar.value, 0, missionMin);
			Host.Frame();
		}
		Assert.Equal(0.5f, envMax);
		Assert.Equal(0.5f, missionMin);
		// Selected level 1 ends in scene 2, level 2 in scene 3 and level 5 in scene 6, one above
		// the selection.
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(bar.gameObject.activeInHierarchy);
		Assert.True(Shown("BootCamp"));
		Assert.False(Shown("MilitaryBase"));
		// Kept so later steps can check whether this same object survives or is destroyed.
		GameObject env = Find("Env");

		Tap("Skip");
		Tap("Pause");
		Tap("GotoMenu", "true");
		Host.Run(0.2f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Shown("LiveView"));
		// True here means the environment outlived the trip back to the menu.
		Assert.True(env);

		Tap("MenuStartButton_Click");
		Tap("selectLevel", "2");
		Tap("MapPlay_click");
		Host.Run(0.1f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Same(env, Find("Env"));

		Tap("Pause");
		Tap("GotoMenu", "true");
		// Odd time settings made during the return to the menu must come back as 1 and 0.02.
		Time.timeScale = 0.5f;
		Time.fixedDeltaTime = 0.01f;
		Host.Run(0.1f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0.02f, Time.fixedDeltaTime);
		Tap("MenuStartButton_Click");
		Tap("selectLevel", "5");
		Tap("MapPlay_click");
		// Time scale changed during loading must again read 1 once mission 5 is up.
		Time.timeScale = 0.5f;
		Host.Run(0.3f);
		Assert.Equal(6, Application.loadedLevel);
		// Level 5 needs a different environment, so the old one is destroyed.
		Assert.False(env);
		Assert.True(Shown("MilitaryBase"));
		Assert.False(Shown("BootCamp"));
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SkipPauseResumeMapRestartAndMenuChangeTheGameStatus()
	{
		Play(1);
		Assert.True(InputControl.instance.lockControls);
		// Before Skip the far clip plane is 1 and controls are locked; Skip raises it to 750 and
		// unlocks them.
		Assert.Equal(1, Camera.main.farClipPlane);
		Tap("Skip");
		Assert.Equal(GameStatus.Resume, LevelControl.instance.gameStatus);
		Assert.False(InputControl.instance.lockControls);
		Assert.Equal(750, Camera.main.farClipPlane);
		Tap("Pause");
		Assert.Equal(GameStatus.Pause, LevelControl.instance.gameStatus);
		Assert.True(Shown("PausePanel"));
		Assert.Equal(0, Time.timeScale);
		Tap("Resume");
		Assert.False(Shown("PausePanel"));
		Assert.Equal(1, Time.timeScale);
		Tap("ShowMap", "true");
		Assert.True(Shown("MapPanel") && IndicatorDistance.isShowingMap);
		Tap("ShowMap", "false");
		Assert.False(Shown("MapPanel") || IndicatorDistance.isShowingMap);

		// A dead player checks that Restart reloads scene 2 with a live player and a resumed
		// status, and leaves no SkipDemo key.
		InputControl.instance.GetComponent<FPSPlayer>().dead = true;
		Tap("Pause");
		Tap("Restart");
		Host.Run(0.2f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(InputControl.instance.GetComponent<FPSPlayer>().dead);
		Assert.Equal(GameStatus.Resume, LevelControl.instance.gameStatus);
		Assert.False(InputControl.instance.lockControls);
		Assert.False(PlayerPrefs.HasKey("SkipDemo"));

		// While the level is locked, Pause is ignored and the status stays Resume.
		LevelControl.instance.locked = true;
		Tap("Pause");
		Assert.Equal(GameStatus.Resume, LevelControl.instance.gameStatus);
		LevelControl.instance.locked = false;
		Tap("Pause");
		// GotoMenu with false lands on the map view, where true lands on the live view.
		Tap("GotoMenu", "false");
		Host.Run(0.2f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Shown("MapView"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void HudFollowsTheWeaponStanceButtonsSilencerAndTimer()
	{
		PlaySafely(2);
		GUIUpdatePlayMode hud = GUIUpdatePlayMode.instance;
		PlayerWeapons weapons = hud.playerWeapons;
		Host.Run(0.4f);
		// The rifle starts with 30 in the magazine and 120 in reserve.
		Assert.Equal("30/120", hud.txt_ammo.text);
		Assert.Equal("rifle", hud.currentWeapon.sprite.name);
		weapons.weaponOrder[2].GetComponent<WeaponBehavior>().bulletsLeft = 15;
		weapons.currentWeapon = 1;
		Host.Run(0.4f);
		// The pistol shows an empty ammo text with zoom and reload disabled.
		Assert.Equal("", hud.txt_ammo.text);
		Assert.False(hud.btn_zoom.interactable || hud.btn_reload.interactable);
		Assert.Equal("pistol", hud.currentWeapon.sprite.name);
		weapons.currentWeapon = 0;
		hud.fpsRigidBodyWalker.crouched = true;
		// These static flags are what make Stand, ClimbNow, TapToPick and placeBomb appear.
		CameraClimber.canClimb = InputControl.isPickable = DrinkPickup.canPlaceBomb = true;
		Tap("SilencerStatusToggle");
		Host.Run(0.4f);
		Assert.Equal("knife", hud.currentWeapon.sprite.name);
		Assert.Equal(1, hud.sldr_reload.value);
		Assert.True(Shown("Stand") && Shown("ClimbNow") && Shown("TapToPick") && Shown("placeBomb"));
		Assert.False(Shown("Crouch"));
		Assert.Equal(hud.btn_Silencer_Normal, hud.btn_Silencer.GetComponent<Image>().color);
		Assert.Equal("5", hud.btn_Silencer.transform.GetChild(0).GetComponent<Text>().text);

		// The weapon and barrel changes are made while the HUD is inactive; with zero barrel
		// bullets the silencer toggle is expected to hide.
		hud.gameObject.SetActive(false);
		weapons.currentWeapon = 2;
		PlayerProfile.instance.barrelBullets = 0;
		hud.gameObject.SetActive(true);
		Host.Run(0.4f);
		// Weapon 2 was left with 15 of its 30 bullets, so the reload bar reads 15 / 30 = 0.5.
		Assert.Equal(0.5f, hud.sldr_reload.value);
		Assert.False(Shown("SilencerStatusToggle"));
		Assert.False(PlayerProfile.instance.BarrelBulletsStatusProp);

		// A countdown built from two sliders at 1 min 1 s: after 1.4 s the timer reads 01:00, one
		// second later 00:59, and after 60 s more it holds at 00:00 instead of going below zero.
		var clock = new GameObject("Clock");
		var minutes = new GameObject("Minutes").AddComponent<Slider>();
		var seconds = new GameObject("Seconds").AddComponent<Slider>();
		minutes.maxValue = seconds.maxValue = 59;
		minutes.value = 1;
		seconds.value = 1;
		CountDown countDown = clock.AddComponent<CountDown>();
		countDown.minutClock = minutes;
		countDown.secondClock = seconds;
		Host.Run(1.4f);
		Assert.Equal("01:00", hud.txt_Timer.text);
		Host.Run(1.0f);
		Assert.Equal("00:59", hud.txt_Timer.text);
		Host.Run(60);
		Assert.Equal("00:00", hud.txt_Timer.text);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PlayerDamageKillsAndFailsTheMission()
	{
		Play(1);
		Tap("Skip");
		FPSPlayer player = InputControl.instance.GetComponent<FPSPlayer>();
		VideoAd.instance.videoRequested = true;
		// 40 damage brings hit points to 60, so 60 more reaches zero and kills the player.
		player.ApplyDamage(40);
		Assert.Equal(60, player.hitPoints);
		Assert.False(player.dead);
		player.ApplyDamage(60);
		Assert.True(player.dead);
		Assert.Equal(GameStatus.Failed, LevelControl.instance.gameStatus);
		Assert.True(Shown("FailedPanel"));
		// The mission number is shown with two digits.
		Assert.Equal("01", GameScores.instance.FailedMissionText.text);
	}

	[Fact]
	public void ResultsScoreAccuracyAndCashAndUnlockTheNextLevel()
	{
		Play(1);
		Tap("Skip");
		// currentLevel is reset to 0 so the clear can be seen raising it to 1.
		PlayerPrefs.SetInt("currentLevel", 0);
		GameScores scores = GameScores.instance;
		scores.kills = 2;
		scores.headshots = 1;
		scores.fired = 4;
		scores.hits = 2;
		// Moving the load time back 65 s makes the elapsed time 1 min 5 s, shown as 01:05.
		scores.timeAtload -= 65;
		LevelControl.instance.GameStatusChange(GameStatus.Clear);
		Assert.True(Shown("CompletePanel"));
		Assert.Equal("2", scores.CompletekillsText.text);
		Assert.Equal("1", scores.CompleteheadshotsText.text);
		// 2 hits out of 4 shots gives 50%.
		Assert.Equal("50%", scores.CompleteAccuracyText.text);
		Assert.Equal("01:05", scores.CompletehTimeText.text);
		Assert.Equal("01", scores.CompleteMissionText.text);
		Assert.Equal(90, PlayerPrefs.GetFloat("GameCash"));
		Assert.Equal("90", scores.PasueCashText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));

		// With no shots fired, accuracy shows 0% instead of dividing by zero, and a failure adds
		// no cash to the 90 already stored.
		scores.fired = 0;
		LevelControl.instance.GameStatusChange(GameStatus.Failed);
		Assert.Equal("0%", scores.FailedAccuracyText.text);
		Assert.Equal(90, PlayerPrefs.GetFloat("GameCash"));
		// 125 s is 2 min 5 s.
		Assert.Equal("02:05", LevelControl.instance.GetTimeString(125));
	}

	[Fact]
	public void WeaponStateGoesToPrefsAndBackIntoThePlayer()
	{
		Play(1);
		PlayerWeapons weapons = GUIUpdatePlayMode.instance.playerWeapons;
		// Rifle state is written under keys suffixed with the weapon index 2.
		new Weapon(2, weapons).StoreIntoPrefs();
		Assert.Equal(1, PlayerPrefs.GetInt("haveWeapon2"));
		Assert.Equal(120, PlayerPrefs.GetInt("ammo2"));
		Assert.Equal(30, PlayerPrefs.GetInt("bulletsToReload2"));
		Assert.Equal(75, PlayerPrefs.GetFloat("damage2"));
		var pistol = new Weapon(1, weapons);
		pistol.StoreFromPrefs();
		Assert.Equal(60, pistol.ammo);
		// Changed prefs flow through StoreFromPrefs and StoreIntoPlayer into the live
		// WeaponBehavior, including haveWeapon set to false.
		PlayerPrefs.SetInt("ammo2", 7);
		PlayerPrefs.SetInt("haveWeapon2", 0);
		var rifle = new Weapon(2, weapons);
		rifle.StoreFromPrefs();
		rifle.StoreIntoPlayer(weapons);
		WeaponBehavior live = weapons.weaponOrder[2].GetComponent<WeaponBehavior>();
		Assert.Equal(7, live.ammo);
		Assert.False(live.haveWeapon);
	}
}
