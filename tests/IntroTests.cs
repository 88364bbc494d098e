/*
 * These tests follow the scripted scenes around a mission: the helicopter intro of mission one,
 * the stand-up and radio briefing of mission two, and the end scene of mission eight. Each test
 * drives a scene by calling its manager's steps directly or by letting time pass with Host.Run. It
 * then checks which cameras and objects are shown, the instruction text, audio and game status.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IntroTests : GameTest
{
	static string Instruction() { return Find("Instruction").GetComponent<Text>().text; }

	[Fact]
	public void IntroGoesFromTheHeliThroughTheBlastToTheStandUp()
	{
		Play(1);
		StartScenceManager intro = StartScenceManager.instance;
		GameObject topHelix = intro.TopHelix;
		// Sets each instruction to show for 1 s, which the timings below rely on.
		Find("GHQ").GetComponent<InstructionQueue>().showTime = 1;
		Assert.True(Shown("IntroTerrain"));
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.False(PlaySound.audioEffect.isPlaying);
		Assert.True(intro.aSources[0].isPlaying);
		// Each GotActive call advances the intro one step. The first switches to the chat camera,
		// and the next two free the soldier and send the helicopter down under gravity with tail
		// smoke.
		intro.GotActive();
		Host.Frame();
		Assert.True(Shown("ChatCam") && !Shown("StartCam"));
		Assert.Equal("Bravo, we are closing in on the drop zone.", Instruction());
		intro.GotActive();
		intro.GotActive();
		Assert.Null(intro.Soldier.transform.parent);
		Assert.True(intro.Soldier.rigidbody.useGravity && intro.Soldier.GetComponent<CapsuleCollider>().enabled);
		Assert.False(intro.Heli.GetComponent<s_Waypoints>().enabled);
		Assert.True(intro.Heli.rigidbody.useGravity && Shown("TailSmoke"));
		Assert.Same(intro.menuMusic, intro.aSources[0].clip);
		Assert.Same(intro.Heli.transform, intro.ChatCam.GetComponent<SmoothFollow>().target);
		Host.Run(2.5f);
		Assert.True(Shown("BlastCam"));
		Assert.Equal("We are hit! Going down!", Instruction());
		// Even when called twice, the explosion leaves TopHelix detached, with its own collider
		// and rigidbody and its first child hidden.
		intro.HeliExplosion();
		intro.HeliExplosion();
		Assert.True(Shown("Explosion"));
		Assert.Null(topHelix.transform.parent);
		Assert.True(topHelix.GetComponent<BoxCollider>() && topHelix.rigidbody);
		Assert.False(topHelix.transform.GetChild(0).gameObject.activeSelf);
		Host.Run(2.1f);
		Assert.True(Shown("FadeIn(Clone)"));
		// After the fade, the stand-up scene starts and the intro objects are removed; 3 s later
		// TopHelix has been destroyed.
		Host.Run(8);
		Assert.True(Shown("GameStart") && Shown("StartAnimationCam"));
		Assert.True(intro.audioListener.enabled);
		Assert.False(Shown("IntroTerrain") || Shown("Intro"));
		Host.Run(3);
		Assert.False(topHelix);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void StandUpRadioBriefingAndSniperShowHandControlBack()
	{
		PlaySafely(2);
		GameStartManger start = StartScenceManager.instance.GameStart.GetComponent<GameStartManger>();
		Assert.Equal("", Instruction());
		// Ending the eye simulation hands animation from the object's own Animator to start.anim;
		// ending the stand-up starts play and unlocks the controls.
		start.eyeSimulationEnded();
		Assert.False(start.GetComponent<Animator>().enabled);
		Assert.True(start.anim.enabled);
		start.standupEnded();
		Assert.Equal(GameStatus.Playing, LevelControl.instance.gameStatus);
		Assert.False(InputControl.instance.lockControls || Shown("IntroGUI") || Shown("GameStart"));
		Assert.Equal(750, start.playerCamera.farClipPlane);
		Host.Frame();
		// After one frame the radio shows its frequency. A second later the first briefing line
		// has come in, the controls are locked again and the sniper camera is on.
		Assert.Equal("82.00 MHz", Find("Frequency").GetComponent<Text>().text);
		Host.Run(1);
		Assert.Equal("Bravo, do you copy? The base is ahead.", Instruction());
		Assert.False(Shown("RadioPanel"));
		Assert.True(InputControl.instance.lockControls);
		GameObject sniperCamera = GameObject.FindGameObjectWithTag("SniperCamera");
		Assert.True(sniperCamera.GetComponent<Camera>().enabled);
		// While GHQ is paused, the instruction stays on the same line for 5 s; once it resumes,
		// the next line follows within 5 s.
		GHQCommunication.instance.PauseGHQ(true);
		Host.Run(5);
		Assert.Equal("Bravo, do you copy? The base is ahead.", Instruction());
		GHQCommunication.instance.PauseGHQ(false);
		Host.Run(5);
		Assert.Equal("A sniper covers the road. Stay low.", Instruction());
		Host.Run(20);
		Assert.True(sniperCamera.GetComponent<Animator>().GetBool("sniperShow"));
		// Ending the sniper show gives control back, hides the camera and resumes play.
		Tap("send", "SniperCamera", "sniperShowEnded");
		Assert.False(InputControl.instance.lockControls || sniperCamera.activeSelf);
		Assert.Equal(GameStatus.Resume, LevelControl.instance.gameStatus);
	}

	[Fact]
	public void MissionEightEndSceneFlewTheSoldierOut()
	{
		Play(8);
		Tap("Skip");
		GameEndSceneManager end = GameEndSceneManager.instance;
		// Moving the player to z 23 starts the end scene. Within 0.2 s the enemies are gone, the
		// player's listener is off, the far clip drops to 1 and the controls lock.
		InputControl.instance.transform.position = new Vector3(0, 0, 23);
		Host.Run(0.2f);
		Assert.False(end.enemies);
		Assert.Same(end.bgMusic, PlaySound.audioEffect.clip);
		Assert.False(end.audioListener.enabled);
		Assert.True(end.sceneCamera.GetComponent<AudioListener>().enabled);
		Assert.Equal("Well done, soldier. The heli is coming.", Instruction());
		Assert.Equal(GameStatus.defaultStatus, LevelControl.instance.gameStatus);
		Assert.Equal(1, end.playerCamera.farClipPlane);
		Assert.True(InputControl.instance.lockControls && end.Heli.GetComponent<AudioSource>().isPlaying);
		Assert.False(Shown("Radar") || end.levelEnd.activeSelf || end.sittingSoldier.activeInHierarchy);
		Host.Run(3);
		Assert.True(Vector3.Distance(end.runningSoldier.transform.position, end.reachPoint.position) < 0.1f);
		// SoldierReached is called by hand. 3.1 s later the soldier sits, the camera watches from
		// seeFromPoint by look-at rather than follow, and the helicopter takes off.
		end.SoldierReached();
		Assert.True(end.sceneCamera.GetComponent<GUILayer>().enabled);
		Host.Run(3.1f);
		Assert.True(end.sittingSoldier.activeInHierarchy && !end.runningSoldier.activeSelf);
		Assert.Equal(end.seeFromPoint.position, end.sceneCamera.transform.position);
		Assert.False(end.sceneCamera.GetComponent<SmoothFollow>().enabled);
		Assert.True(end.sceneCamera.GetComponent<SmoothLookAt>().enabled);
		Assert.True(end.Heli_Animator.GetBool("takoff") && !end.Heli_Animator.GetBool("land"));
		Assert.Equal("More missions coming soon.", Instruction());
		// Five seconds on, the mission counts as clear and the helicopter's audio has stopped.
		Host.Run(5);
		Assert.Equal(GameStatus.Clear, LevelControl.instance.gameStatus);
		Assert.True(LevelControl.instance.locked);
		Assert.False(end.Heli.GetComponent<AudioSource>().isPlaying);
		Assert.Empty(Host.errors);
	}
}
