/*
 * These tests exercise the enemy soldiers inside a running mission: waking, chasing, taking cover,
 * patrolling, shooting, reloading, dying and respawning. Each test starts a level through
 * GameTest, advances the clock with Host.Run or Host.Frame, and checks positions, animator flags
 * and hit points. Extra enemies are made either by cloning the EnemySoldier root, whose first
 * child holds the AI components, or from scratch with Enemy<T>. Several tests end by asserting
 * that Host.errors is empty, so any error logged during the run fails them.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	/// <summary>
	/// Returns the object named AI, which carries the soldier's EnemyAI, EnemyAttack and Animator.
	/// </summary>
	static GameObject Soldier() { return Find("AI"); }

	[Fact]
	public void SoldierSeesThePlayerChasesTakesCoverShootsAndReloads()
	{
		Play(1);
		Tap("Skip");
		GameObject ai = Soldier();
		EnemyAttack attack = ai.GetComponent<EnemyAttack>();
		Host.Run(1.1f);
		Assert.True(ai.GetComponent<EnemyAI>().amIActive());
		Host.Run(2);
		Assert.True(ai.GetComponent<Animator>().GetBool("run"));
		// A z below 13 means the soldier has run towards the player since the chase began.
		Assert.True(ai.transform.position.z < 13);
		Host.Run(6);
		CoverPoint cover = EnemiesCoverPointsManager.instance.selectedPoint;
		Assert.True(cover.occupied && cover.Parent.GetComponent<LookAtTarget>().enabled);
		Assert.True(Vector3.Distance(cover.Parent.position, ai.transform.position) < 1.5f);
		Host.Run(3);
		Assert.True(attack.bulletsLeft < 30);
		Assert.True(InputControl.instance.GetComponent<FPSPlayer>().hitPoints < 100);
		// Emptying the clip forces a reload; afterwards the soldier is expected back at the
		// cover's firing point.
		attack.bulletsLeft = 0;
		Host.Run(6);
		Assert.True(Vector3.Distance(cover.firingPoint.position, ai.transform.position) < 0.1f);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SoldiersReachingRangeTogetherTakeTheirOwnCoverAndTheDeadFreeTheirs()
	{
		Play(1);
		Tap("Skip");
		GameObject first = Soldier();
		var root = (GameObject)Object.Instantiate(Find("EnemySoldier"), Vector3.zero, Quaternion.identity);
		GameObject second = root.transform.GetChild(0).gameObject;
		// Runs one frame for the clone before the two soldiers are placed side by side at z 8.
		Host.Frame();
		first.transform.position = new Vector3(-1, 0, 8);
		second.transform.position = new Vector3(1, 0, 8);
		foreach (GameObject ai in new[] { first, second })
		{
			ai.GetComponent<EnemyAI>().GotActive();
			// UpdateAI is sent straight away, so both soldiers choose cover in the same step
			// rather than a frame apart.
			ai.SendMessage("UpdateAI");
		}
		Host.Run(3);
		CoverPoint[] points = EnemiesCoverPointsManager.instance.allPoints;
		foreach (CoverPoint point in points)
			Assert.Single(new[] { first, second }, ai => Vector3.Distance(point.Parent.position, ai.transform.position) < 1.5f);
		second.GetComponent<CharacterDamage>().ApplyDamage(100);
		// Killing the second soldier frees its point, leaving exactly one point unoccupied.
		Assert.Single(points, point => !point.occupied);
	}

	[Fact]
	public void SoldierPatrolsWrappingItsWaypointsAndIdlesOutsidePlay()
	{
		Play(2);
		Tap("Skip");
		GameObject ai = Soldier();
		EnemyAI enemy = ai.GetComponent<EnemyAI>();
		ai.transform.rotation = Quaternion.identity;
		enemy.patrol = true;
		// The waypoints sit at z 14 and 16 on x 4. Index 1 is reached by 4.5 s, and the list wraps
		// back to 0 by 6.5 s.
		enemy.wayPoints = new[] { new GameObject("W0"), new GameObject("W1") };
		enemy.wayPoints[0].transform.position = new Vector3(4, 0, 14);
		enemy.wayPoints[1].transform.position = new Vector3(4, 0, 16);
		Host.Run(2);
		Assert.True(ai.GetComponent<Animator>().GetBool("walk"));
		Host.Run(2.5f);
		Assert.Equal(1, enemy.index);
		Host.Run(2);
		Assert.Equal(0, enemy.index);
		// Outside play, here in Delay, the soldier switches to idle.
		LevelControl.instance.GameStatusChange(GameStatus.Delay);
		Host.Run(1);
		Assert.True(ai.GetComponent<Animator>().GetBool("idle"));
		LevelControl.instance.GameStatusChange(GameStatus.Resume);
		// With no waypoints left, patrol switches itself off and the soldier stays inactive until
		// the player stands one unit away.
		enemy.wayPoints = new GameObject[0];
		Host.Run(1);
		Assert.False(enemy.patrol || enemy.amIActive());
		InputControl.instance.transform.position = ai.transform.position - new Vector3(0, 0, 1);
		Host.Run(1);
		Assert.True(enemy.amIActive());
	}

	[Fact]
	public void WakingAlertsNearbySoldiersUnlessThePlayerFiresSilenced()
	{
		Play(2);
		Tap("Skip");
		GameObject first = Find("EnemySoldier");
		var second = (GameObject)Object.Instantiate(first, new Vector3(6, 0, 14), Quaternion.identity);
		second.transform.GetChild(0).rotation = Quaternion.identity;
		EnemyAI neighbour = second.transform.GetChild(0).GetComponent<EnemyAI>();
		// With BarrelBulletsStatusProp on, the first soldier wakes but the neighbour is not
		// alerted; with it off, waking him again alerts the neighbour.
		PlayerProfile.instance.BarrelBulletsStatusProp = true;
		Host.Run(4);
		Assert.True(Soldier().GetComponent<EnemyAI>().amIActive());
		Assert.False(neighbour.amIActive());
		PlayerProfile.instance.BarrelBulletsStatusProp = false;
		Soldier().GetComponent<EnemyAI>().GotActive();
		Host.Run(4);
		Assert.True(neighbour.amIActive());
	}

	[Fact]
	public void EnemyAttackWaitsOneDelayThenFiresAndReloadsAnEmptyClip()
	{
		Play(2);
		EnemyAttack attack = Soldier().GetComponent<EnemyAttack>();
		AnimationController anim = Soldier().GetComponent<AnimationController>();
		attack.bulletsLeft = 1;
		attack.Fire();
		// The first Fire only starts the delay and shoots nothing; a call 0.9 s later does shoot.
		Assert.Equal(1, attack.bulletsLeft);
		Host.Run(0.9f);
		attack.Fire();
		Assert.Equal(0, attack.bulletsLeft);
		Assert.Equal(1, attack.bulletTracer.emitted);
		// The one shot drops the player from 100 to 90 hit points.
		Assert.Equal(90, InputControl.instance.GetComponent<FPSPlayer>().hitPoints);
		// Firing on an empty clip starts a reload that locks the animation controller; 2.3 s later
		// the clip holds 30 again and both flags are clear.
		attack.Fire();
		Assert.True(attack.reloading && anim.locked);
		Assert.True(Soldier().GetComponent<Animator>().GetBool("reload"));
		Host.Run(2.3f);
		Assert.Equal(30, attack.bulletsLeft);
		Assert.False(attack.reloading || anim.locked);
	}

	/// <summary>
	/// Builds a bare enemy at (x, 0, z) facing the origin, with an animator, an animation
	/// controller, a character controller and an EnemyAttack dealing 10 damage. attackDistance is
	/// set by reflection, so T must have a public instance field of that name; otherwise GetField
	/// returns null and SetValue throws.
	/// </summary>
	static T Enemy<T>(float x, float z, float attackDistance) where T : MonoBehaviour
	{
		var root = new GameObject("Root");
		root.transform.position = new Vector3(x, 0, z);
		root.transform.rotation = Quaternion.LookRotation(new Vector3(-x, 0, -z));
		var body = new GameObject("Body");
		body.transform.parent = root.transform;
		body.transform.localPosition = Vector3.zero;
		body.transform.localRotation = Quaternion.identity;
		body.AddComponent<Animator>();
		body.AddComponent<AnimationController>();
		body.AddComponent<CharacterController>();
		var attack = body.AddComponent<EnemyAttack>();
		attack.forward = body.transform;
		attack.muzzle = new GameObject("Flash");
		attack.bulletTracer = body.AddComponent<ParticleEmitter>();
		attack.damage = 10;
		var ai = body.AddComponent<T>();
		typeof(T).GetField("attackDistance").SetValue(ai, attackDistance);
		return ai;
	}

	[Fact]
	public void GuardAndSniperWakeBySightChaseAndFireAndStayDownWhenDead()
	{
		Play(2);
		Tap("Skip");
		Object.DestroyImmediate(Find("EnemySoldier"));
		FPSPlayer player = InputControl.instance.GetComponent<FPSPlayer>();
		GuardAI guard = Enemy<GuardAI>(0, 9, 5);
		SniperAI sniper = Enemy<SniperAI>(0, -15, 10);
		SniperAI dead = Enemy<SniperAI>(-12, 0, 10);
		// This sniper is killed before the run, so the test can check that it never moves.
		dead.SendMessage("Die");
		Host.Run(6);
		// Each live enemy closes in until it is about its attack distance short of the origin. The
		// guard goes from z 9 to about 5 and the sniper from z -15 to about -10, while the dead
		// one stays at x -12.
		Assert.InRange(guard.transform.position.z, 4, 6);
		Assert.InRange(sniper.transform.position.z, -11, -9);
		Assert.Equal(-12, dead.transform.position.x, 3);
		Assert.True(player.hitPoints < 80);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ShotsKillTheSoldierWhoDropsHisWeaponAndTheKillClearsMissionOne()
	{
		Play(1);
		Tap("Skip");
		GameObject soldier = Find("EnemySoldier");
		Tap("fire");
		Tap("fire");
		Assert.Equal(1, GameScores.instance.kills);
		Assert.Equal(2, GameScores.instance.hits);
		// A destroyed Unity object compares as false, so this checks that the soldier was removed.
		Assert.False(soldier);
		GameObject dropped = Find("DroppedRifle(Clone)");
		Assert.True(dropped);
		Host.Run(0.2f);
		Assert.Equal(GameStatus.Clear, LevelControl.instance.gameStatus);
		Assert.True(LevelControl.instance.locked);
		Assert.Equal("Mission complete, well fought.", Find("Instruction").GetComponent<UnityEngine.UI.Text>().text);
		Host.Run(30);
		Assert.False(dropped);
	}

	[Fact]
	public void EnemiesShowWithinSightOrOnTheMapAndRespawnOutOfReach()
	{
		Play(1);
		GameObject soldier = Find("EnemySoldier");
		var controller = Get<EnemiesController>();
		// At a visible distance of 5 the soldier is too far away and is hidden, unless the map is
		// showing.
		controller.visibleDistance = 5;
		Host.Frame();
		Assert.False(soldier.activeSelf);
		IndicatorDistance.isShowingMap = true;
		Host.Frame();
		Assert.True(soldier.activeSelf);

		// With respawnObject set, death only deactivates the soldier. Once respawnDistance is 5,
		// it comes back at its start, with its AI child at (0, 0, 14).
		Soldier().GetComponent<CharacterDamage>().respawnObject = true;
		Tap("fire");
		Tap("fire");
		Assert.False(soldier.activeSelf);
		Assert.True(soldier);
		controller.respawnDistance = 5;
		Host.Frame();
		Assert.True(soldier.activeSelf);
		Assert.Equal(new Vector3(0, 0, 14), soldier.transform.GetChild(0).position);
	}

	[Fact]
	public void SmallCombatBehaviours()
	{
		Play(2);
		var look = new GameObject("Look").AddComponent<LookAtTarget>();
		var gone = new GameObject("Gone");
		var target = new GameObject("Target");
		target.transform.position = new Vector3(5, 3, 0);
		// The destroyed first entry is skipped and the next target is used. The expected forward
		// for a target at (5, 3, 0) is level, along negative x.
		look.target = new[] { gone.transform, target.transform };
		Object.DestroyImmediate(gone);
		Host.Run(0.1f);
		Assert.True(Vector3.Distance(new Vector3(-1, 0, 0), look.transform.forward) < 0.01f);

		var sparks = new GameObject("Sparks");
		new GameObject("Spark").transform.parent = sparks.transform;
		ParticleEmitter emitter = sparks.transform.GetChild(0).gameObject.AddComponent<ParticleEmitter>();
		var gun = new GameObject("Gun").AddComponent<ParticleCollision>();
		gun.hitSpark = sparks;
		gun.transform.position = new Vector3(0, 1, 20);
		gun.transform.rotation = Quaternion.Euler(0, 180, 0);
		// The hit takes the soldier's hit points to 90, fires one spark and places the sparks at
		// (0, 1, 14.5), between the gun at z 20 and the soldier.
		gun.SendMessage("OnParticleCollision", Soldier());
		Assert.Equal(90, Soldier().GetComponent<CharacterDamage>().hitPoints);
		Assert.Equal(1, emitter.emitted);
		Assert.Equal(new Vector3(0, 1, 14.5f), sparks.transform.position);
		// Hitting the player does nothing: neither his hit points nor the spark count change.
		gun.SendMessage("OnParticleCollision", InputControl.instance.gameObject);
		Assert.Equal(90, InputControl.instance.GetComponent<FPSPlayer>().hitPoints);
		Assert.Equal(1, emitter.emitted);

		Soldier().AddComponent<EnemyHit>().SendMessage("OnParticleCollision");
		Assert.True(Logged("Collision"));

		AnimationController anim = Soldier().GetComponent<AnimationController>();
		anim.UpdateAnimation(AnimationType.run);
		// While the controller is locked, the fire request is ignored and run stays set.
		anim.locked = true;
		anim.UpdateAnimation(AnimationType.fire);
		Animator animator = Soldier().GetComponent<Animator>();
		Assert.True(animator.GetBool("run"));
		Assert.False(animator.GetBool("fire") || animator.GetBool("idle"));
	}
}
