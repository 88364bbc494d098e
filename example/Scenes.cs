/*
 * Builds every scene in code for the Host. Register maps build indices to builders: 0 splash, 1
 * menu, 2 to 9 missions and 10 to 12 environment. Each builder creates named GameObjects, adds
 * components and wires their public fields. The helpers Obj, Add, Label, Bar, Blank, Clip, Say and
 * Cam make objects under a parent, so object names double as the button names that Program's
 * commands match. Mission builds the player, the HUD, level control, instructions, one enemy, the
 * mission end and the intro and ending cameras, with branches for particular mission numbers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part: the game's scenes by build index, built in code with the objects and references
/// that the scripts use. Art is a blank Sprite or nothing.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene(0, Splash);
		Host.RegisterScene(1, Menu);
		for (int i = 2; i <= 9; i++)
		{
			// index copies i so each lambda keeps its own value; capturing the shared loop
			// variable would build Mission(10) for all eight.
			int index = i;
			Host.RegisterScene(i, () => Mission(index));
		}
		// Scenes 10 to 12 all build the same environment.
		for (int i = 10; i <= 12; i++) Host.RegisterScene(i, Environment);
	}

	/// <summary>
	/// The active state is set before anything is added, so components on an object made with
	/// active false sit on an inactive object. The position is local, relative to the parent when
	/// one is given.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		g.SetActive(active);
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	static Text Label(string name, GameObject parent, string text = "")
	{
		var label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	static Slider Bar(string name, GameObject parent, float max = 1)
	{
		var bar = Add<Slider>(name, parent);
		bar.maxValue = max;
		return bar;
	}

	/// <summary>
	/// Sprites and clips carry only a name, which Print shows for images, for example [locked].
	/// </summary>
	static Sprite Blank(string name) { return new Sprite { name = name }; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	static Instruction Say(string id, string text) { return new Instruction { instructionID = id, text = text }; }

	/// <summary>
	/// The listener starts disabled; the main camera's listener is later handed to the intro and
	/// end scene managers.
	/// </summary>
	static Camera Cam(string name, GameObject parent, bool active = true)
	{
		var camera = Add<Camera>(name, parent, active);
		camera.gameObject.AddComponent<AudioListener>().enabled = false;
		return camera;
	}

	static void Splash()
	{
		var splash = Obj("Splash");
		var manager = splash.AddComponent<SplashManager>();
		// The splash bar belongs to SplashManager, while LevelController's bar sits in a panel of
		// a loading canvas that starts inactive.
		manager.loadingSlider = Bar("SplashBar", splash);
		var loading = Obj("LoadingCanvas", null, false);
		var controller = Add<LevelController>("LevelController");
		controller.loadingSlider = Bar("LoadingBar", Obj("LoadingPanel", loading));
		var ads = Obj("Ads");
		ads.AddComponent<AdMobCustom>();
		ads.AddComponent<Ads>();
	}

	static void Menu()
	{
		var canvas = Obj("MenuCanvas");
		var menu = Add<MenuGUIManager>("MenuGUIManager");
		menu.LiveView = Obj("LiveView", canvas);
		// Buttons are named after their handler methods, so typing a name such as
		// MenuStartButton_Click taps the button through Tap.
		foreach (string tap in new[] { "MenuStartButton_Click", "MenuSettings_click", "More_Click", "Share_Click" })
			Add<Button>(tap, menu.LiveView);
		menu.removeAds = Add<Button>("RemovesAds_Click", menu.LiveView).gameObject;
		menu.soldier = Obj("Soldier", canvas, false);
		menu.MapView = Obj("MapView", canvas, false);
		var levels = Add<GUIlevelManager>("GUIlevelManager");
		levels.levelButtons = new GameObject[8];
		levels.unlocked = new Sprite[8];
		levels.current = new Sprite[8];
		// The eight map buttons are Images named selectLevel 1 to selectLevel 8. Each starts with
		// the locked sprite and owns its own unlocked and current sprites.
		for (int i = 0; i < 8; i++)
		{
			var button = Add<Image>("selectLevel " + (i + 1), menu.MapView);
			button.sprite = Blank("locked");
			levels.levelButtons[i] = button.gameObject;
			levels.unlocked[i] = Blank("unlocked");
			levels.current[i] = Blank("current");
		}
		levels.play = Add<Button>("MapPlay_click", menu.MapView);
		// MenuBackButton_Click exists under both the map and the settings views, so either one
		// being interactable lets the command through.
		Add<Button>("MenuBackButton_Click", menu.MapView);
		// One slider serves as both the level manager's levelSlider and the menu's LevelLoader,
		// inside a panel that starts inactive.
		levels.levelSlider = menu.LevelLoader = Bar("LevelLoader", Obj("LevelLoaderPanel", menu.MapView, false));
		menu.SettingsPanel = Obj("SettingsPanel", canvas, false);
		menu.soundOn = Add<Image>("SoundOn", menu.SettingsPanel).gameObject;
		menu.soundOff = Add<Image>("SoundOff", menu.SettingsPanel).gameObject;
		menu.musicOn = Add<Image>("MusicOn", menu.SettingsPanel).gameObject;
		menu.musicOff = Add<Image>("MusicOff", menu.SettingsPanel).gameObject;
		Add<Button>("MenuSound_click", menu.SettingsPanel);
		Add<Button>("MenuMusic_click", menu.SettingsPanel);
		Add<Button>("MenuBackButton_Click", menu.SettingsPanel);
		menu.QuitPanel = Obj("QuitPanel", canvas, false);
		Add<Button>("MenuQuitYes_click", menu.QuitPanel);
		Add<Button>("MenuQuitNo_click", menu.QuitPanel);
		Add<GUIEvents>("GUIEvents");
		Sound("MenuMusic");
		var audio = Obj("AudioSettings");
		audio.AddComponent<MyAudioSettings>();
		audio.AddComponent<MenuTimeScale>();
	}

	/// <summary>
	/// Each call adds its own Music object with the named clip and a PlaySound holding the click
	/// clip.
	/// </summary>
	static PlaySound Sound(string music)
	{
		var source = Add<AudioSource>("Music");
		source.clip = Clip(music);
		var sound = source.gameObject.AddComponent<PlaySound>();
		sound.buttonClickSound = Clip("click");
		return sound;
	}

	static void Environment()
	{
		var env = Obj("Env");
		var keep = env.AddComponent<DontDestroy>();
		keep.bootCamp = Obj("BootCamp", env);
		keep.millitaryBase = Obj("MilitaryBase", env, false);
	}

	static void Mission(int index)
	{
		// Scene 2 builds mission 1 and scene 9 builds mission 8. The mission number drives the
		// start text, levelCounter and the branches below.
		int mission = index - 1;

		var player = Obj("Player");
		player.tag = "Player";
		var body = player.AddComponent<BoxCollider>();
		// Centred 1 up and 2.2 tall, the box spans heights -0.1 to 2.1.
		body.center = new Vector3(0, 1, 0);
		body.size = new Vector3(1, 2.2f, 1);
		player.AddComponent<InputControl>();
		var fps = player.AddComponent<FPSPlayer>();
		var walker = player.AddComponent<FPSRigidBodyWalker>();
		// The look pivot sits at eye height 1.7. The MainCamera tag on the camera below is what
		// Camera.main finds in WeaponBehavior.Fire.
		var look = Obj("FPSCamera", player, true, 0, 1.7f, 0);
		look.tag = "FPSCamera";
		var sml = look.AddComponent<SmoothMouseLook>();
		var playerCamera = Cam("MainCamera", look);
		playerCamera.tag = "MainCamera";
		var kick = playerCamera.gameObject.AddComponent<CameraKick>();
		var weapons = Obj("Weapons", playerCamera.gameObject);
		weapons.tag = "gun";
		var pw = weapons.AddComponent<PlayerWeapons>();
		pw.weaponOrder = new GameObject[3];
		string[] names = { "Knife", "Pistol", "Rifle" };
		// Slot w gets w*15 rounds per clip, w*60 spare rounds and 25*(w+1) damage: Knife 0/0/25,
		// Pistol 15/60/50, Rifle 30/120/75. With zero rounds, the Knife's Fire returns at once.
		for (int w = 0; w < 3; w++)
		{
			var weapon = Add<WeaponBehavior>(names[w], weapons);
			weapon.haveWeapon = true;
			weapon.bulletsLeft = weapon.bulletsPerClip = weapon.bulletsToReload = w * 15;
			weapon.ammo = w * 60;
			weapon.damage = 25 * (w + 1);
			pw.weaponOrder[w] = weapon.gameObject;
		}
		// The Rifle starts in hand. At 75 damage, an enemy at the default 100 hit points dies on
		// the second hit (100, 25, -50).
		pw.currentWeapon = 2;
		kick.weaponObj = weapons;
		var profile = Add<PlayerProfile>("PlayerProfile");
		profile.barrelBullets = 5;

		var canvas = Obj("GameCanvas");
		var hud = Add<GUIUpdatePlayMode>("HUD", canvas);
		var h = hud.gameObject;
		hud.playerWeapons = pw;
		hud.fpsRigidBodyWalker = walker;
		// Fire has no handler method; Program's fire command only checks that this button is
		// shown.
		Add<Button>("Fire", h);
		hud.btn_zoom = Add<Button>("Zoom", h);
		hud.btn_reload = Add<Button>("Reload", h);
		hud.btn_stand = Add<Button>("Stand", h).gameObject;
		hud.btn_crouch = Add<Button>("Crouch", h).gameObject;
		hud.btn_climb = Add<Button>("ClimbNow", h);
		hud.btn_taptopick = Add<Button>("TapToPick", h).gameObject;
		hud.btnBomb = Add<Button>("placeBomb", h).gameObject;
		hud.btn_Silencer = Add<Button>("SilencerStatusToggle", h);
		hud.btn_Silencer.gameObject.AddComponent<Image>();
		Label("Count", hud.btn_Silencer.gameObject);
		hud.btn_Silencer_Normal = Color.white;
		hud.btn_Silencer_Disabled = new Color(0.5f, 0.5f, 0.5f);
		hud.sldr_reload = Bar("ReloadBar", h);
		hud.currentWeapon = Add<Image>("CurrentWeapon", h);
		hud.Guns = new[] { Blank("pistol"), Blank("rifle"), Blank("knife") };
		hud.txt_ammo = Label("Ammo", h);
		hud.txt_Timer = Label("Timer", h);
		hud.txt_Timer.gameObject.SetActive(false);
		Add<Button>("Pause", h);
		Add<Button>("ShowMap", h);
		// Skip sits on the canvas outside the HUD and is handed to the intro manager below.
		var skip = Add<Button>("Skip", canvas).gameObject;

		var control = Add<LevelControl>("LevelControl");
		// All five panels start inactive; LevelControl opens them.
		control.pausePanel = Obj("PausePanel", canvas, false);
		control.completePanel = Obj("CompletePanel", canvas, false);
		control.failedPanel = Obj("FailedPanel", canvas, false);
		control.mapPanel = Obj("MapPanel", canvas, false);
		control.videoDialog = Obj("VideoDialog", canvas, false);
		control.videoDialogStatusText = Label("VideoStatus", control.videoDialog);
		control.delayStatusText = Label("DelayStatus", canvas);
		control.delayStatusText.gameObject.SetActive(false);
		foreach (string tap in new[] { "Resume", "Restart", "GotoMenu" }) Add<Button>(tap, control.pausePanel);
		// Restart and GotoMenu appear under both the complete and the failed panels with the same
		// names, so a command matches whichever one is interactable.
		foreach (string tap in new[] { "Restart", "GotoMenu" })
		{
			Add<Button>(tap, control.completePanel);
			Add<Button>(tap, control.failedPanel);
		}
		Add<Button>("ShowMap", control.mapPanel);
		foreach (string tap in new[] { "WatchVideo", "CrossVideoDialog" }) Add<Button>(tap, control.videoDialog);
		var scores = Add<GameScores>("GameScores");
		scores.PasueCashText = Label("Cash", control.pausePanel);
		scores.CompletekillsText = Label("Kills", control.completePanel);
		scores.CompleteheadshotsText = Label("Headshots", control.completePanel);
		scores.CompleteAccuracyText = Label("Accuracy", control.completePanel);
		scores.CompletehTimeText = Label("Time", control.completePanel);
		scores.CompleteMissionText = Label("Mission", control.completePanel);
		scores.FailedkillsText = Label("Kills", control.failedPanel);
		scores.FailedheadshotsText = Label("Headshots", control.failedPanel);
		scores.FailedAccuracyText = Label("Accuracy", control.failedPanel);
		scores.FailedTimeText = Label("Time", control.failedPanel);
		scores.FailedMissionText = Label("Mission", control.failedPanel);
		Add<GUIEvents>("GUIEvents");
		Sound("GameMusic");
		Add<VideoAd>("VideoAd");
		var radar = Add<IndicatorDistance>("Radar", canvas).gameObject;

		var ghq = Obj("GHQ");
		var queue = ghq.AddComponent<InstructionQueue>();
		// The queue's GHQ object is the parent of GHQCommunication, which is where the queue
		// receives its messages.
		queue.messageText = Label("Instruction", canvas);
		// Only the start text depends on the mission; for mission 3 it reads "Mission 3: clear the
		// area."
		queue.instructions = new[] {
			Say("start", "Mission " + mission + ": clear the area."), Say("complete", "Mission complete, well fought."),
			Say("heli_1", "Bravo, we are closing in on the drop zone."), Say("heli_2", "Missile! Hold on!"),
			Say("heli_fired", "We are hit! Going down!"), Say("ground_1", "Bravo, do you copy? The base is ahead."),
			Say("ground_2", "A sniper covers the road. Stay low."), Say("what_to_do", "Clear the guards, then reach the gate."),
			Say("explosive_material", "The explosive material is in the depot."), Say("all_bombs_planted", "All bombs planted. Get out!"),
			Say("well_done", "Well done, soldier. The heli is coming."), Say("coming_soon", "More missions coming soon.") };
		var ghqCommunication = Add<GHQCommunication>("GHQCommunication", ghq);
		// These entries carry ids only; the shown words come from the queue's list, matched by id.
		ghqCommunication.ground_instructions = new[] { Say("ground_1", ""), Say("ground_2", "") };
		ghqCommunication.heli_instructions = new[] { Say("heli_1", ""), Say("heli_2", "") };

		var enemies = Obj("Enemies");
		// The enemy root stands 14 ahead of the player. AI is its only child, so it is child 0,
		// and CharacterDamage acts on that parent.
		var enemy = Obj("EnemySoldier", enemies, true, 0, 0, 14);
		var ai = Obj("AI", enemy);
		ai.layer = 9;
		ai.AddComponent<Animator>();
		ai.AddComponent<AnimationController>();
		var capsule = ai.AddComponent<CapsuleCollider>();
		capsule.center = new Vector3(0, 1, 0);
		ai.AddComponent<CharacterDamage>();
		var enemyAI = ai.AddComponent<EnemyAI>();
		enemyAI.seenDetection = Obj("Eyes", ai, true, 0, 1.6f).transform;
		// The box named Head spans heights 1.6 to 2.0; a hit on it counts as a headshot.
		var head = Obj("Head", ai, true, 0, 1.8f).AddComponent<BoxCollider>();
		head.size = new Vector3(0.4f, 0.4f, 0.4f);
		head.gameObject.layer = 9;
		var attack = ai.AddComponent<EnemyAttack>();
		attack.damage = 10;
		// The muzzle point is both the enemy's shot origin and the dropped rifle's spawn point.
		attack.forward = Obj("Muzzle", ai, true, 0.2f, 1.4f, 0.6f).transform;
		attack.muzzle = Obj("MuzzleFlash", attack.forward.gameObject, false);
		attack.bulletTracer = attack.forward.gameObject.AddComponent<ParticleEmitter>();
		var drop = ai.AddComponent<ThrowWeapon>();
		drop.weapon = Obj("DroppedRifle", ai, false);
		drop.weapon.AddComponent<Rigidbody>();
		drop.gunInstantiatePoint = attack.forward;
		drop.applyForce = true;
		// A 180 degree turn makes the AI face -z, toward the player at the origin.
		ai.transform.rotation = Quaternion.Euler(0, 180, 0);
		var controller = Add<EnemiesController>("EnemiesController");
		controller.enemies = new[] { enemy };
		var cover = Add<EnemiesCoverPointsManager>("CoverPointsManager");
		var points = Obj("CoverPoints", cover.gameObject);
		// side takes -1 and 1, placing cover at (0, 0, 9) and (6, 0, 12). Each point has a Safe
		// child one unit ahead, a Fire child one unit behind, and a disabled LookAtTarget aimed at
		// the player.
		for (int side = -1; side <= 1; side += 2)
		{
			var point = Obj("Cover", points, true, 3 + 3 * side, 0, 10.5f + 1.5f * side);
			point.AddComponent<LookAtTarget>().enabled = false;
			point.GetComponent<LookAtTarget>().target = new[] { player.transform };
			Obj("Safe", point, true, 0, 0, 1);
			Obj("Fire", point, true, 0, 0, -1);
		}

		// The mission end sits at z 24, behind the enemy, with a trigger capsule of radius 2.
		var handler = Obj("MissionHandler", null, true, 0, 0, 24).AddComponent<MissionCompletionHandler>();
		handler.levelCounter = mission;
		handler.trigger = true;
		handler.Enemies = new[] { enemy };
		handler.levelEnd = Obj("LevelEnd", handler.gameObject, false);
		handler.missionStartInst = Say("start", "");
		handler.missionCompleteInst = Say("complete", "");
		var end = handler.gameObject.AddComponent<CapsuleCollider>();
		end.isTrigger = true;
		end.radius = 2;
		// The end trigger starts disabled for missions 1, 4 and 5, which are scenes 2, 5 and 6.
		end.enabled = mission != 1 && mission != 4 && mission != 5;
		// Mission 5 adds two bombs and two bomb sites, at z 6 and z 12. Each site takes one bomb
		// once, so planting at both leaves 0.
		if (mission == 5)
		{
			Add<Inventory>("Inventory").bombs = 2;
			for (int z = 6; z <= 12; z += 6)
			{
				var site = Obj("BombSite", null, true, 0, 0, z).AddComponent<BoxCollider>();
				site.isTrigger = true;
				site.size = new Vector3(4, 2, 2);
				site.gameObject.AddComponent<DrinkPickup>();
			}
		}

		var intro = Add<StartScenceManager>("Intro");
		var i = intro.gameObject;
		intro.StartCam = Cam("StartCam", i).gameObject;
		intro.EnvCam = Cam("EnvCam", i, false).gameObject;
		intro.ChatCam = Cam("ChatCam", i, false).gameObject;
		intro.ChatCam.AddComponent<SmoothFollow>();
		intro.BlastCam = Cam("BlastCam", i, false).gameObject;
		intro.SkipButton = skip;
		// The helicopter starts 30 up and 40 back, with gravity off; its waypoints lie above the
		// origin and back at its start.
		intro.Heli = Obj("Heli", null, true, 0, 30, -40);
		intro.Heli.AddComponent<Rigidbody>().useGravity = false;
		var route = intro.Heli.AddComponent<s_Waypoints>();
		route.waypoints = new[] { Obj("HeliWaypoint", null, true, 0, 30, 0).transform, Obj("HeliWaypoint", null, true, 0, 30, -40).transform };
		intro.TopHelix = Obj("TopHelix", intro.Heli);
		intro.BackHelix = Obj("BackHelix", intro.Heli);
		Obj("Blades", intro.TopHelix);
		Obj("Blades", intro.BackHelix);
		intro.Soldier = Obj("HeliSoldier", intro.Heli);
		intro.Soldier.AddComponent<Rigidbody>().useGravity = false;
		intro.Soldier.AddComponent<CapsuleCollider>().enabled = false;
		intro.Soldier.AddComponent<Animation>();
		intro.TailSmoke = Obj("TailSmoke", intro.Heli, false);
		intro.explosion = Obj("Explosion", intro.Heli, false);
		intro.FadeIn = Add<LevelLoadFade>("FadeIn").gameObject;
		intro.mesh_terrain = Obj("IntroTerrain", null, false);
		// The inactive animation camera sits under the look pivot and is shared with GameStart's
		// Animator and the restart manager.
		intro.StartAnimationCam = Cam("StartAnimationCam", look, false).gameObject;
		intro.audioListener = playerCamera.GetComponent<AudioListener>();
		intro.aSources = new[] { i.AddComponent<AudioSource>() };
		intro.menuMusic = Clip("intro_music");
		intro.missileHitSound = Clip("missile_hit");
		intro.heliExplosionSound = Clip("heli_explosion");

		// GameStart starts inactive. Its intro GUI starts shown, and the gamePlay panel holding
		// the radio starts hidden.
		var gameStart = Add<GameStartManger>("GameStart", null, false);
		gameStart.gameObject.AddComponent<Animator>();
		intro.GameStart = gameStart.gameObject;
		gameStart.anim = intro.StartAnimationCam.AddComponent<Animator>();
		gameStart.menu = Obj("IntroGUI", canvas);
		gameStart.gamePlay = Obj("GamePlay", canvas, false);
		gameStart.playerCamera = playerCamera;
		var radio = Obj("RadioPanel", gameStart.gamePlay);
		var frequency = Add<Text>("Frequency", radio).gameObject.AddComponent<SwitchFrequency>();
		frequency.loading = Bar("FrequencyBar", radio);
		frequency.startValue = 80;
		frequency.finalValue = 120;
		frequency.speed = 1;
		// The sniper camera sits at the root, disabled and tagged SniperCamera, with a second
		// GameStartManger whose fields stay unset.
		var sniperCamera = Cam("SniperCamera", null);
		sniperCamera.enabled = false;
		sniperCamera.tag = "SniperCamera";
		sniperCamera.gameObject.AddComponent<Animator>();
		sniperCamera.gameObject.AddComponent<GameStartManger>();

		var restart = Add<LevelRestartManager>("LevelRestartManager");
		restart.soldier = enemy;
		restart.throwWeapon = drop;
		restart.player = player;
		restart.pw = pw;
		restart.sml = sml;
		restart.playerCamera = playerCamera;
		restart.AnimationCamera = intro.StartAnimationCam;
		restart.AnimationGUI = gameStart.menu;
		restart.Wireless = Obj("Wireless", null, false);

		// Only mission 8 (scene 9) builds the ending. It adds a hidden rescue helicopter at (10,
		// 0, 30), a hidden running soldier at (10, 0, 20) and a reach point at (10, 0, 28), and
		// reuses the intro's FadeIn.
		if (mission == 8)
		{
			var endScene = Add<GameEndSceneManager>("GameEndScene");
			endScene.playerCamera = playerCamera;
			endScene.audioListener = intro.audioListener;
			endScene.sceneCamera = Cam("SceneCamera", null, false).gameObject;
			endScene.sceneCamera.AddComponent<GUILayer>().enabled = false;
			endScene.sceneCamera.AddComponent<SmoothFollow>();
			endScene.sceneCamera.AddComponent<SmoothLookAt>().enabled = false;
			endScene.levelEnd = handler.levelEnd;
			endScene.radar = radar;
			endScene.Heli = Obj("RescueHeli", null, false, 10, 0, 30);
			endScene.Heli.AddComponent<AudioSource>().clip = Clip("heli_rotor");
			endScene.Heli_Animator = endScene.Heli.AddComponent<Animator>();
			endScene.runningSoldier = Obj("RunningSoldier", null, false, 10, 0, 20);
			endScene.runningSoldier.AddComponent<NavMeshAgent>();
			endScene.sittingSoldier = Obj("SittingSoldier", endScene.Heli);
			endScene.reachPoint = Obj("ReachPoint", null, true, 10, 0, 28).transform;
			endScene.seeFromPoint = Obj("SeeFromPoint", null, true, 20, 5, 20).transform;
			endScene.fadeObj = intro.FadeIn;
			endScene.enemies = enemies;
			endScene.bgMusic = Clip("end_music");
		}
	}
}
