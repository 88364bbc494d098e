/*
 * Checks world behaviours inside missions: orders and completion triggers, bomb sites, climbing,
 * stairs and a handful of small components. Play loads the scene, while zones, cameras and targets
 * are built in code and then driven by running the host for set times and tapping controls.
 * Instruction reads the on-screen order text, and Zone makes a 2 by 2 by 2 trigger box at a world
 * position, optionally under a parent.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : GameTest
{
	static string Instruction() { return Find("Instruction").GetComponent<Text>().text; }

	static GameObject Zone(string name, Vector3 position, GameObject parent = null)
	{
		var zone = new GameObject(name);
		// Setting transform.position after parenting places the zone at the given world position
		// either way.
		if (parent) zone.transform.parent = parent.transform;
		zone.transform.position = position;
		var box = zone.AddComponent<BoxCollider>();
		// A trigger box reports the player entering without blocking movement.
		box.isTrigger = true;
		box.size = new Vector3(2, 2, 2);
		return zone;
	}

	[Fact]
	public void MissionFourSendsItsOrdersAndTheKillOpensTheWayOut()
	{
		Play(4);
		Assert.Equal("Mission 4: clear the area.", Instruction());
		// After 4 s the second order replaces the opening one.
		Host.Run(4);
		Assert.Equal("Clear the guards, then reach the gate.", Instruction());
		Tap("Skip");
		// Two shots are expected to clear the guards, show LevelEnd and enable the exit collider,
		// while the mission keeps running until the player walks into it.
		Tap("fire");
		Tap("fire");
		Host.Run(0.2f);
		Assert.True(Shown("LevelEnd"));
		Assert.True(MissionCompletionHandler.instance.GetComponent<CapsuleCollider>().enabled);
		Assert.Equal(GameStatus.Resume, LevelControl.instance.gameStatus);
		Tap("move", "1");
		Host.Run(6);
		Assert.Equal(GameStatus.Clear, LevelControl.instance.gameStatus);
	}

	[Fact]
	public void BombsPlantedAtBothSitesOpenTheWayOutOfMissionFive()
	{
		Play(5);
		Tap("Skip");
		// Walking forward for 1.5 s and then stopping puts the player on the first bomb site.
		Tap("move", "1");
		Host.Run(1.5f);
		Tap("move", "0");
		Host.Run(0.4f);
		Assert.True(Shown("placeBomb"));
		Tap("placeBomb");
		// One bomb is left, and the first site can no longer take one.
		Assert.Equal(1, Inventory.instance.bombs);
		Assert.False(DrinkPickup.canPlaceBomb || GUIEvents.instance.place);
		Tap("move", "1");
		Host.Run(1.5f);
		Assert.True(DrinkPickup.canPlaceBomb);
		Tap("move", "0");
		Tap("placeBomb");
		Host.Run(0.2f);
		Assert.Equal(0, Inventory.instance.bombs);
		Assert.True(Shown("LevelEnd"));
		// Both sites done, the order text switches to the escape instruction.
		Assert.Equal("All bombs planted. Get out!", Instruction());
		Tap("move", "1");
		Host.Run(3);
		Assert.Equal(GameStatus.Clear, LevelControl.instance.gameStatus);
	}

	[Fact]
	public void ClimbZoneLetsThePlayerClimbUpThroughTheClimbingCamera()
	{
		Play(2);
		Tap("Skip");
		var ladder = new GameObject("Ladder");
		var camera = new GameObject("ClimbCamera");
		camera.transform.parent = ladder.transform;
		camera.AddComponent<Camera>().enabled = false;
		Animator animator = camera.AddComponent<Animator>();
		CameraClimber climber = camera.AddComponent<CameraClimber>();
		climber.director = false;
		climber.targetUp = new GameObject("Top").transform;
		climber.targetUp.position = new Vector3(0, 5, 3);
		// The zone sits under the same ladder as the climbing camera.
		Zone("ClimbZone", Vector3.zero, ladder).AddComponent<CameraClimber>();
		Host.Run(0.4f);
		Assert.True(CameraClimber.canClimb && Shown("ClimbNow"));
		// The climb animator waits at speed 0 until ClimbNow is tapped.
		Assert.Equal(0, animator.speed);
		Tap("ClimbNow");
		Assert.True(camera.GetComponent<Camera>().enabled && animator.GetBool("up"));
		Assert.Equal(1, animator.speed);
		// DoneClimbingUp moves the player to targetUp, then turns off the climb camera, clears the
		// up flag and pauses the animator again.
		camera.SendMessage("DoneClimbingUp");
		Assert.Equal(new Vector3(0, 5, 3), InputControl.instance.transform.position);
		Assert.False(camera.GetComponent<Camera>().enabled || animator.GetBool("up"));
		Assert.Equal(0, animator.speed);
		// canClimb is only cleared after another frame has run.
		Host.Frame();
		Assert.False(CameraClimber.canClimb);
	}

	[Fact]
	public void StairsWalkThePlayerUpWithTheViewPitchedAndLetGoAtTheTop()
	{
		Play(2);
		Tap("Skip");
		// The stairs zone sits 3 units ahead of the player on z.
		Zone("Stairs", new Vector3(0, 0, 3)).AddComponent<AutoClimbStairs>();
		var crate = new GameObject("Crate").AddComponent<BoxCollider>();
		crate.transform.position = new Vector3(0.9f, 0, 3);
		crate.size = new Vector3(0.3f, 1, 0.3f);
		SmoothMouseLook look = Camera.main.transform.parent.GetComponent<SmoothMouseLook>();
		// A pitch of 10 is the value the view should return to once the climb ends.
		look.rotationY = 10;
		Host.Run(0.2f);
		// Standing outside the zone starts no automatic movement.
		Assert.Equal(0, InputControl.instance.moveY);
		Tap("move", "1");
		Host.Run(0.4f);
		Tap("move", "0");
		Host.Run(0.2f);
		// Inside the stairs the view is pitched to 85 and forward movement is held at 1 even after
		// the input is released.
		Assert.Equal(85, look.rotationY);
		Assert.Equal(1, InputControl.instance.moveY);
		Host.Run(2);
		// After the climb the pitch goes back to 10, movement stops and the player ends between z
		// 4.5 and 5, then stays put.
		Assert.Equal(10, look.rotationY);
		Assert.Equal(0, InputControl.instance.moveY);
		float z = InputControl.instance.transform.position.z;
		Assert.InRange(z, 4.5f, 5);
		Host.Run(1);
		Assert.Equal(z, InputControl.instance.transform.position.z);
	}

	[Fact]
	public void SmallWorldBehaviours()
	{
		Play(2);
		var looker = new GameObject("Looker").AddComponent<LookAtTargetSimple>();
		looker.transform.position = new Vector3(0, 0, 5);
		var marker = new GameObject("Marker", typeof(RectTransform));
		marker.transform.position = new Vector3(100, 50, 0);
		var map = new GameObject("Map").AddComponent<MapEnemyIndication>();
		map.playerIndicator = (RectTransform)marker.transform;
		var logger = new GameObject("Log").AddComponent<Text>().gameObject.AddComponent<MyLogger>();
		MyLogger.log = "hello";
		var guard = new GameObject("Patrol").AddComponent<PatrolBehavior>();
		guard.transform.position = new Vector3(0, 0, 5);
		guard.patrolPoints = new[] { new GameObject("P0").transform, new GameObject("P1").transform };
		guard.patrolPoints[1].position = new Vector3(0, 0, 3);
		guard.delayAtPatrolPointMin = guard.delayAtPatrolPointMax = 1;
		Host.Frame();
		InputControl.instance.transform.position = new Vector3(1, 0, 2);
		Host.Frame();
		// The looker at (0,0,5) faces the player at (1,0,2): the direction (1,0,-3) divided by its
		// length √10 gives about (0.316,0,-0.949).
		Assert.True(Vector3.Distance(new Vector3(0.316f, 0, -0.949f), looker.transform.forward) < 0.01f);
		Assert.Equal(new Vector3(101, 48, 0), marker.transform.position);
		Assert.Equal("hello", logger.GetComponent<Text>().text);
		// Frames are run until the guard gets below z 1, capped at 2000 frames.
		for (int frame = 0; frame < 2000 && guard.transform.position.z >= 1; frame++) Host.Frame();
		float z = guard.transform.position.z;
		// With both delays set to 1, the guard waits 1 s at the patrol point, so it has not moved
		// after 0.9 s and has walked back more than 0.5 after 3 s more.
		Host.Run(0.9f);
		Assert.Equal(z, guard.transform.position.z);
		Host.Run(3);
		Assert.True(guard.transform.position.z > z + 0.5f);
	}
}
